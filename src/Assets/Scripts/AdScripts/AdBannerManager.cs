/*
 * Drives the banner and interstitial ads of an Android build by calling named methods on the
 * current Unity activity through AndroidJavaObject. Start records the singleton, restores cached
 * settings from PlayerPrefs and starts GetServerConfig. That coroutine fetches the provider type,
 * the interstitial time gap and the starting stage, saves them, then shows the banner and preloads
 * an interstitial. Static checks such as WillDisplayAD combine the saved disable flag, the
 * provider type, StageManager.HighestStage and the screen shape. The public Notify methods record
 * loaded interstitials or schedule delayed retries.
 */
using UnityEngine;
using System.Collections;
using System;

public class AdBannerManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Start. Until then IsServerAds returns false and IsAdDisabled returns true.
	/// </summary>
	static private AdBannerManager _instance;
	
	private const string RECORD_NAME = "AdDisabled";
	/// <summary>
	/// Mirrors the saved RECORD_NAME flag, where 1 means disabled. The static checks read
	/// PlayerPrefs directly instead of this field.
	/// </summary>
	private int adDisabled;
	public const int DEFAULT_DISABLE_AD_FLAG = 0;
	private AndroidJavaObject activity = null;
	
	private const string MY_AD_LOG = "MyAdLog ";
	private const string SERVER_ADS_CONFIG_URL = "https://www.prinotec.com/AdsConfig/FishCN-huawei.php?version=2.1.4";

	public const int ADS_TYPE_NONE = 0;
	public const int ADS_TYPE_BAIDU = 1;
	public const int ADS_TYPE_YOUMI = 2;
	public const int ADS_TYPE_QQ = 3;
	public const int ADS_TYPE_QQ_2 = 4;
	
	private const string ADS_TYPE_RECORD_NAME = "AdsTypeRecordName";
	/// <summary>
	/// Holds ADS_TYPE_QQ until CheckServerAdsType loads the cached value or the server replies.
	/// </summary>
	private int _adsType = ADS_TYPE_QQ;
	
	/// <summary>
	/// Starts far in the past, so the time gap never holds back the first interstitial.
	/// </summary>
	private DateTime lastInterstitialTime = new DateTime(2000, 1, 1);
	
	private const string INTERSTITIAL_TIME_GAP_RECORD = "InterstitialTimeGapRecord";
	private const string INTERSTITIAL_LEVEL_START_RECORD = "InterstitialLevelStartRecord";
	private const int	INTERSTITIAL_TIME_GAP = 10;
	private const int INTERSTITIAL_LEVEL_START = 3;
	/// <summary>
	/// Seconds required between interstitials, and the lowest HighestStage at which ads appear.
	/// Both come from PlayerPrefs in Start and are replaced by the server replies.
	/// </summary>
	private int _interstitialTimeGap = INTERSTITIAL_TIME_GAP;
	private int _interstitialLevelStart = INTERSTITIAL_LEVEL_START;
	
	public const int DEFINE_BANNER_HEIGHT = 85;
	
	private const int INTERSTITIAL_TYPE_BAIDU = 1;
	private const int INTERSTITIAL_TYPE_YOUMI = 2;
	private const int INTERSTITIAL_TYPE_QQ = 3;
	private const int INTERSTITIAL_TYPE_MAX = 4;
	
	/// <summary>
	/// Restores the last saved provider first, so the type checks have a value while the request is
	/// running.
	/// </summary>
	public void CheckServerAdsType()
	{
		_adsType = PlayerPrefs.GetInt(ADS_TYPE_RECORD_NAME, ADS_TYPE_QQ);
		
		StartCoroutine( "GetServerConfig" );
	}


	/// <summary>
	/// Set only after a banner show call, so a shown banner is not initialised twice by this
	/// instance.
	/// </summary>
	private bool bannerInitFlag = false;
	
	
	/// <summary>
	/// The three requests run one after another. Banner and interstitial setup start only after all
	/// three finish, whatever their outcome.
	/// </summary>
	private IEnumerator GetServerConfig()
	{
		WWW www = new WWW(SERVER_ADS_CONFIG_URL);
		
		yield return www;
		
		// A failed request falls back to type 3, which is then saved like any other reply.
		if (www.error != null) 
		{
			Debug.Log("AdsServerConfig  error =================" + www.error +"=======");
			_adsType = ADS_TYPE_QQ;
		}
		else
		{
			Debug.Log("AdsServerConfig =================" + www.text +"=======");
			string s = www.text.Trim();
			// Only "4" and "0" differ from the default: "4" selects type 4, "0" turns ads off, and
			// every other reply, including "1" and "2", selects type 3.
			if(s.Equals("4"))
			{
				_adsType = ADS_TYPE_QQ_2;
			}
			else if(s.Equals("3"))
			{
				_adsType = ADS_TYPE_QQ;
			}
			else if(s.Equals("2"))
			{
				_adsType = ADS_TYPE_QQ;
			}
			else if(s.Equals("1"))
			{
				_adsType = ADS_TYPE_QQ;
			}
			else if(s.Equals("0"))
			{
				_adsType = ADS_TYPE_NONE;
			}
			else
			{
				_adsType = ADS_TYPE_QQ;
			}
		}
		
		Debug.Log("_adsType =================" + _adsType + "=======");
		PlayerPrefs.SetInt(ADS_TYPE_RECORD_NAME, _adsType);
		PlayerPrefs.Save ();
		
		string interstitialTimeUrl = "https://www.prinotec.com/AdsConfig/timeControl/InterstitialTimeConfig.php?game=CharmFishCN-huawei&platform=Google";
		WWW wwwDataInterstitial = new WWW(interstitialTimeUrl);
		yield return wwwDataInterstitial;
		if (wwwDataInterstitial.error == null)
		{
			string s = wwwDataInterstitial.text.Trim();
			Debug.Log("MyAdLog   !!!!!!!! www get interstitial time=" + s);
			
			int _timeGap = INTERSTITIAL_TIME_GAP;
			int.TryParse(s, out _timeGap);
			
			// A negative reply is ignored. Any other parsed value replaces the gap and is saved.
			if(_timeGap >=0)
			{
				_interstitialTimeGap = _timeGap;
				
				PlayerPrefs.SetInt(INTERSTITIAL_TIME_GAP_RECORD, _interstitialTimeGap);
				PlayerPrefs.Save ();
			}
		}
		
		string interstitialLevelUrl = "https://prinotec.com/AdsConfig/timeControl/InterstitialLevelConfig.php?game=CharmFishCN-huawei&platform=Google";
		WWW wwwDataInterstitial2 = new WWW(interstitialLevelUrl);
		yield return wwwDataInterstitial2;
		if (wwwDataInterstitial2.error == null)
		{
			string s = wwwDataInterstitial2.text.Trim();
			Debug.Log("MyAdLog   !!!!!!!! www get interstitial level=" + s);
			
			int _levelGap = INTERSTITIAL_LEVEL_START;
			int.TryParse(s, out _levelGap);
			
			// Same rule for the starting stage: a negative value leaves the current setting in
			// place.
			if(_levelGap >=0)
			{
				_interstitialLevelStart = _levelGap;
				
				PlayerPrefs.SetInt(INTERSTITIAL_LEVEL_START_RECORD, _interstitialLevelStart);
				PlayerPrefs.Save ();
			}
		}
		
		// Runs after the cached settings are replaced, so these calls use the server values.
		InitAdsBanner();
		InterstitialADInit();
	}
	
	public bool IsServerYoumiAds()
	{
		return (_adsType == ADS_TYPE_YOUMI);
	}
	public bool IsServerBaiduAds()
	{
		return (_adsType == ADS_TYPE_BAIDU);
	}
	
	public bool IsServerQQAds()
	{
		return (_adsType == ADS_TYPE_QQ);
	}
	
	public bool IsServerQQAds2()
	{
		return (_adsType == ADS_TYPE_QQ_2);
	}
	
	/// <summary>
	/// Ads are on for any of the four provider types. ADS_TYPE_NONE or a missing instance means
	/// off.
	/// </summary>
	public static bool IsServerAds()
	{
		if(_instance == null)
		{
			return false;
		}
		return (_instance.IsServerBaiduAds()|| _instance.IsServerYoumiAds() || _instance.IsServerQQAds() || _instance.IsServerQQAds2());
	}
		
	
	// Use this for initialization
	void Start () {
		
		_instance = this;
		adDisabled = PlayerPrefs.GetInt(RECORD_NAME, DEFAULT_DISABLE_AD_FLAG);
		_interstitialTimeGap = PlayerPrefs.GetInt(INTERSTITIAL_TIME_GAP_RECORD, INTERSTITIAL_TIME_GAP);
		_interstitialLevelStart = PlayerPrefs.GetInt(INTERSTITIAL_LEVEL_START_RECORD, INTERSTITIAL_LEVEL_START);
		
		// StartCoroutine runs GetServerConfig only up to its first web request. Start therefore
		// continues and assigns activity before the coroutine later uses it.
		CheckServerAdsType();
		
		Debug.Log("BaiduADS  AdBannerManager  Start enter  adDisabled=" + adDisabled);
			
		// Every later show, hide and load call is a named Java method invoked on this activity
		// object.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		Debug.Log("BaiduADS  AdBannerManager  Start  next 1 ");
			
		Debug.Log("Start enter *****  leave");
	}
	
	
	public void InitAdsBanner()
	{
		// If no banner was shown because the checks failed, the flag stays false and a later call
		// can try again.
		if(bannerInitFlag == true)
		{
			return;
		}
		if(WillDisplayAD())
		{
			Debug.Log("BaiduADS  AdBannerManager  call showBanner");
			
			if(IsServerQQAds2())
			{
				activity.Call("ShowQQBanner2");
				MainView.GetInstance().ResetPos();
				MyUIRoot.GetInstance().ResetGameEnginePos();
				bannerInitFlag = true;
			}
			else if(IsServerQQAds())
			{
				activity.Call("ShowQQBanner");
				MainView.GetInstance().ResetPos();
				MyUIRoot.GetInstance().ResetGameEnginePos();
				bannerInitFlag = true;
			}
			else
			{
				if(IsServerBaiduAds())
				{
					activity.Call("ShowBaiduBanner");
					MainView.GetInstance().ResetPos();
					MyUIRoot.GetInstance().ResetGameEnginePos();
					bannerInitFlag = true;
				}
				else if(IsServerYoumiAds())
				{
					activity.Call("showBanner");
					MainView.GetInstance().ResetPos();
					MyUIRoot.GetInstance().ResetGameEnginePos();
					bannerInitFlag = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Same stage and screen tests as WillDisplayAD, but it ignores the disable flag, so it can
	/// return true after ads are turned off.
	/// </summary>
	public static bool WillDisplayFreeCash()
	{
		if(!IsServerAds())
		{
			return false;
		}
		
		int _gap = PlayerPrefs.GetInt(INTERSTITIAL_LEVEL_START_RECORD, INTERSTITIAL_LEVEL_START);
		if(StageManager.HighestStage < _gap)
		{
			return false;
		}
		
		// Scales the width to 640 and halves the height left over beyond 960. At 1080x1920 this
		// gives (1137.8 - 960) / 2 = 88.9, which is at least 85, so true. At 768x1024 it gives
		// (853.3 - 960) / 2, which is negative, so false.
		if (((float) Screen.height * 640f / (float) Screen.width - 960f) / 2f >= (float) DEFINE_BANNER_HEIGHT) {
			return true;
		} else {
			return false;
		}
	}
	
	
	public static bool WillDisplayAD() 
	{
		// Reads the saved flag rather than adDisabled, so this static check also works before
		// Start.
		if (PlayerPrefs.GetInt (RECORD_NAME, DEFAULT_DISABLE_AD_FLAG) == 1) {
			return false;
		}
		if(!IsServerAds())
		{
			return false;
		}
		
		int _gap = PlayerPrefs.GetInt(INTERSTITIAL_LEVEL_START_RECORD, INTERSTITIAL_LEVEL_START);
		if(StageManager.HighestStage < _gap)
		{
			return false;
		}
		
		if (((float) Screen.height * 640f / (float) Screen.width - 960f) / 2f >= (float) DEFINE_BANNER_HEIGHT) {
			return true;
		} else {
			return false;
		}
	}
	
	public static AdBannerManager GetInstance()
	{
		return _instance;
	}
	
	
	
	
	/// <summary>
	/// Having no provider configured counts as disabled, as does the saved flag.
	/// </summary>
	public static bool IsAdDisabled()
	{
		if(!IsServerAds())
		{
			return true;
		}
		
		if (PlayerPrefs.GetInt (RECORD_NAME, DEFAULT_DISABLE_AD_FLAG) == 1) 
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Saves the flag before hiding, so WillDisplayAD and IsAdDisabled already report ads off.
	/// Types 3 and 4 share the same hide call.
	/// </summary>
	public void DisableAd()
	{
		
		adDisabled = 1;
		PlayerPrefs.SetInt(RECORD_NAME, adDisabled);
		PlayerPrefs.Save ();
		
		
		
		if(IsServerQQAds2())
		{
			activity.Call("hideQQBanner");
		}
		else if(IsServerQQAds())
		{
			activity.Call("hideQQBanner");
		}
		else
		{
			if(IsServerBaiduAds())
			{
				activity.Call("hideBaiduBanner");
			}
			else if(IsServerYoumiAds())
			{
				activity.Call("hideBanner");
			}
		}
	}
	
	/// <summary>
	/// Shows the banner for the current type directly. It skips the stage and screen checks of
	/// WillDisplayAD and leaves bannerInitFlag unchanged.
	/// </summary>
	public void EnableAd()
	{	
		adDisabled = 0;
		PlayerPrefs.SetInt(RECORD_NAME, adDisabled);
		PlayerPrefs.Save ();
		if(IsServerQQAds2())
		{
			activity.Call("ShowQQBanner2");
		}
		else if(IsServerQQAds())
		{
			activity.Call("ShowQQBanner");
		}
		else
		{
			if(IsServerBaiduAds())
			{
				activity.Call("ShowBaiduBanner");
			}
			else if(IsServerYoumiAds())
			{
				activity.Call("showBanner");
			}
		}
	}
		
	/// <summary>
	/// Only types 3 and 4 preload an interstitial here.
	/// </summary>
	private void InterstitialADInit()
	{
		Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@  InterstitialAD  enter");
		if(IsServerQQAds2())
		{
			activity.Call("loadQQInterstitial2");
		}
		else if(IsServerQQAds())
		{
			activity.Call("loadQQInterstitial");
		}
	}
	
	/// <summary>
	/// Public field that IsInterstitialShowing reports. This class does not change it.
	/// </summary>
	public bool _interstitialShowingFlag = false;
	public bool IsInterstitialShowing()
	{
		return _interstitialShowingFlag;
	}
	
	/// <summary>
	/// The stage is checked first, then the elapsed time since UpdateTimeControl. With a gap of 10,
	/// a call 7 seconds after a shown ad returns false, and one 10 seconds after returns true.
	/// </summary>
	public bool IsTimeControlAllowed()
	{
		
		if(StageManager.HighestStage < _interstitialLevelStart)
		{
			return false;
		}
		
		if(DateTime.Now.Subtract(lastInterstitialTime).TotalSeconds < _interstitialTimeGap)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Called here right after an interstitial is shown, so refused attempts do not restart the
	/// gap.
	/// </summary>
	public void UpdateTimeControl()
	{
		lastInterstitialTime = DateTime.Now;
	}
	
	public void EnableSplashAd()
	{
		activity.Call("EnableSplashAd");
	}
	
	
	/// <summary>
	/// Starting point of the provider rotation. It moves to INTERSTITIAL_TYPE_BAIDU after an
	/// interstitial is shown.
	/// </summary>
	private int interstitialNextType = INTERSTITIAL_TYPE_YOUMI;
	public void ShowInterstitialAD()
	{
		Debug.Log("MyAdLog MMMMMMMMMMM  ShowInterstitialAD  enter  interstitialNextType=" + interstitialNextType);
		if(!IsTimeControlAllowed())
		{
			return;
		}
		// The splash call happens whenever the time check passes, even if ads are disabled or
		// nothing is then shown.
		EnableSplashAd();
		
		if(!IsAdDisabled())
		{
			Debug.Log("MyAdLog MMMMMMMMMMM  baidu cache = " + baiduInterstitialLoaded.ToString());
			Debug.Log("MyAdLog MMMMMMMMMMM  qq ads cache = " + qqInterstitialLoaded.ToString());
			
			int nextType = interstitialNextType;
			int dtype = 0;
			// Tries INTERSTITIAL_TYPE_MAX - 1 = 3 types, stepping from interstitialNextType and
			// wrapping 4 back to 1, so starting at 2 the order is 2, 3, 1. Setting i to 100 ends
			// the loop once an ad is shown.
			for(int i=0;i<INTERSTITIAL_TYPE_MAX - 1;i++)
			{
				switch(nextType) {
            		case INTERSTITIAL_TYPE_QQ:
						if(IsServerQQAds() && qqInterstitialLoaded)
						{
							Debug.Log("MyAdLog   ShowInterstitialAD  enter  Displayed QQ ads ==== ");
							i = 100;
							interstitialNextType = INTERSTITIAL_TYPE_BAIDU;
							activity.Call("showQQInterstitial");
							
							// Clearing the flag keeps the same loaded ad from being shown twice.
							// The reload below then requests a new one.
							qqInterstitialLoaded = false;
							dtype = INTERSTITIAL_TYPE_QQ;
							UpdateTimeControl();
						}
						else if(IsServerQQAds2() && qqInterstitialLoaded)
						{
							Debug.Log("MyAdLog   ShowInterstitialAD  enter  Displayed QQ 2.0 ads ==== ");
							i = 100;
							interstitialNextType = INTERSTITIAL_TYPE_BAIDU;
							activity.Call("showQQInterstitial2");
							
							qqInterstitialLoaded = false;
							dtype = INTERSTITIAL_TYPE_QQ;
							UpdateTimeControl();
						}
						break;
					case INTERSTITIAL_TYPE_BAIDU:
						break;
					case INTERSTITIAL_TYPE_YOUMI:
						break;
            		default:
                		break;
				}
				
				nextType++;
				if(nextType >= INTERSTITIAL_TYPE_MAX)
				{
					nextType = INTERSTITIAL_TYPE_BAIDU;
				}
			}
			
			// dtype 0 means nothing was shown. In that case, and after a shown type-3 ad, a
			// missing interstitial is requested again for the current provider.
			switch(dtype) {
				case INTERSTITIAL_TYPE_BAIDU:
				case INTERSTITIAL_TYPE_YOUMI:
					break;
				case 0:
					Debug.Log("MyAdLog   _+_+_+_+_+_+_+_+  start cache all ADS");
					if(!qqInterstitialLoaded)
					{
						if(IsServerQQAds2())
						{
							activity.Call("loadQQInterstitial2");
						}
						else if(IsServerQQAds())
						{
							activity.Call("loadQQInterstitial");
						}
					}
					break;
				case INTERSTITIAL_TYPE_QQ:
					if(!qqInterstitialLoaded)
					{
						if(IsServerQQAds2())
						{
							activity.Call("loadQQInterstitial2");
						}
						else if(IsServerQQAds())
						{
							activity.Call("loadQQInterstitial");
						}
					}
					break;
				default:
					break;
			}
			return;
		}

	}
	
	private bool baiduInterstitialLoaded = false;
	/// <summary>
	/// Set by NotifyQQInterstitialLoaded and cleared when the ad is shown. It gates both type 3 and
	/// type 4 interstitials.
	/// </summary>
	private bool qqInterstitialLoaded = false;
	
	public void NotifyBaiduInterstitialLoaded(string s) {
        Debug.Log("NotifyBaiduInterstitialLoaded  s=" + s);
		baiduInterstitialLoaded = true;
    }
	
	public void NotifyQQInterstitialLoaded(string s) {
        Debug.Log("NotifyQQInterstitialLoaded  s=" + s);
		qqInterstitialLoaded = true;
    }
	/// <summary>
	/// Leaves qqInterstitialLoaded unchanged and only schedules a delayed reload.
	/// </summary>
	public void NotifyQQInterstitialFailed(string s) {
        Debug.Log("NotifyQQInterstitialFailed  s=" + s);
		StartCoroutine("RetryLoadAdsInterstitialDo" );
    }
	
	/// <summary>
	/// After 6 seconds, requests the type-3 interstitial again if that provider is still selected.
	/// </summary>
	private IEnumerator RetryLoadAdsInterstitialDo() {
        yield return new WaitForSeconds(6);
        if(IsServerQQAds())
		{
			activity.Call("loadQQInterstitial");
		}
    }
	
	public void NotifyQQBannerFailed(string s) {
        Debug.Log("NotifyQQBannerFailed  s=" + s);
		StartCoroutine("RetryLoadAdsBannerDo" );
    }
	public void NotifySplashViewShowed() {
		activity.Call("GetProductDetails");
		activity.Call("GetCutOut");
    }
	
	/// <summary>
	/// Rechecks WillDisplayAD after the 7-second delay, since the flag or stage may have changed.
	/// It re-shows only type 3 or 4 banners and leaves bannerInitFlag unchanged.
	/// </summary>
	private IEnumerator RetryLoadAdsBannerDo() {
        yield return new WaitForSeconds(7);
        if(WillDisplayAD())
		{
			Debug.Log("BaiduADS  AdBannerManager  call showBanner");
			
			if(IsServerQQAds2())
			{
				activity.Call("ShowQQBanner2");
				MainView.GetInstance().ResetPos();
				MyUIRoot.GetInstance().ResetGameEnginePos();
			}
			else if(IsServerQQAds())
			{
				activity.Call("ShowQQBanner");
				MainView.GetInstance().ResetPos();
				MyUIRoot.GetInstance().ResetGameEnginePos();
			}
		}
    }
    
}
