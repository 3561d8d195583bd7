using UnityEngine;

// Counts the matching swaps in a row: each one takes a move, a swap that matches nothing (Wrong) breaks the row.
public class ComboManager : MonoBehaviour
{
	private static ComboManager _instance;

	// StageMoves when the row of matching swaps started.
	private int _startMoves;

	public static ComboManager GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public int GetCombo()
	{
		int moves = StageManager.GetInstance().StageMoves;
		// Moves given back (boosters, play on) start a new row.
		if (moves > _startMoves)
		{
			_startMoves = moves;
		}
		return _startMoves - moves;
	}

	public void Wrong()
	{
		_startMoves = StageManager.GetInstance().StageMoves;
	}

	public void ResetCombo()
	{
		Wrong();
	}
}
