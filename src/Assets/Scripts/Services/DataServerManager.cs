using UnityEngine;

// Sends the user's data to the game's server (GameServer) whenever coins, diamonds or the highest stage change.
public class DataServerManager
{
	private static DataServerManager _instance;

	public static DataServerManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new DataServerManager();
		}
		return _instance;
	}

	public void UploadUserData()
	{
		UserManager user = UserManager.GetInstance();
		GameServer.UploadUserData(user.Corns, user.Diamonds, user.Stage, user.GetHighScore(), StageManager.HighestStage);
	}
}
