/*
 * Flies a fruit sprite straight to a target cube in 0.2 seconds, then makes that cube a power cube
 * of the given type unless it already is one, and removes itself. GameEngine's power-gen count
 * rises at launch and falls on arrival, so it tracks the bullets in flight. TargetCubeScript must
 * be set before Start runs.
 */
using UnityEngine;

public class CubePowerGenBulletScript : MonoBehaviour
{

    GameCube targetCubeScript;
    int powerType;
    UISprite _sprite;
    public const float TWEEN_TIME = 0.2f;

    public GameCube TargetCubeScript
    {
        set
        {
            targetCubeScript = value;
        }
    }

    public int PowerType
    {
        set
        {
            powerType = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", targetCubeScript.transform.localPosition, "time", TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "MoveTweenCompleteHandle", "onCompleteTarget", this.gameObject));
        GameEngine.GetInstance().PowerGenNumIncrease();

        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        _sprite.spriteName = "Fruit" + targetCubeScript.GetCubeType() + "-3";
    }

    private void MoveTweenCompleteHandle()
    {
        if (!targetCubeScript.IsPowerCube())
        {
            targetCubeScript.ChangeToPowerCube(powerType);
        }
        GameEngine.GetInstance().PowerGenNumDecrease();

        GameObject.Destroy(this.gameObject);
    }


}
