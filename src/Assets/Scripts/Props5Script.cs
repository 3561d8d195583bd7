using System;
using UnityEngine;

//Script of prop 5 - egg. As its an animation, this script controls the animation frame by frame

public class Props5Script : MonoBehaviour {

    private int _xCo;
    private int _yCo;
    //frameIndex is the index of animation frame
    public int frameIndex;
    //When frameIndex is beyond this number, the animation is finished and the egg will destroy itself
    public const int LAST_fRAME = 36;
    /// <summary>
    /// With int arguments, Random.Range excludes the upper bound, so each shake offset is a whole
    /// number from -3 to 2.
    /// </summary>
    public const int SHAKE_POS_OFFSET = 3;
    //In the first frame, the egg is zoomed in
    public const float TWEEN_TIME = 0.3f;
    //The position of the cube, this will be stored and offset will add to this position in the future frames
    private Vector3 origPos;

        // Use this for initialization
        void Start ()
        {
                // The start position is stored so each shake is an offset from it and never builds
                // up.
                origPos = transform.localPosition;

                // The egg starts at scale 0.02 and grows to 1 over 0.3 s.
                transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
                iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3(1,1,1),
                                                         "time", TWEEN_TIME, "islocal", true));
        }
        
        // Update is called once per frame
        //frameIndex is added every frame
        void Update ()
        {
                // frameIndex starts at 0, so the egg acts on the 37th Update, when it first
                // exceeds 36.
                ++frameIndex;

                //Animation is finished, the egg will destroy itself
                if(frameIndex>LAST_fRAME)
                {      
						// The cube is destroyed before the pressed prop buttons are cleared and
						// the board flags are reset.
						GameEngine.GetInstance().DestroyCubeByBooster(_xCo,_yCo);
                        GameObject.Destroy(gameObject);
                        GamePropsPanel.GetInstance().ResetPropsButton();
                        GameEngine.GetInstance().ResetBackgroundBlockFlags();
                }
                //If the frameIndex is not beyond LAST_FRAME, the egg will shake. 
                //In each frame, the x and y position are added a random number between (-3,3)              
                else
                {
                        //use random function to shake around the original position
                        transform.localPosition = new Vector3(origPos.x+UnityEngine.Random.Range(-SHAKE_POS_OFFSET, SHAKE_POS_OFFSET),                                                             origPos.y+UnityEngine.Random.Range(-SHAKE_POS_OFFSET, SHAKE_POS_OFFSET),
                                                              origPos.z);
                }
        }
			
		public void SetXY(int xx, int yy)
        {
            _xCo = xx;
            _yCo = yy;
        }
}
