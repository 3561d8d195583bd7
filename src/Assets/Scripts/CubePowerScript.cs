/*
 * A power orb with four glow sprites: two spin, and two pulse in scale until FlyToRandomFruit or
 * FlyToRandomFruitEx sends it off. It rises, asks GameEngine for a random fruit, drops onto that
 * cube, passes _powerType to it through NotifyCubePowerGenEx and destroys itself. The flight
 * chains iTween onComplete callbacks on this object, first FlyUpTweenCompleteHandle and then
 * FlyDownTweenCompleteHandle. Each flight is bracketed by NotifyCubePowerFlyStarted and one
 * NotifyCubePowerFlyStopped.
 */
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

    /// <summary>
    /// Stays 0 unless PowerType is set; it is only read when the orb lands.
    /// </summary>
    private int _powerType = 0;
    public int PowerType{
        set{
            _powerType = value;
        }
    }

    void Start()
    {
        // Needs children powerLight1 to powerLight4, each with a UISprite; if one is missing, Find
        // returns null and the GetComponent call throws.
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

        // Starts the pulse: light3 grows to 1.2 times its original scale over 0.8 s and then calls
        // ScaleTweenCompleteHandle1; light4 has no callback and rides on light3's timing.
        iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash("scale", sprite3OrigScale*(1.2f), "time", SCALE_TWEEN_TIME_3, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ScaleTweenCompleteHandle1", "onCompleteTarget", gameObject));
        iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash("scale", sprite4OrigScale*(0.82f), "time", SCALE_TWEEN_TIME_3, "islocal", true, "easetype", iTween.EaseType.linear));

    }

    /// <summary>
    /// Pairs with ScaleTweenCompleteHandle2 in an endless loop: light3 goes to 0.8 times its
    /// original scale (the value of SCALE_TWEEN_TIME_3) and light4 to 0.7, so one full swing takes
    /// 1.6 s.
    /// </summary>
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



    /// <summary>
    /// At 30 frames per second, light1 turns about 1.7 degrees per frame about z and light2 about 1
    /// degree the other way.
    /// </summary>
    void Update()
    {
        spriteLight1.transform.Rotate(new Vector3(0, 0, 1), LIGHT_1_SPEED * Time.deltaTime);
        spriteLight2.transform.Rotate(new Vector3(0, 0, 1), LIGHT_2_SPEED * Time.deltaTime);


    }

    /// <summary>
    /// Rises to a fixed height whatever the orb's own row: CurrentTopRow rows up, less 100 px. For
    /// example, with tileHeight 80 and CurrentTopRow 9 it goes to y 620 over 1.8 s while shrinking
    /// to 0.8.
    /// </summary>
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
        // Looks up the lights itself, so this path does not rely on Start having run.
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

        // Normally rises 100 px, but an orb above tileHeight*9 minus the panel's y minus 60 drops
        // 100 px instead. With tileHeight 80 and panel y -300 the limit is 960, so an orb at 1000
        // goes to 900.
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
        // With no fruit to take, the flight ends at once with the stop notice and the orb is
        // destroyed. Otherwise the orb drops onto the fruit's cell in 0.2 s and scales back to 1.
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
        // The fruit can be removed during the drop; Unity's null test on a destroyed object then
        // leads to the same stop-and-destroy path.
        if(null == targetCubeObj)
        {
            GameEngine.GetInstance().NotifyCubePowerFlyStopped();
            Destroy(gameObject);
            return;
        }

        // Parenting to the fruit and zeroing the local position centres the orb on it.
        transform.parent = targetCubeObj.transform;
        transform.localPosition = new Vector3(0, 0, 0);

        spriteLight4.alpha = 1;

        spriteLight1.depth = 0;
        spriteLight2.depth = 0;
        spriteLight3.depth = 0;
        spriteLight4.depth = 62;

        GameCube cubeScript = targetCubeObj.GetComponent(typeof(GameCube)) as GameCube;

        // Range(1, 21) gives 1 to 20, ten of them even, so 1 and 2 are equally likely. Stage 3
        // with Stage3PowerFlag always takes 2, which turns light4 by 90 degrees.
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

        // The fruit receives the power before the stop notice, and the orb with its lights is
        // destroyed last.
        cubeScript.NotifyCubePowerGenEx(_powerType);

        GameEngine.GetInstance().NotifyCubePowerFlyStopped();

        Destroy(gameObject);



    }



}
