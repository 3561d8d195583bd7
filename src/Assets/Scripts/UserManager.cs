/*
 * Keeps the player's profile (name, high score, stage, corns, diamonds and three flags) in a
 * lazily created singleton backed by a fixed 29-byte record saved through DataManager. The first
 * GetInstance loads and parses that record. A record of any other length is replaced by defaults,
 * which are written back at once. Most changes call Flush, which rebuilds and saves the whole
 * record, and corn and diamond changes also ask DataServerManager to upload. The ad-disable flag
 * lives apart, in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Text;

public class UserManager  
{
    static UserManager _instance;
    private const string RECORD_NAME = "UserRecord";
    /// <summary>
    /// The name takes bytes 0 to 9, then high score at 10, stage at 14, corns at 18 and diamonds at
    /// 22 as 4-byte ints, and three one-byte flags at 26, 27 and 28, for 29 bytes in all.
    /// </summary>
    private const int RECORD_LEN = 29;

    private const int NAME_LEN = 10;

    private int _highScore;
    private string _name;
    private int _stage;
    private int _corns;
    private int _diamonds;

    private bool _plus2Min;
    private bool _plus5Min;

    private bool _notifiedForReview;

    private string _lastPlayDate;

	private const string AD_DISABLE_RECORD = "AdDisableRecord";
	public bool AdDisabled
	{
		get
		{
			// A missing key reads as 0, so ads count as enabled until something stores 1.
			return PlayerPrefs.GetInt(AD_DISABLE_RECORD, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(AD_DISABLE_RECORD, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public static void DisalbeAd()
	{
		PlayerPrefs.SetInt(AD_DISABLE_RECORD, 1);
		PlayerPrefs.Save();
	}

    public int CONTINUE_COST_CORNS = 500;
    public int CHUI_COST_CORNS = 300;
    public int HINT_COST_CORNS = 50;
    public int REFRESH_COST_CORNS = 50;
    public int TIMEPLUS_COST_CORNS = 100;

    private UserManager()
    {
        Init();
    }

    public static UserManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new UserManager();
        }
        return _instance;
    }
    
    private void InitDefault()
    {
        _highScore = 0;
        _name = "HIGH SCORE";
        _stage = 1;
        _corns = 200;
        _diamonds = 30;

        _plus2Min = false;
        _plus5Min = false;
        _notifiedForReview = false;
    }

    private void Init()
    {
        ParseRecord(DataManager.loadRecord(RECORD_NAME));
    }

    private void ParseRecord(byte[] data)
    {
        // An empty record fails the length test too, so it also gets 200 corns, 30 diamonds and
        // stage 1.
        if (data.Length == 0 || data.Length != RECORD_LEN)
        {
            Debug.Log("User data parse record failed.");
            InitDefault();
            Flush();
            return;
        }
        else
        {
            Debug.Log("User data parse record succeed.");
            // All ten name bytes are decoded, so a shorter stored name comes back with trailing
            // zero characters.
            _name = Encoding.Default.GetString(data, 0, NAME_LEN);
            _highScore = BitConverter.ToInt32(data, NAME_LEN);
            _stage = BitConverter.ToInt32(data, 14);
            _corns = BitConverter.ToInt32(data, 18);
            _diamonds = BitConverter.ToInt32(data, 22);
            _plus2Min = BitConverter.ToBoolean(data, 26);
            _plus5Min = BitConverter.ToBoolean(data, 27);
            _notifiedForReview = BitConverter.ToBoolean(data, 28);
        }
    }

    public void Flush()
    {
        // The new array is all zeros, so name bytes past the encoded name stay zero.
        byte[] data = new byte[RECORD_LEN];

        string storedName = _name;
        // Characters are dropped from the end until the encoded name fits in ten bytes. With three
        // bytes per character, a four-character name (12 bytes) is cut to three (9 bytes).
        while (Encoding.Default.GetByteCount(storedName) > NAME_LEN)
        {
            storedName = storedName.Substring(0, storedName.Length - 1);
        }
        byte[] nameBytes = Encoding.Default.GetBytes(storedName);
        BufferTool.CopyMemory(data, 0, nameBytes, 0, nameBytes.Length);
        BufferTool.CopyMemory(data, NAME_LEN, BitConverter.GetBytes(_highScore), 0, 4);
        BufferTool.CopyMemory(data, 14, BitConverter.GetBytes(_stage), 0, 4);
        BufferTool.CopyMemory(data, 18, BitConverter.GetBytes(_corns), 0, 4);
        BufferTool.CopyMemory(data, 22, BitConverter.GetBytes(_diamonds), 0, 4);
        // A bool converts to a single byte, 1 or 0, which matches ToBoolean in ParseRecord.
        BufferTool.CopyMemory(data, 26, BitConverter.GetBytes(_plus2Min), 0, 1);
        BufferTool.CopyMemory(data, 27, BitConverter.GetBytes(_plus5Min), 0, 1);
        BufferTool.CopyMemory(data, 28, BitConverter.GetBytes(_notifiedForReview), 0, 1);

        DataManager.saveRecord(RECORD_NAME, data);
    }

    public void SetUserName(string name)
    {
        if (name.Equals(""))
        {
            _name = "HIGH SCORE";
        }
        else if (name.Length > NAME_LEN)
        {
            // This cut counts characters, not bytes, so Flush may shorten the stored name further.
            _name = name.Substring(0, NAME_LEN);
        }
        else
        {
            _name = name;
        }
        Flush();
    }

    public string GetUserName()
    {
        if (_name == null)
        {
            return "HIGH SCORE";
        }
        else
        {
            // A name parsed from the record is not empty, since all ten bytes are decoded, so it
            // is returned as read.
            if (_name.Equals(""))
            {
                return "HIGH SCORE";
            }
            else
            {
                if (_name.Length > 0)
                {
                    return _name;
                }
                else
                {
                    return "HIGH SCORE";
                }
            }
        }
    }

    public void ResetCoins()
    {
        _corns = 0;
        _diamonds = 0;
        Flush();

        // Besides zeroing both currencies, it clears purchase records in GameEngine and sets
        // LifeManager's maximum lives to 5.
        GameEngine.GetInstance().ResetPurchaseRecords();
        LifeManager.GetInstance().SetMaxLivesTo(5);
    }

    public void SetNewHighScore(int newHighScore)
    {
        _highScore = newHighScore;
        Flush();
    }

    public int GetHighScore()
    {
        return _highScore;
    }

	public int Stage
	{
		get
		{
			return _stage;
		}
		set
		{
			_stage = value;
			Flush();
		}
	}

    public void AddCorns(int v)
    {
        _corns += v;
        // AddCorns caps at 999999, while the Corns setter clamps to 0 through 99999.
        if (_corns > 999999)
        {
            _corns = 999999;
        }
        Flush();

        DataServerManager.GetInstance().UploadUserData();
    }

    public void UseCorns(int v)
    {
        // A spend above the balance is not refused; the balance floors at 0, so 300 corns minus
        // 500 leaves 0.
        _corns -= v;
        if (_corns < 0)
        {
            _corns = 0;
        }
        Flush();

        DataServerManager.GetInstance().UploadUserData();
    }

    public int Corns
    {
        get
        {
            return _corns;
        }
        set
        {
            _corns = value;

            if (_corns < 0)
            {
                _corns = 0;
            }

            if (_corns > 99999)
            {
                _corns = 99999;
            }

            Flush();
            DataServerManager.GetInstance().UploadUserData();
        }
    }

    public void AddDiamonds(int v)
    {
        _diamonds += v;
        if (_diamonds > 99999)
        {
            _diamonds = 99999;
        }
        Flush();

        DataServerManager.GetInstance().UploadUserData();
    }

    public void UseDiamonds(int v)
    {
        _diamonds -= v;
        if (_diamonds < 0)
        {
            _diamonds = 0;
        }
        Flush();
        DataServerManager.GetInstance().UploadUserData();
    }

    public int Diamonds
    {
        get
        {
            return _diamonds;
        }
        set
        {
            _diamonds = value;
            if (_diamonds < 0)
            {
                _diamonds = 0;
            }

            if (_diamonds > 99999)
            {
                _diamonds = 99999;
            }

            Flush();

            DataServerManager.GetInstance().UploadUserData();
        }
    }

    public bool Plus2Min
    {
        get
        {
            return _plus2Min;
        }

        set
        {
            _plus2Min = value;
            Flush();
        }
    }

    public bool Plus5Min
    {
        get
        {
            return _plus5Min;
        }

        set
        {
            _plus5Min = value;
            Flush();
        }

    }

    public bool NotifiedForReview
    {
        get
        {
            return _notifiedForReview;
        }
        set
        {
            // Unlike the other setters this one does not call Flush, so the value is saved only by
            // a later Flush.
            _notifiedForReview = value;
        }
    }
}
