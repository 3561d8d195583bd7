// Stand-in for the game's data server, which DataServerManager.UploadUserData sends the user's data to.
// It runs in-process, with no address and no network: it keeps the last data received, counts the uploads
// and logs each one.
public class GameServer
{
	public static int Uploads;
	public static int Coins;
	public static int Diamonds;
	public static int Stage;
	public static int HighScore;
	public static int HighestStage;

	public static void UploadUserData(int coins, int diamonds, int stage, int highScore, int highestStage)
	{
		Coins = coins;
		Diamonds = diamonds;
		Stage = stage;
		HighScore = highScore;
		HighestStage = highestStage;
		Uploads++;
		UnityEngine.Debug.Log("GameServer: user data coins=" + coins + " diamonds=" + diamonds + " stage=" + stage
			+ " highScore=" + highScore + " highestStage=" + highestStage);
	}
}
