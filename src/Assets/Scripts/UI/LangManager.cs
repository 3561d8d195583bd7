/*
 * Returns the text for a known id; any other id is logged and gets an empty string.
 */
using UnityEngine;

// The game's texts by id.
public class LangManager : MonoBehaviour
{
	public const int STRING_COMBO = 41;

	private static LangManager _instance;

	public static LangManager GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public string GetString(int id)
	{
		switch (id)
		{
		case STRING_COMBO:
			return "连击 x";
		default:
			Debug.Log("LangManager  no string " + id);
			return "";
		}
	}
}
