using System;
using UnityEngine;

/// <summary>
/// Flies to a block over 120 frames while pulsing in scale, then turns the block at the stored
/// coordinates with ChangeBlockToPao.
/// </summary>
public class MudBulletScript : MonoBehaviour {
        
        private UISprite _sprite;
        
        private int _type;
        
        private GameObject targetObj;

        //Bullet will fly for 120 frames. After that, bullet will disapear, 
        //and bloack creation animation will start.
        public const int FLAY_FRAMES = 120;

        //X coordinate of target
        private int _targetX;
        //Y coordinate of target
        private int _targetY;
        
        //the index of fly frame
        private int _frameIndex;
        
        // Use this for initialization
        void Start ()            
        {
                _sprite = (UISprite)GetComponent(typeof(UISprite));
                _sprite.MakePixelPerfect();
                _frameIndex = 0;
                // Unlike the other bullets, this one counts itself up in Start. The matching
                // decrements are in Update.
                GameEngine.GetInstance().FlyingMudNum++;

                // _scaleDirectionFlag starts true, so the first half-pulse goes to tileWidth+10 by
                // tileHeight-10. Each half takes 0.15 s, so a full pulse takes 0.3 s.
                iTween.ScaleTo(gameObject, iTween.Hash("scale",_scaleDirectionFlag?
                                                       new Vector3(GameEngine.GetInstance().tileWidth+10,GameEngine.GetInstance().tileHeight-10,1):
                                                       new Vector3(GameEngine.GetInstance().tileWidth-10,GameEngine.GetInstance().tileHeight+10,1),
                                                       "time", SCALE_TWEEN_TIME, "islocal", true,
                                                       "easetype", iTween.EaseType.linear,
                                                       "onComplete", "ScaleTweenComplete",
                                                       "onCompleteTarget", gameObject));
        }
        //Half of animation period
        private const float SCALE_TWEEN_TIME = 0.15f;

        private bool _scaleDirectionFlag = true;

        private const int SCALE_MAX = 10;

        private void ScaleTweenComplete()
        {
                // The direction flips and the tween schedules itself again, so the pulse keeps
                // going until the object is destroyed.
                _scaleDirectionFlag = !_scaleDirectionFlag;
                
                iTween.ScaleTo(gameObject, iTween.Hash("scale",_scaleDirectionFlag?
                       new Vector3(GameEngine.GetInstance().tileWidth+10,GameEngine.GetInstance().tileHeight-10,1):
                       new Vector3(GameEngine.GetInstance().tileWidth-10,GameEngine.GetInstance().tileHeight+10,1),
                       "time", SCALE_TWEEN_TIME, "islocal", true,
                       "easetype", iTween.EaseType.linear,
                       "onComplete", "ScaleTweenComplete",
                       "onCompleteTarget", gameObject));
        }
        
        // Update is called once per frame
        void Update ()            
        {
                //Bullet flies forward every frame
                _frameIndex++;
                
                //If the target cube disappears this bullet should disappear
                if(targetObj == null)
                {
                        Destroy(gameObject);
                        GameEngine.GetInstance().FlyingMudNum--;
                        return;
                }
                
                //When bullet flies to the target, it will change the type of the target block and destroy itself
                if(_frameIndex >= FLAY_FRAMES)
                {        
                        // The block is found from the SetTargetCo values, not from targetObj, so
                        // both must be set.
                        GameEngine.GetInstance().ChangeBlockToPao(_targetX, _targetY);
                        
                        GameObject.Destroy(gameObject);
                        GameEngine.GetInstance().FlyingMudNum--;
                }
                else
                {
                        //Calculate the position of this target block relative to this bullet, and move forward a little bit
                        Vector3 diff = (targetObj.transform.localPosition + new Vector3(GameEngine.GetInstance().tileWidth/2,GameEngine.GetInstance().tileHeight/2,1)- transform.localPosition)/
                                  (FLAY_FRAMES-_frameIndex);
                        
                        // The aim point is the target offset by half a tile in x and y and 1 in z,
                        // for example (40,40,1) for 80-unit tiles. The divisor is the frames left,
                        // from 119 down to 1.
                        transform.localPosition += diff;
                }
        }
        
        public void SetBulletType(int t)
        {
                _type = t;
        }

        //Set target bloack
        public void SetTargetCube(GameObject tCube)
        {
                // This must be set before the first Update, or the bullet is destroyed on its
                // first frame.
                targetObj = tCube;
        }
        //Set targer position
        public void SetTargetCo(int xx, int yy)
        {
                _targetX = xx;
                _targetY = yy;
        }
}
