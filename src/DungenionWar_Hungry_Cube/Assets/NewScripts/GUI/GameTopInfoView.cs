using System;
using UnityEngine;

public class CubePowerScript : MonoBehaviour
{
    public bool magicFlag = false;

    UISprite spriteLight1;
    UISprite spriteLight2;
    UISprite spriteLight3;
    UISprite spriteLight4;
    
    const int LIGHT_1_SPEED = 50;
    const int LIGHT_2_SPEED = -30;

    const float SCALE_TWEEN_TIME_3 = 0.8f;
    Vector3 sprite3OrigScale;

    Vector3 sprite4OrigScale;
    Quaternion sprite4OrigRotation;

    bool scaleFlag3 = true;

    private int _powerType = 0;
    public int PowerType{
        set{
            _powerType = value;
        }
    }

    void Start()
    {
        spriteLight1 = transform.Find("powerLight1").GetComponent(typeof(UISprite)) as UISprite;
        spriteLight2 = transform.Find("powerLight2").GetComponent(typeof(UISprite)) as UISprite;
        spriteLight3 = transform.Find("powerLight3").GetComponent(typeof(UISprite)) as UISprite;
        spriteLight4 = transform.Find("powerLight4").GetComponent(typeof(UISprite)) as UISprite;

        spriteLight1.depth = 0;
        spriteLight2.depth = 0;
        spriteLight3.depth = 0;
        spriteLight4.depth = 1;

        spriteLight4.alpha = 0;
        

        sprite3OrigScale = spriteLight3.transform.localScale;
        sprite4OrigScale = spriteLight4.transform.localScale;
        sprite4OrigRotation = spriteLight4.transform.localRotation;

        iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash("scale", sprite3OrigScale*(1.2f), "time", SCALE_TWEEN_TIME_3, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ScaleTweenCompleteHandle1", "onCompleteTarget", gameObject));
        iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash("scale", sprite4OrigScale*(0.82f), "time", SCALE_TWEEN_TIME_3, "islocal", true, "easetype", iTween.EaseType.linear));

    }

    void ScaleTweenCompleteHandle1()
    {
        iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash("scale", sprite3OrigScale * (SCALE_TWEEN_TIME_3), "time", SCALE_TWEEN_TIME_3, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ScaleTweenCompleteHandle2", "onCompleteTarget", gameObject));
        iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash("scale", sprite4OrigScale * (0.7f), "time", SCALE_TWEEN_TIME_3, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    void ScaleTweenCompleteHandle2()
    {
        iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash("scale", sprite3OrigScale * (1.2f), "time", SCALE_TWEEN_TIME_3, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ScaleTweenCompleteHandle1", "onCompleteTarget", gameObject));
        iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash("scale", sprite4OrigScale * (0.82f), "time", SCALE_TWEEN_TIME_3, "islocal", true, "easetype", iTween.EaseType.linear));
    }



    void Update()
    {
        spriteLight1.transform.Rotate(new Vector3(0, 0, 1), LIGHT_1_SPEED * Time.deltaTime);
        spriteLight2.transform.Rotate(new Vector3(0, 0, 1), LIGHT_2_SPEED * Time.deltaTime);


    }

    public void FlyToRandomFruitEx()
    {
        Debug.Log("FlyToRandomFruitEx  enter");

        spriteLight1.depth = 60;
        spriteLight2.depth = 60;
        spriteLight3.depth = 60;
        spriteLight4.alpha = 0;
        spriteLight4.transform.localRotation = sprite4OrigRotation;

       
        GameEngine.GetInstance().NotifyCubePowerFlyStarted();

        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "time", SCALE_TWEEN_TIME_3, "islocal", true, "easetype", iTween.EaseType.linear));

        float y = GameEngine.GetInstance().CurrentTopRow * GameEngine.GetInstance().tileHeight - CubePowerScript.FLY_OFFSET_Y;
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, y, transform.localPosition.z), "time", CubePowerScript.FLY_UP_TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "FlyUpTweenCompleteHandle", "onCompleteTarget", gameObject));

    }

    public void FlyToRandomFruit()
    {
        spriteLight1 = transform.Find("powerLight1").GetComponent(typeof(UISprite)) as UISprite;
        spriteLight2 = transform.Find("powerLight2").GetComponent(typeof(UISprite)) as UISprite;
        spriteLight3 = transform.Find("powerLight3").GetComponent(typeof(UISprite)) as UISprite;
        spriteLight4 = transform.Find("powerLight4").GetComponent(typeof(UISprite)) as UISprite;

        spriteLight1.depth = 60;
        spriteLight2.depth = 60;
        spriteLight3.depth = 60;
        spriteLight4.alpha = 0;
        spriteLight4.transform.localRotation = sprite4OrigRotation;


        GameEngine.GetInstance().NotifyCubePowerFlyStarted();


        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "time", SCALE_TWEEN_TIME_3, "islocal", true, "easetype", iTween.EaseType.linear));

        float y = transform.localPosition.y + CubePowerScript.FLY_OFFSET_Y;
        if (transform.localPosition.y > GameEngine.GetInstance().tileHeight*9 - GameEngine.GetInstance().GamePanel.transform.localPosition.y - 60)
        {
            y = transform.localPosition.y - CubePowerScript.FLY_OFFSET_Y;
        } 

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, y, transform.localPosition.z), "time", CubePowerScript.FLY_UP_TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "FlyUpTweenCompleteHandle", "onCompleteTarget", gameObject));

    }

    const float FLY_UP_TWEEN_TIME = 1.8f;
    const float FLY_DOWN_TWEEN_TIME = 0.2f;
    const int FLY_OFFSET_Y = 100;

    GameObject targetCubeObj;
    void FlyUpTweenCompleteHandle()
    {
        int targetColumn;
        int targetRow;
        targetCubeObj = GameEngine.GetInstance().GetARandomFruitForPower(out targetColumn, out targetRow);

        if(null == targetCubeObj || null == targetCubeObj)
        {
            GameEngine.GetInstance().NotifyCubePowerFlyStopped();
            Destroy(gameObject);
            return;
        }

        iTween.MoveTo(gameObject, iTween.Hash("position", GameEngine.GetInstance().GetCubePosition(targetColumn, targetRow), "time", FLY_DOWN_TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "FlyDownTweenCompleteHandle", "onCompleteTarget", gameObject));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", SCALE_TWEEN_TIME_3, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    void FlyDownTweenCompleteHandle()
    {
        if(null == targetCubeObj)
        {
            GameEngine.GetInstance().NotifyCubePowerFlyStopped();
            Destroy(gameObject);
            return;
        }

        transform.parent = targetCubeObj.transform;
        transform.localPosition = new Vector3(0, 0, 0);

        spriteLight4.alpha = 1;

        spriteLight1.depth = 0;
        spriteLight2.depth = 0;
        spriteLight3.depth = 0;
        spriteLight4.depth = 62;

        GameCube cubeScript = targetCubeObj.GetComponent(typeof(GameCube)) as GameCube;

        int standType = UnityEngine.Random.Range(1, 21) % 2 == 0 ? 1 : 2;
        Debug.Log("FlyDownTweenCompleteHandle   stage="+UserManager.GetInstance().Stage);
        Debug.Log("FlyDownTweenCompleteHandle   stage=" + GameEngine.GetInstance().Stage3PowerFlag);
        if(UserManager.GetInstance().Stage == 3 && GameEngine.GetInstance().Stage3PowerFlag )
        {
            standType = 2;
        }

        if(standType == 2)
        {
            spriteLight4.transform.Rotate(new Vector3(0, 0, 1), 90);
        }

        cubeScript.NotifyCubePowerGenEx(_powerType);

        GameEngine.GetInstance().NotifyCubePowerFlyStopped();

        Destroy(gameObject);



    }



}

public class CubeTestScript : MonoBehaviour
{
    int xCo = 0;
    int yCo = 0;

    UILabel _label;

    void Start ()
    {
        _label = GetComponent(typeof(UILabel)) as UILabel;
    }


    void Update ()
    {
        _label.transform.localScale = new Vector3(18, 18, 1);

        _label.text = "(" + xCo.ToString() + "," + yCo.ToString() + ")" + GameEngine.GetInstance().GetCubeType(xCo, yCo) + ":" + GameEngine.GetInstance().CubeReflectionTest(xCo, yCo);



        _label.text = GameEngine.GetInstance().CubeReflectionTest(xCo, yCo);

        _label.alpha = 1;


    }

    public void SetCoordinates(int x, int y)
    {
        xCo = x;
        yCo = y;
    }

}

public class CurrentLifeAddTimeLabel : MonoBehaviour
{
    public bool magicFlag = false;



    UILabel _label;

    void Start()
    {
        _label = GetComponent(typeof(UILabel)) as UILabel;

    }

    void Update()
    {
        if (magicFlag)
        {
            _label.text = LifeManager.GetInstance().GetTimeSinceLastGameEx();

            return;
        }

        _label.text = LifeManager.GetInstance().GetTimeSinceLastGame();
    }
}

public class CurrentLivesLabel : MonoBehaviour
{
    public bool magicFlag = false;

    UILabel _label;

    void Start()
    {
        _label = GetComponent(typeof(UILabel)) as UILabel;

    }

    void Update()
    {
        if (magicFlag)
        {
            _label.text = "x" + LifeManager.GetInstance().MaxLives.ToString();
            return;
        }

        _label.text = LifeManager.GetInstance().CurrentLives.ToString();
    }
}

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
        _instance = this;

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
        if(bIndex < 1 || bIndex > bonusItemsCount)
        {
            return -1;
        }

        return bonusItemsStatus[bIndex];
    }

    public void NotifyBonusItemClicked(int bIndex, JMDailyBonusItemScript itemScript)
    {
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

public class EggBulletScript : MonoBehaviour
{
    UISprite _sprite;
    GameObject targetCubeObj;
    int targetType;

    float speed = 30.0f;
    float SPPED_STEP_PER_FRAME = 2.0f;
    float SPPED_STEP_PER_FRAME_ACC = 2.0f;

    const int FLY_MAX_FRAME = 14;
    int frameIndex = 0;




    void Start()
    {
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        _sprite.MakePixelPerfect();

        if(targetType == 32)
        {
            _sprite.spriteName = "cubeEgg1";
        }
        else if(targetType == 33)
        {
            _sprite.spriteName = "cubeEgg2";
        }
        else
        {
            _sprite.spriteName = "cubeEgg3";
        }

        frameIndex = 0;

        GameEngine.GetInstance().EggFlyingNum++;

    }

    public void SetType(int t)
    {
        targetType = t;
    }

    void Update()
    {
        if (targetCubeObj == null)
        {
            Destroy(gameObject);
            GameEngine.GetInstance().EggFlyingNum--;
            return;
        }

        Vector3 vFrame = (targetCubeObj.transform.localPosition - transform.localPosition) / (FLY_MAX_FRAME - frameIndex);
        transform.localPosition += vFrame;

        frameIndex++;

        if (frameIndex >= FLY_MAX_FRAME)
        {
            Destroy(gameObject);
            GameEngine.GetInstance().EggFlyingNum--;
            (targetCubeObj.GetComponent(typeof(GameCube)) as GameCube).DestroyMeEgg();
            return;
        }
    }

    public void FlyTo(GameCube cubeScript)
    {
        targetCubeObj = cubeScript.gameObject;
    }


}
