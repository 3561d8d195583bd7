using UnityEngine;

//Script for the prop 3 - fan 
//This script control the movement of the fan and check if it reaches a cube at every frame

public class Props3Script : MonoBehaviour {

    //the position of target cube
    private int _xCo;
    private int _yCo;

    private const float TWEEN_TIME = 0.8f;
    //magic number - fan will be stopped if it wreaches the border plus this number of pixels
    private const int MAGIC_NUM = 40;
    //fan movement speed
    private const int SPEED = 450;
        
        // Use this for initialization
        void Start ()            
        {
                // The count goes up here and comes down only when the fan passes the right edge.
                GameEngine.GetInstance().FlyingPropsNum++;
        }
        
        // Update, the fan is moving along the X axis
        // Check if the cube at the target position is eliminated at every frame
        void Update ()
        {
                //fan movement
                transform.localPosition = new Vector3(transform.localPosition.x+SPEED*Time.deltaTime,
                                                       transform.localPosition.y, transform.localPosition.z);
                //if the fan goes too far, disappear
                if(transform.localPosition.x > GameEngine.GetInstance().tileWidth * GameEngine.GetInstance().colum + MAGIC_NUM)
                {
                        // The exit line is tileWidth * colum + 40. With 80-wide tiles and 8
                        // columns, that is 680.
                        GameBottomBannerView.GetInstance().UseBoost(2);
                        GameObject.Destroy(gameObject);
                        GameBottomBannerView.GetInstance().ResetAllBoosters();
                        GameEngine.GetInstance().FlyingPropsNum--;
                        GameEngine.GetInstance().ResetBackgroundBlockFlags();
                }
                else//if not, check if it reached the cube every frame
                {
                        // The row comes from y and is passed first, the column from x. Both are
                        // truncated to whole tiles, and the check runs every frame the fan is on
                        // the board.
                        GameEngine.GetInstance().DestroyCubeByBooster((int)(transform.localPosition.y / GameEngine.GetInstance().tileHeight),
                                                                      (int)(transform.localPosition.x / GameEngine.GetInstance().tileWidth));
                }
        }


        public void SetXY(int xx, int yy)
        {
                _xCo = xx;
                _yCo = yy;
        }
}
