using UnityEngine;

// The script controls the eggy bullet flying animation

public class EggyBulletScript : MonoBehaviour {
        
        private UISprite _sprite;
        
        private int _type;
        
        //Target cube
        private GameCube targetScript;

        //Bullet will fly for 60 frames. After that, bullet will disapear, 
        //and blast animation will start.
        public const int FLAY_FRAMES = 60;

        //When the bullets fly up for 40 frames, and at the 120th frame it starts flying down
        public const float FLY_DOWN_TWEEN_TIME = 0.4f;
        
        //the index of fly frame
        private int _frameIndex;
        
        // Use this for initialization
        void Start ()            
        {
                // A UISprite must be on this same object, because MakePixelPerfect is called on
                // the result.
                _sprite = (UISprite)GetComponent(typeof(UISprite));
                _sprite.MakePixelPerfect();
                _frameIndex = 0;
        }
        
        // Update is called once per frame
        void Update ()            
        {
                //Bullet flies forward every frame
                _frameIndex++;
                
			//If the target cube disappears this bullet should disappear
				if(targetScript == null)
				{
					// Each destroying path lowers FlyingBeansNum exactly once. The return stops
					// the code below from using the missing target.
					Destroy(gameObject);
					GameEngine.GetInstance().FlyingBeansNum--;
					return;
				}
				
                //When bullet flies to the target, it will change the type of the target cube and destroy itself
                if(_frameIndex >= FLAY_FRAMES)
                {
                        //When bullet flies to the target cube, change the type of the target cube
                        if(targetScript != null && !targetScript.IsPowerCube())
						{
	                        // Power cubes are skipped, but the bullet still removes itself and
	                        // counts down.
	                        targetScript.ChangeCubeType(760);
						
							GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(),targetScript.GetCOY(),760,targetScript);
						}
						
                        GameObject.Destroy(gameObject);
						GameEngine.GetInstance().FlyingBeansNum--;
                }
                else
                {
					//Calculate the position of this target cube relative to this bullet, and move forward a little bit

						Vector3 diff = (targetScript.transform.localPosition - transform.localPosition)/
                                  (FLAY_FRAMES-_frameIndex);
						
						// The gap is split over the frames still left, never zero here, so the
						// bullet lands on the target at frame 60 even if the target moves. The
						// lift added next falls from 29.5 to 0.5 per frame.
						transform.localPosition += diff;

                        //Bullets will fly along the y axis more to create a parabola
                         transform.localPosition += new Vector3(0, (FLAY_FRAMES-_frameIndex)*0.5f, 0);

                        //If the bullet exceeds the top line it will be set to the top line
                        if(transform.localPosition.y > GameEngine.GetInstance().tileHeight  * GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2)
                        {
                                // Only y is clamped, to tileHeight * CurrentTopRow - tileHeight/2,
                                // so x and z keep tracking the target.
                                transform.localPosition = new Vector3(transform.localPosition.x,
                                       GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2, transform.localPosition.z);
                        }
                }
        }

        //This function is not used now
        private void FlyDownTweenCompleteHandle()
        {
        }
        
        //Get the type of bullet
        public void SetBulletType(int t)
        {
                _type = t;
        }
        
        //Set the target cube
        public void SetTargetCube(GameCube tCube)
        {
                // Without a target set before the first Update, the bullet is removed on its first
                // frame.
                targetScript = tCube;
        }

}
