using UnityEngine;

// The script controls the close button of training booster window.
// When the player clicks the cross button, the training booter window will disappear

public class TrainingBoosterClose : MonoBehaviour {
        // Use this for initialization
        void Start ()            
        {
                                
        }
        
        // Update is called once per frame
        void Update ()            
        {
                               
        }
        
        void OnClick()
        {
	        //Disable the training booster window
            MusicManager.GetInstance().PlayButtonClickSound();
            // The click sound plays first, then the MessageWindow singleton closes the training
            // booster window.
            MessageWindow.GetInstance().CloseTrainingBooster();
        }
}
