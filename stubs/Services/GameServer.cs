// Stand-in for the game's data server, which DataServerManager.UploadUserData sends the user's data to.
// It runs in-process, with no address and no network: it logs the data of each upload.
public class GameServer
{
	public static void UploadUserData(int coins, int diamonds, int stage, int highScore, int highestStage)
	{
		UnityEngine.Debug.Log("GameServer: user data coins=" + coins + " diamonds=" + diamonds + " stage=" + stage
			+ " highScore=" + highScore + " highestStage=" + highestStage);
	}
}
