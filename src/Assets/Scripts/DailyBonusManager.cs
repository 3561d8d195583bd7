/*
 * Tracks a streak of daily bonus items, 1 to bonusItemsCount, each UNCHECK, CHECKED or CAN_CHECK,
 * and keeps each checked item's claim time in PlayerPrefs. Start reads the saved records and works
 * out which item, if any, can be claimed today. Clicking that item through NotifyBonusItemClicked
 * marks it checked, saves it and grants its reward. Missing a day, or finishing every item, resets
 * the streak.
 */
using System;
using UnityEngine;

public class DailyBonusManager : MonoBehaviour
{ 
    private static DailyBonusManager _instance;
    public int bonusItemsCount = 15;

    int[] bonusItemsStatus;
    DateTime[] bonusItemsCheckTime;
    public const string BONUS_ITEM_STATUS_RECORD_PREFIX = "BonusItemStatusRecordPrefix";
    public const string BONUS_ITEM_CHECK_TIME_PREFIX = "BonusItemCheckTimePrefix";

    public const int BONUS_ITEM_STATUS_UNCHECK = 0;
    public const int BONUS_ITEM_STATUS_CHECKED = 1;
    public const int BONUS_ITEM_STATUS_CAN_CHECK= 2;

    void Start()
    {
        // GetInstance returns null until this component has started.
        _instance = this;

        // One extra slot so the item number is the index, and slot 0 is never used. The arrays are
        // sized once here, so bonusItemsCount must be set before Start.
        bonusItemsStatus = new int[bonusItemsCount + 1];
        bonusItemsCheckTime = new DateTime[bonusItemsCount + 1];

        ReadRecords();

        UpdateAllItemsStatusSinceLastTime();
    }

    void Update()
    {

    }

    public static DailyBonusManager GetInstance()
    {
        return _instance;
    }


    /// <summary>
    /// An item with no saved time keeps DateTime's default. Times are saved as the current
    /// culture's DateTime text and read back with DateTime.Parse.
    /// </summary>
    public void ReadRecords()
    {
        for(int i = 1; i <= bonusItemsCount; i++)
        {
            bonusItemsStatus[i] = PlayerPrefs.GetInt(BONUS_ITEM_STATUS_RECORD_PREFIX + i.ToString(), 0);
            String dateStr = PlayerPrefs.GetString(BONUS_ITEM_CHECK_TIME_PREFIX + i.ToString(), "");
            if(!dateStr.Equals(""))
            {
                bonusItemsCheckTime[i] = DateTime.Parse(dateStr);
            }

        }

    }

    /// <summary>
    /// Marks items 1 to dIndex checked with a fixed date and clears the rest, straight to
    /// PlayerPrefs; it does not work out CAN_CHECK again.
    /// </summary>
    public void TestToDay(int dIndex)
    {
        DateTime fakeDate = new DateTime(2014, 12, 1);

        for(int i = 1; i<=dIndex; i++)
        {    
            bonusItemsStatus[i] = DailyBonusManager.BONUS_ITEM_STATUS_CHECKED;
            PlayerPrefs.SetInt(DailyBonusManager.BONUS_ITEM_STATUS_RECORD_PREFIX + i.ToString(), bonusItemsStatus[i]);
            PlayerPrefs.SetString(DailyBonusManager.BONUS_ITEM_CHECK_TIME_PREFIX + i.ToString(), fakeDate.ToString());
        }

        for (int i = dIndex + 1; i <= bonusItemsCount; i++)
        {
            bonusItemsStatus[i] = DailyBonusManager.BONUS_ITEM_STATUS_UNCHECK;
            PlayerPrefs.SetInt(DailyBonusManager.BONUS_ITEM_STATUS_RECORD_PREFIX + i.ToString(), bonusItemsStatus[i]);
            PlayerPrefs.SetString(DailyBonusManager.BONUS_ITEM_CHECK_TIME_PREFIX + i.ToString(), "");
        }

        PlayerPrefs.Save();

    }

    /// <summary>
    /// Finds the first item that is not checked, and the previous item's claim time then decides.
    /// If it was claimed today, nothing changes; if yesterday, this item becomes claimable; if
    /// earlier, everything resets. For example, with items 1 to 3 checked and item 3 claimed
    /// yesterday, item 4 becomes CAN_CHECK.
    /// </summary>
    public void UpdateAllItemsStatusSinceLastTime()
    {
        int firstUnCheckIndex = 1;
        for (; firstUnCheckIndex <= bonusItemsCount; firstUnCheckIndex++)
        {
            if(bonusItemsStatus[firstUnCheckIndex] != BONUS_ITEM_STATUS_CHECKED)
            {
                break;
            }
        }

        if(firstUnCheckIndex == 1)
        {
            // CAN_CHECK lives in memory only; this class saves only CHECKED or UNCHECK, so whether
            // an item can be claimed is worked out again on each Start.
            bonusItemsStatus[1] = DailyBonusManager.BONUS_ITEM_STATUS_CAN_CHECK;
            return;
        }

        if (firstUnCheckIndex == bonusItemsCount + 1)
        {
            ResetAllRecords();
            return;
        }


        DateTime now = DateTime.Now;
        DateTime lastCheckTimePlusOneDay = bonusItemsCheckTime[firstUnCheckIndex-1].AddDays(1);


        // Compares month and day only, not the year. AddDays(1) carries over month ends, so a
        // claim on the last day of a month matches the 1st of the next.
        if(bonusItemsCheckTime[firstUnCheckIndex - 1].Month != now.Month || bonusItemsCheckTime[firstUnCheckIndex - 1].Day != now.Day)
        {
            if (lastCheckTimePlusOneDay.Month == now.Month && lastCheckTimePlusOneDay.Day == now.Day)
            {
                bonusItemsStatus[firstUnCheckIndex] = DailyBonusManager.BONUS_ITEM_STATUS_CAN_CHECK;
            }
            else
            {
                ResetAllRecords();
            }

        }
        else
        {
            return;
        }


    }

    /// <summary>
    /// After the clear, the recompute finds nothing checked and makes item 1 claimable, so the call
    /// back into UpdateAllItemsStatusSinceLastTime returns there rather than looping.
    /// </summary>
    public void ResetAllRecords()
    {
        for (int i = 1; i <= bonusItemsCount; i++)
        {
            bonusItemsStatus[i] = DailyBonusManager.BONUS_ITEM_STATUS_UNCHECK;
            PlayerPrefs.SetInt(DailyBonusManager.BONUS_ITEM_STATUS_RECORD_PREFIX + i.ToString(), bonusItemsStatus[i]);
            PlayerPrefs.SetString(DailyBonusManager.BONUS_ITEM_CHECK_TIME_PREFIX + i.ToString(), "");
        }
        PlayerPrefs.Save();
        UpdateAllItemsStatusSinceLastTime();
    }

    public int GetNextUnCheckedItem()
    {
        for( int i = 1; i <= bonusItemsCount; i++)
        {
            if(bonusItemsStatus[i] != BONUS_ITEM_STATUS_CHECKED)
            {
               return i;
            }
        }

        // When every item is checked.
        return 1;

    }

    public bool HaveBonusItemCanCheck()
    {
        for (int i = 1; i <= bonusItemsCount; i++)
        {
            if (bonusItemsStatus[i] == BONUS_ITEM_STATUS_CAN_CHECK)
            {
                return true;
            }
        }

        return false;
    }

    public int GetBonusItemStatus(int bIndex)
    {
        // Out-of-range indexes give -1.
        if(bIndex < 1 || bIndex > bonusItemsCount)
        {
            return -1;
        }

        return bonusItemsStatus[bIndex];
    }

    public void NotifyBonusItemClicked(int bIndex, JMDailyBonusItemScript itemScript)
    {
        // Only a CAN_CHECK item pays out, so repeat clicks do nothing. Status and time are saved
        // before the item's view refreshes and the reward is given.
        if (bonusItemsStatus[bIndex] != BONUS_ITEM_STATUS_CAN_CHECK)
        {
            return;
        }

        bonusItemsStatus[bIndex] = DailyBonusManager.BONUS_ITEM_STATUS_CHECKED;
        PlayerPrefs.SetInt(DailyBonusManager.BONUS_ITEM_STATUS_RECORD_PREFIX + bIndex.ToString(), bonusItemsStatus[bIndex]);

        bonusItemsCheckTime[bIndex] = DateTime.Now;
        PlayerPrefs.SetString(DailyBonusManager.BONUS_ITEM_CHECK_TIME_PREFIX + bIndex.ToString(), bonusItemsCheckTime[bIndex].ToString());

        PlayerPrefs.Save();

        MusicManager.GetInstance().PlayButtonClickSound();

        itemScript.UpdateStatus();


        // Rewards are corns on most days, diamonds on days 7 and 15, and boosts on 4, 8, 9, 12, 13
        // and 14. The flash window's first argument follows the kind: 1 for corns, 2 for diamonds,
        // and 3 to 5 for boost kinds 1 to 3. An index past 15 is marked checked but gets no
        // reward.
        switch (bIndex)
        {
            case 1:
                UserManager.GetInstance().AddCorns(50);
                MessageWindow.GetInstance().ShowBonusFlashWindow(1, 50, true);
                break;
            case 2:
                UserManager.GetInstance().AddCorns(100);
                MessageWindow.GetInstance().ShowBonusFlashWindow(1, 100, true);
                break;
            case 3:
                UserManager.GetInstance().AddCorns(150);
                MessageWindow.GetInstance().ShowBonusFlashWindow(1, 150, true);
                break;
            case 4:
                GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 1);
                MessageWindow.GetInstance().ShowBonusFlashWindow(3, 1, true);
                break;
            case 5:
                UserManager.GetInstance().AddCorns(200);
                MessageWindow.GetInstance().ShowBonusFlashWindow(1, 200, true);
                break;
            case 6:
                UserManager.GetInstance().AddCorns(300);
                MessageWindow.GetInstance().ShowBonusFlashWindow(1, 300, true);
                break;
            case 7:
                UserManager.GetInstance().AddDiamonds(4);
                MessageWindow.GetInstance().ShowBonusFlashWindow(2, 4, true);
                break;
            case 8:
                GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 2);
                MessageWindow.GetInstance().ShowBonusFlashWindow(3, 2, true);
                break;
            case 9:
                GameBottomBannerView.GetInstance().AddBoostByNumberEx(2, 1);
                MessageWindow.GetInstance().ShowBonusFlashWindow(4, 1, true);
                break;
            case 10:
                UserManager.GetInstance().AddCorns(400);
                MessageWindow.GetInstance().ShowBonusFlashWindow(1, 400, true);
                break;
            case 11:
                UserManager.GetInstance().AddCorns(500);
                MessageWindow.GetInstance().ShowBonusFlashWindow(1, 500, true);
                break;
            case 12:
                GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 3);
                MessageWindow.GetInstance().ShowBonusFlashWindow(3, 3, true);
                break;
            case 13:
                GameBottomBannerView.GetInstance().AddBoostByNumberEx(2, 2);
                MessageWindow.GetInstance().ShowBonusFlashWindow(4, 2, true);
                break;
            case 14:
                GameBottomBannerView.GetInstance().AddBoostByNumberEx(3, 1);
                MessageWindow.GetInstance().ShowBonusFlashWindow(5, 1, true);
                break;
            case 15:
                UserManager.GetInstance().AddDiamonds(8);
                MessageWindow.GetInstance().ShowBonusFlashWindow(2, 8, true);
                break;
            default:
                break;
        }

    }

}
