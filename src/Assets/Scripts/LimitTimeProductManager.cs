/*
 * Keeps one eight-hour limited-time offer. Start restores its start time and index from
 * PlayerPrefs, CheckLimitOffer and EnalbeOfferWithIndex open a new window and save it, and Update
 * decides each frame whether the window is still open, toggling iconObj and writing the countdown
 * to timeLabel.
 */
using UnityEngine;
using System;

public class LimitTimeProductManager : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		_instance = this;
 		offerNotified = false;
		string record = PlayerPrefs.GetString (LIMIT_OFFER_RECORD_TIME, "");
		if (record.Equals ("")) {
			// With no saved record the start falls back to the year 2000, so Update finds the
			// window long expired.
			offerStartTime = new DateTime (2000, 1, 1);
		} else {
			offerStartTime = DateTime.Parse (record);
		}

		offerIndex = PlayerPrefs.GetInt (LIMIT_OFFER_RECORD_TYPE, 1);
	}

	public bool OfferNotifyed {
		get { return offerNotified; }
		set { offerNotified = value; }
	}

	public void EnalbeOfferWithIndex (int iii)
	{
		offerStartTime = DateTime.Now;
		offerIndex = iii;
 
		PlayerPrefs.SetString (LIMIT_OFFER_RECORD_TIME, offerStartTime.ToString ());
		PlayerPrefs.SetInt (LIMIT_OFFER_RECORD_TYPE, offerIndex);
		PlayerPrefs.Save ();
 		offerNotified = false;
	}

	public void DisalbeCurrentOffer ()
	{
		// Only the start time is pushed back to 2000; offerIndex is saved unchanged.
		offerStartTime = new DateTime (2000, 1, 1);
 		PlayerPrefs.SetString (LIMIT_OFFER_RECORD_TIME, offerStartTime.ToString ());
		PlayerPrefs.SetInt (LIMIT_OFFER_RECORD_TYPE, offerIndex);
		PlayerPrefs.Save ();
 		offerNotified = false;
	}

	public bool IsOfferEnable ()
	{
		return offerValid;
	}

	private static LimitTimeProductManager _instance = null;
	int[] offerTriggerLevel = new int[] { 10, 18, 26, 39, 52, 78, 91, 114, 137, 160, 183, 206, 229, 242, 265, 290 };
	public const int OFFER_LAST_TIME = 8 * 60 * 60;
	

	DateTime offerStartTime;
	int offerIndex = 0;
	bool offerNotified;
	bool offerValid;
 
	double _offerTimeLeft = 0.0;
	public GameObject iconObj = null;
	public UILabel timeLabel = null;
	public const string LIMIT_OFFER_RECORD_TYPE = "LimitOfferRecordType";
	public const string LIMIT_OFFER_RECORD_TIME = "LimitOfferRecordTime";

	public static LimitTimeProductManager GetInstance ()
	{
		return _instance;
	}

	public string GetTimeLeftString ()
	{
		// Example: 3725.4 seconds left gives 1 hour, 62 % 60 = 2 minutes and 5 seconds, so
		// "01:02:05".
		int timeLeftInHour = (int)(_offerTimeLeft / 3600);
		int timeLeftInMin = (int)(_offerTimeLeft / 60 % 60);
		int timeLeftInSec = (int)(_offerTimeLeft % 60);

		return timeLeftInHour.ToString ("00") + ":" + timeLeftInMin.ToString ("00") + ":" + timeLeftInSec.ToString ("00");
	}

	// Update is called once per frame
	void Update ()
	{
		DateTime now = DateTime.Now;
		double elapse = now.Subtract (offerStartTime).TotalSeconds;

		if (elapse >= OFFER_LAST_TIME) {
			offerValid = false;
		} else {
			offerValid = true;
			_offerTimeLeft = OFFER_LAST_TIME - elapse;
		}

		if (offerValid) {
			// iconObj and timeLabel are used every frame without a null check, so both must be
			// assigned.
			iconObj.SetActive (true);

			timeLabel.text = GetTimeLeftString ();
		} else {
			iconObj.SetActive (false);
		}
	}

	public void GetOfferNums (out int n1, out int n2, out int n3, out int n4, out int n5, out int n6, out int n7)
	{
		n1 = n2 = n3 = n4 = n5 = n6 = n7 = 0;
 
		// For offerIndex 6 this yields 21, 500, 7, 4, 2, 2 and 4; the divisions are integer, so
		// those counts rise in steps.
		n1 = 15 + offerIndex;
		n2 = 200 + offerIndex * 50;
		n3 = 1 + offerIndex;
		n4 = 2 + offerIndex / 3;
		n5 = 1 + offerIndex / 4;
		n6 = 1 + offerIndex / 5; 
		n7 = 2 + offerIndex / 3;
	}

	public void CheckLimitOffer (int stage)
	{
		for (int i = 0; i < offerTriggerLevel.Length; i++) {
			// Stage 26 is the third entry and starts offer 3; stages not in the table leave the
			// current offer unchanged.
			if (stage == offerTriggerLevel [i]) {
				EnalbeOfferWithIndex (i + 1);
				return;
			}
		}
	}
}
