using UnityEngine;

//This class controls the close button inside the buy booster window.
//When player clicks this button, the buy booster window will disappear

public class BuyBoosterWindowClose : MonoBehaviour {
        // Use this for initialization
        void Start ()            
        {
                               
        }
        
        // Update is called once per frame
        void Update ()            
        {
                               
        }
        
        // When player clicks, the buy booster window will disappear
        void OnClick()
        {
            // The click sound plays first, then the purchase window is closed through the
            // MessageWindow singleton.
            MusicManager.GetInstance().PlayButtonClickSound();
            MessageWindow.GetInstance().ClosePurchaseBooster();
        }
}
