using UnityEngine;

//This script is the collapse button of the props panel. When it is clicked, the props panel will slide out
//If it is clicked again, the props panel will slide in again

public class GamePropsPanelCollapseButton : MonoBehaviour {
        
        //The button is represented by a red or green rectangle
        private UISprite _sprite;
        
        //When the animation is finished in 0.8 sec, next state is revealed
        private const float tweenTime = 0.8f;

        // Use this for initialization
        void Start ()
        {
                _sprite = (UISprite)GetComponent(typeof(UISprite));
        }
        
        // Update is called once per frame
        void Update ()
        {
        }

        //When this button is clicked, the prop panel will pop out
        private void OnClick()
        {
                // GamePropsPanel's Start must have run first, because GetInstance returns null
                // before that.
                GamePropsPanel.GetInstance().NotifyPropsPanelCollapseButtonClicked();
        }
        
}
