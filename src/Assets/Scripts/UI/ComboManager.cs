using UnityEngine;

// Counts the matching swaps in a row: each one adds one (not the bonus round's moves), a swap that matches
// nothing (Wrong) breaks the row.
public class ComboManager : MonoBehaviour
{
	private static ComboManager _instance;

	private int _combo;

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
		return _combo;
	}

	// A swap matched and took a move.
	public void Match()
	{
		_combo++;
	}

	public void Wrong()
	{
		_combo = 0;
	}

	public void ResetCombo()
	{
		Wrong();
	}
}
