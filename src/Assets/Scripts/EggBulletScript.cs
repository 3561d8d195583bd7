/*
 * Flies an egg to a cube, which takes it through DestroyMeEgg. Call SetType before Start, because
 * Start picks the sprite from it. Call FlyTo before the first Update, or the bullet removes itself
 * at once.
 */
using UnityEngine;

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
        // A lost target still takes the bullet off EggFlyingNum, which balances the count added in
        // Start.
        if (targetCubeObj == null)
        {
            Destroy(gameObject);
            GameEngine.GetInstance().EggFlyingNum--;
            return;
        }

        // The remaining distance is split over the remaining frames, so the egg lands on frame 14.
        // At frameIndex 12 it moves half the way, and at 13 all of it, so the divisor never
        // reaches zero.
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
