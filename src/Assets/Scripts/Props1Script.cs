using UnityEngine;

//Script of the prop 1- cat. This script controls the flying cat animation and
//eliminate the cube the cat reaches eventually

public class Props1Script : MonoBehaviour {
    //The position of the cube the cat should reach
	private int _xCo;
	private int _yCo;

    //The duration of one fly-up moving along the Y asxis
    private const float TWEEN_TIME = 0.8f;
        
        // Use this for initialization
        void Start ()            
        {            
                //Fly up along the right diagonal
                iTween.MoveTo(gameObject, iTween.Hash("position",
                new Vector3(transform.localPosition.x-40, transform.localPosition.y+50, transform.localPosition.z),
                "time", TWEEN_TIME, "islocal", true, "easyType", iTween.EaseType.linear,
                                                         "onComplete", "propsAnimFinish1",
                                                         "onCompleteTarget", gameObject));
        }
         
        /// <summary>
        /// This leg is measured from where the first leg ended, so the cat lands 10 left and 10 up
        /// from its start. The first leg moves (-40,+50) and this one (+30,-40).
        /// </summary>
        private void propsAnimFinish1()
        {
                //After finish flying up along the right diagonal, fly down along the left diagonal
                iTween.MoveTo(gameObject, iTween.Hash("position",                              
                              new Vector3(transform.localPosition.x+30, transform.localPosition.y-40, transform.localPosition.z),
                                  "time", TWEEN_TIME, "islocal", true,
                                                         "onComplete", "propsAnimFinish2",
                                                         "onCompleteTarget", gameObject));
        }
         
        private void propsAnimFinish2()
        {
                //Finally the cat reached the target position
                //Calls GameEngine's functions to destroy the cube and destroys itself
				GameEngine.GetInstance().DestroyCubeByBooster(_xCo, _yCo);
            	// Destroy takes effect at the end of the frame, so the reset call below still
            	// runs.
            	GameObject.Destroy(gameObject);
                GameEngine.GetInstance().ResetBackgroundBlockFlags();
        }
         
        // Update is called once per frame
        void Update ()            
        {
                              
        }
		
		/// <summary>
		/// The coordinates are only read when the second leg finishes, about 1.6 s after Start.
		/// </summary>
		public void SetXY(int xx, int yy)
        {
            _xCo = xx;
            _yCo = yy;
        }
}
