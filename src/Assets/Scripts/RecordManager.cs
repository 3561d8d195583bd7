/*
 * Persists one saved game as a fixed 654-byte record named "CubeDataRecord" through DataManager. A
 * lazily built singleton loads the record on first access. When the stored length is wrong it
 * falls back to defaults and writes them out. SaveGame, SaveScore and RemoveSavedGame update the
 * in-memory fields and rewrite the whole record with Flush. ReadCubeDataFromRecord copies the
 * saved grid back into a caller's array.
 */
using UnityEngine;  
   
public class RecordManager {
	private static RecordManager _instance;
	private const string RECORD_NAME = "CubeDataRecord";
	/// <summary>
	/// 20*8*4+14 = 654: 640 bytes of cell ints, then a 14-byte header of 1+4+4+1+4 bytes that ends
	/// exactly at 654.
	/// </summary>
	private const int RECORD_LEN = (20 * 8 * 4 + 14);
	
	private bool hasRecord;
	private int _scoreFactor;
	private int lastScore;
	private bool newCubes;
	private int totalJewels;
	
	private int[] _cubes;
	
	private RecordManager() {
		// The grid size comes from GameEngine, so its colum and row must already be set when
		// GetInstance is first called.
		_cubes = new int[TOTAL_CUBE_NUM];
		Init();
	}
	
	private int TOTAL_CUBE_NUM{
		get{ return GameEngine.GetInstance().colum * GameEngine.GetInstance().row; }
	}
	
	public static RecordManager GetInstance() {
		if (_instance == null) {
			_instance = new RecordManager();
		}
		
		return _instance;
	}
	
	private void InitDefault() {
		hasRecord = false;
		_scoreFactor = 1;
		lastScore = 0;
		newCubes = false;
		totalJewels = 0;
		for(int i = 0; i < TOTAL_CUBE_NUM; i++){
			_cubes[i] = -2;
		}
	}
	
	private void Init() {
		ParseRecord(DataManager.loadRecord(RECORD_NAME));
	}
	
	private void ParseRecord(byte[] data) {
		if (data.Length == 0 || data.Length != RECORD_LEN) {
			Debug.Log("Record cube data parse failed.");
			InitDefault();
			Flush();
			return;
		}
		Debug.Log("User data parse record succeed.");
		
		// Cells fill the first 4*colum*row bytes while the header sits at fixed offset 640, so
		// this layout holds only for grids of at most 160 cells.
		for(int i = 0; i < TOTAL_CUBE_NUM; i++){
			_cubes[i] = System.BitConverter.ToInt32(data, i * 4);
		}
		hasRecord = System.BitConverter.ToBoolean(data, 640);
		_scoreFactor = System.BitConverter.ToInt32(data, 641);
		lastScore = System.BitConverter.ToInt32(data, 645);
		newCubes = System.BitConverter.ToBoolean(data, 649);
		totalJewels = System.BitConverter.ToInt32(data, 650);
	}
	
	public void Flush() {
		byte[] data = new byte[RECORD_LEN];
		for(int i = 0; i < TOTAL_CUBE_NUM; i++){
			BufferTool.CopyMemory(data, 4 * i, System.BitConverter.GetBytes(_cubes[i]), 0, 4); 
		}
		BufferTool.CopyMemory(data, 640, System.BitConverter.GetBytes(hasRecord), 0, 1);
		BufferTool.CopyMemory(data, 641, System.BitConverter.GetBytes(_scoreFactor), 0, 4);
		BufferTool.CopyMemory(data, 645, System.BitConverter.GetBytes(lastScore), 0, 4);
		BufferTool.CopyMemory(data, 649, System.BitConverter.GetBytes(newCubes), 0, 1);
		BufferTool.CopyMemory(data, 650, System.BitConverter.GetBytes(totalJewels), 0, 4);
		
		DataManager.saveRecord(RECORD_NAME, data);
	}
	
	public void SaveGame(int sf, int tj, int score, int[,] cubeData, bool newC = false){
		hasRecord = true;
		_scoreFactor = sf;
		lastScore = score;
		newCubes = newC;
		totalJewels = tj;
		for(int i = 0; i < TOTAL_CUBE_NUM; i++){
			// Row-major flattening: with colum 8, i = 10 maps to [1, 2]. ReadCubeDataFromRecord
			// uses the same mapping.
			_cubes[i] = cubeData[i / GameEngine.GetInstance().colum, i % GameEngine.GetInstance().colum];	
		}
		
		Flush();
	}
	
	public void SaveScore(int score){
		lastScore = score;
		
		Flush();
	}
	
	public void RemoveSavedGame() {
		Debug.Log ("RecordManager RemoveSavedGame() enter");
		// Only the flag is cleared; the cell data and scores stay in the record.
		hasRecord = false;
		
		Flush();
	}
	
	public bool HasRecord(){
		return hasRecord;
	}
	
	public int ScoreFactor{
		get{ Debug.Log("RecordManager  _scoreFactor=" + _scoreFactor); return _scoreFactor;}
	}
	
	public int Score{
		get{ return lastScore; }
	}
	
	public bool CubesAllNew{
		get{ return newCubes; }
	}
	
	public int TotalJewels{
		get{ return totalJewels; }
	}
	
	public void ReadCubeDataFromRecord(int[,] cubeData){
		for(int i = 0; i < TOTAL_CUBE_NUM; i++){
			Debug.Log("[" + i + "]=" + _cubes[i]);
			cubeData[i / GameEngine.GetInstance().colum, i % GameEngine.GetInstance().colum] = _cubes[i];
		}
	}
}  
