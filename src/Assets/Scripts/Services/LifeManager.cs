/*
 * Tracks the player's lives and regains them over time without a running timer. The lives, the cap
 * and the time of the last counted regain are kept in PlayerPrefs. Each read of CurrentLives works
 * out how many whole regain periods have passed since that time. The singleton loads the saved
 * values on first use, with the cap defaulting to 5 and the lives defaulting to the cap. Refills
 * and cap changes save at once; regains save when at least one life comes back.
 */
using UnityEngine;
using System;

// The player's lives: one comes back every LIFE_ADD_TIME seconds until MaxLives. Kept in PlayerPrefs.
public class LifeManager
{
	private static LifeManager _instance;

	public const int DEFAULT_MAX_LIVES = 5;
	public const int LIFE_ADD_TIME = 30 * 60;

	private const string CURRENT_LIVES_RECORD = "CurrentLivesRecord";
	private const string MAX_LIVES_RECORD = "MaxLivesRecord";
	private const string LAST_GAME_TIME_RECORD = "LastGameTimeRecord";

	private int _currentLives;
	private int _maxLives;
	private DateTime _lastGameTime;

	private LifeManager()
	{
		_maxLives = PlayerPrefs.GetInt(MAX_LIVES_RECORD, DEFAULT_MAX_LIVES);
		_currentLives = PlayerPrefs.GetInt(CURRENT_LIVES_RECORD, _maxLives);
		string record = PlayerPrefs.GetString(LAST_GAME_TIME_RECORD, "");
		if (record.Equals(""))
		{
			_lastGameTime = DateTime.Now;
		}
		else
		{
			// Parse reads the text that Flush wrote with ToString, both using the current culture.
			_lastGameTime = DateTime.Parse(record);
		}
	}

	public static LifeManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new LifeManager();
		}
		return _instance;
	}

	private void Flush()
	{
		PlayerPrefs.SetInt(CURRENT_LIVES_RECORD, _currentLives);
		PlayerPrefs.SetInt(MAX_LIVES_RECORD, _maxLives);
		PlayerPrefs.SetString(LAST_GAME_TIME_RECORD, _lastGameTime.ToString());
		PlayerPrefs.Save();
	}

	// Adds the lives that came back since the last game; while lives are full the clock waits.
	private void UpdateLives()
	{
		// While lives are full, the reference time follows the clock in memory, so time spent at
		// the cap earns nothing.
		if (_currentLives >= _maxLives)
		{
			_lastGameTime = DateTime.Now;
			return;
		}
		// Only whole periods count. For example, 75 minutes after _lastGameTime gives 4500 / 1800
		// = 2.5, which truncates to 2.
		int added = (int)(DateTime.Now.Subtract(_lastGameTime).TotalSeconds / LIFE_ADD_TIME);
		if (added > 0)
		{
			_currentLives = Math.Min(_currentLives + added, _maxLives);
			// The clock advances by whole periods rather than to now, so in that example the
			// leftover 15 minutes count toward the next life.
			_lastGameTime = _lastGameTime.AddSeconds(added * LIFE_ADD_TIME);
			Flush();
		}
	}

	public int CurrentLives
	{
		get
		{
			UpdateLives();
			return _currentLives;
		}
	}

	public int MaxLives
	{
		get
		{
			return _maxLives;
		}
	}

	public void RefillLives()
	{
		_currentLives = _maxLives;
		_lastGameTime = DateTime.Now;
		Flush();
	}

	public void ExpandMaxLivesTo(int maxLives)
	{
		_maxLives = maxLives;
		RefillLives();
	}

	public void SetMaxLivesTo(int maxLives)
	{
		// Regains are applied under the old cap first, so lives earned so far are counted before a
		// lower cap clips them.
		UpdateLives();
		_maxLives = maxLives;
		if (_currentLives > _maxLives)
		{
			_currentLives = _maxLives;
		}
		Flush();
	}

	private string TimeString(double seconds)
	{
		int hour = (int)(seconds / 3600);
		// Minutes within the hour: 3725 s gives 62 % 60 = 2, shown as 01:02:05.
		int min = (int)(seconds / 60 % 60);
		int sec = (int)(seconds % 60);
		if (hour > 0)
		{
			return hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");
		}
		return min.ToString("00") + ":" + sec.ToString("00");
	}

	// The countdown to the next life.
	public string GetTimeSinceLastGame()
	{
		if (CurrentLives >= _maxLives)
		{
			return "已满";
		}
		// Reading CurrentLives first applies regains, which leaves _lastGameTime less than one
		// period behind now, so the countdown stays within 1800 seconds.
		return TimeString(LIFE_ADD_TIME - DateTime.Now.Subtract(_lastGameTime).TotalSeconds);
	}

	// The countdown until all lives are back.
	public string GetTimeSinceLastGameEx()
	{
		if (CurrentLives >= _maxLives)
		{
			return "已满";
		}
		// With 2 of 5 lives and 600 s elapsed, this is 3 * 1800 - 600 = 4800 s, shown as 01:20:00.
		return TimeString((_maxLives - _currentLives) * LIFE_ADD_TIME - DateTime.Now.Subtract(_lastGameTime).TotalSeconds);
	}
}
