/*
 * Manages the five props (boosters) on the in-game panel: whether each one is unlocked for the
 * player's stage, how many of each the player owns, whether props 1, 3 and 5 are toggled on, and
 * how the panel slides in and out. Start registers the singleton, snaps the panel to its hidden
 * position and loads the saved counts from PlayerPrefs. Button clicks arrive through
 * NotifyPropsButtonClicked. Depending on the prop and its count, a click opens the purchase
 * window, toggles one of the mutually exclusive pressed states of props 1, 3 and 5, or spends prop
 * 2 or 4 at once through UseProp. Every path that changes state ends in UpdatePropsStatus, which
 * recomputes the unlock flags and redraws every widget. Show and Hide both delegate to the
 * collapse toggle.
 */
using System;
using UnityEngine;

//This script controls the props available to the players

public class GamePropsPanel : MonoBehaviour {
        //singleton
        private static GamePropsPanel _intance;
        
        //The stage when the props will be enabled 
        public const int PROP1_ENALBE_STAGE = 5;
        /// <summary>
        /// Each stage is compared with &gt;= against UserManager's Stage. Because prop 4 needs 61
        /// while prop 5 needs 25, props unlock in the order 1, 2, 3, 5, 4.
        /// </summary>
        public const int PROP2_ENALBE_STAGE = 9;
        public const int PROP3_ENALBE_STAGE = 15;
        public const int PROP4_ENALBE_STAGE = 61;
        public const int PROP5_ENALBE_STAGE = 25;

        //The number of coins needed to buy the props
        public const int PROP1_CONST = 50;
        /// <summary>
        /// These values are only written into the price labels. UpdatePropsStatus hides those
        /// labels at its end, and nothing in this class deducts coins.
        /// </summary>
        public const int PROP2_CONST = 70;
        public const int PROP3_CONST = 90;
        public const int PROP4_CONST = 60;
        public const int PROP5_CONST = 120;

        /// <summary>
        /// HIDE_POS_Y and SHOW_POS_Y are the two local y positions the panel moves between, so
        /// opening or closing slides it 170 units.
        /// </summary>
        private const int HIDE_POS_Y = -600;

        private const int SHOW_POS_Y = -430;

        //Prop objects
        public GameObject prop1Button;
        /// <summary>
        /// Each prop has the same widget group. The inner object, coins, price and count appear
        /// only once the prop is unlocked; otherwise only the lock sprite is visible.
        /// </summary>
        public GameObject prop1InnerObj;
        public UISprite prop1Coins;
        public UILabel prop1PriceLabel;
        public UISprite prop1LockSprite;
        
        public GameObject prop2Button;
        public GameObject prop2InnerObj;
        public UISprite prop2Coins;
        public UILabel prop2PriceLabel;
        public UISprite prop2LockSprite;
        
        public GameObject prop3Button;
        public GameObject prop3InnerObj;
        public UISprite prop3Coins;
        public UILabel prop3PriceLabel;
        public UISprite prop3LockSprite;

        public GameObject prop4Button;
        public GameObject prop4InnerObj;
        public UISprite prop4Coins;
        public UILabel prop4PriceLabel;
        public UISprite prop4LockSprite;

        public GameObject prop5Button;
        public GameObject prop5InnerObj;
        public UISprite prop5Coins;
        public UILabel prop5PriceLabel;
        public UISprite prop5LockSprite;
        
        /// <summary>
        /// The count badge and its label are made transparent while the prop is locked.
        /// </summary>
        public UISprite prop1NumBg;
        public UISprite prop2NumBg;
        public UISprite prop3NumBg;
        public UISprite prop4NumBg;
        public UISprite prop5NumBg;
        
        public UILabel prop1NumLabel;
        public UILabel prop2NumLabel;
        public UILabel prop3NumLabel;
        public UILabel prop4NumLabel;
        public UILabel prop5NumLabel;

        /// <summary>
        /// The background turns green while a prop is pressed. Only props 1, 3 and 5 have pressed
        /// states, so prop2Bg and prop4Bg are never recolored here.
        /// </summary>
        public UISprite prop1Bg;
        public UISprite prop2Bg;
        public UISprite prop3Bg;
        public UISprite prop4Bg;
        public UISprite prop5Bg;
        
        //Flags of whether this prop can be used
        private bool prop1Enabel = false;
        /// <summary>
        /// UpdatePropsStatus recomputes these flags from scratch. Start does not call it, so
        /// IsPropEnabled returns false for every prop until the first redraw.
        /// </summary>
        private bool prop2Enabel = false;
        private bool prop3Enabel = false;
        private bool prop4Enabel = false;
        private bool prop5Enabel = false;
        
        //count how many props player has
        private int prop1Count;
        /// <summary>
        /// ReadRecords loads these counts. Every change is written straight back to PlayerPrefs
        /// under the matching key.
        /// </summary>
        private int prop2Count;
        private int prop3Count;
        private int prop4Count;
        private int prop5Count;
        
        //Track of if prop 1,3 and 5 have been pressed
        private bool prop1Pressed = false;
        /// <summary>
        /// At most one of these three flags is true after a click, because NotifyPropsButtonClicked
        /// clears the other two whenever it sets one.
        /// </summary>
        private bool prop3Pressed = false;
        private bool prop5Pressed = false;
        
        //Store how many props player have
        private const string PROP1_COUNT_RECORD = "Prop1CountRecordName";
        /// <summary>
        /// These are the PlayerPrefs keys for the saved counts. A different key string would not
        /// find the counts already saved under these names.
        /// </summary>
        private const string PROP2_COUNT_RECORD = "Prop2CountRecordName";
        private const string PROP3_COUNT_RECORD = "Prop3CountRecordName";
        private const string PROP4_COUNT_RECORD = "Prop4CountRecordName";
        private const string PROP5_COUNT_RECORD = "Prop5CountRecordName";

        //Props panel can be collapsed. When the panel is collapsed, 
        //this button can pull it and open it again
        public GameObject collapseButton;

        // Check if a prop is enabled according to the stage the player has passed
        public bool IsPropEnabled(int propType)
        {
            // Returns the flag from the last UpdatePropsStatus call. Any type outside 1 to 5
            // returns false.
            switch(propType)
            {
            case 1:
                    return prop1Enabel;
            case 2:
                    return prop2Enabel;
            case 3:
                    return prop3Enabel;
            case 4:
                    return prop4Enabel;
            case 5:
                    return prop5Enabel;
            default:
                    return false;
            }
        }

		/// <summary>
		/// Starts true to match Start, which places the panel at HIDE_POS_Y. It records the
		/// direction of the last slide and flips as soon as a tween starts, not when the tween
		/// ends.
		/// </summary>
		private bool _collapsed = true;
        /// <summary>
        /// These setters do not redraw, so a change made through them shows up in the background
        /// tint only at the next UpdatePropsStatus call.
        /// </summary>
        public bool Prop1Pressed
        {
                get {return prop1Pressed;}
                set {prop1Pressed = value;}
        }
        public bool Prop3Pressed
        {
                get {return prop3Pressed;}
                set {prop3Pressed = value;}
        }
        public bool Prop5Pressed
        {
                get {return prop5Pressed;}
                set {prop5Pressed = value;}
        }
        
        //The duration of the animation that the panel slides out or in
        private const float tweenTime = 1.5f;
        
		public bool Collapsed
		{
			get{return _collapsed;}
		}
		
        // Use this for initialization
        void Start ()
        {
                // The singleton is assigned in Start, so GetInstance returns null until this
                // panel's Start has run. A second panel would overwrite the first.
                _intance = this;
                // Snaps to the hidden position without a tween, which keeps it consistent with
                // _collapsed starting as true.
                transform.localPosition = new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z);

                // Counts are loaded but the widgets are not redrawn here. Labels and locks refresh
                // on the first Show, click, UseProp, AddProp or ResetPropsButton.
                ReadRecords();
                
        }
        
        //Read how many props player have
        private void ReadRecords()
        {
            // When a key has never been saved, the count defaults to 3, so on a first run every
            // prop shows 3.
            prop1Count = PlayerPrefs.GetInt(PROP1_COUNT_RECORD, 3);
            prop2Count = PlayerPrefs.GetInt(PROP2_COUNT_RECORD, 3);
            prop3Count = PlayerPrefs.GetInt(PROP3_COUNT_RECORD, 3);
            prop4Count = PlayerPrefs.GetInt(PROP4_COUNT_RECORD, 3);
            prop5Count = PlayerPrefs.GetInt(PROP5_COUNT_RECORD, 3);
        }

        //Press a prop button
        public void UseProp(int propType)
        {
            // Spends one of the given prop only when its count is above zero; at zero nothing
            // changes or is saved. Pressed flags are not cleared here, and an unknown type still
            // triggers a redraw.
            switch(propType)
            {

            case 1:
                if(prop1Count>0)
                {
                    //If the player have more than 0 of this prop, this prop will be deducted by 1
                    --prop1Count;

                    // Save writes the preferences out at once, so the new count is kept even if
                    // the game quits before any other save.
                    PlayerPrefs.SetInt(PROP1_COUNT_RECORD, prop1Count);
                    PlayerPrefs.Save();
                }
                break;

            case 2:
                if(prop2Count>0)
                {
                    --prop2Count;

                    PlayerPrefs.SetInt(PROP2_COUNT_RECORD, prop2Count);
                    PlayerPrefs.Save();
                }
                break;
            case 3:
                if(prop3Count>0)
                {
                    --prop3Count;

                    PlayerPrefs.SetInt(PROP3_COUNT_RECORD, prop3Count);
                    PlayerPrefs.Save();
                }
                break;
            case 4:
                if(prop4Count>0)
                {
                    --prop4Count;

                    PlayerPrefs.SetInt(PROP4_COUNT_RECORD, prop4Count);
                    PlayerPrefs.Save();
                }
                break;

            case 5:
                if(prop5Count>0)
                {
                    --prop5Count;

                    PlayerPrefs.SetInt(PROP5_COUNT_RECORD, prop5Count);
                    PlayerPrefs.Save();
                }
                break;

            }

           // The redraw runs whether or not a count changed.
           UpdatePropsStatus();
        }

        /// <summary>
        /// Adds amt to the count as given, with no range check. For example, a count of 0 with amt
        /// 5 becomes 5, and a negative amt lowers the count and can take it below zero. An unknown
        /// type saves nothing but still redraws.
        /// </summary>
        public void AddProp(int propType, int amt)
        {
        switch(propType)
        {
            
        case 1:
            prop1Count += amt;
            
            PlayerPrefs.SetInt(PROP1_COUNT_RECORD, prop1Count);
            PlayerPrefs.Save();
            break;
                
            case 2:
                prop2Count += amt;
            
            PlayerPrefs.SetInt(PROP2_COUNT_RECORD, prop2Count);
            PlayerPrefs.Save();
                break;
            case 3:

                    prop3Count += amt;
            
            PlayerPrefs.SetInt(PROP3_COUNT_RECORD, prop3Count);
            PlayerPrefs.Save();
                break;
            case 4:

                prop4Count += amt;
            
            PlayerPrefs.SetInt(PROP4_COUNT_RECORD, prop4Count);
            PlayerPrefs.Save();
                break;
                
            case 5:

                prop5Count += amt;
            
            PlayerPrefs.SetInt(PROP5_COUNT_RECORD, prop5Count);
            PlayerPrefs.Save();
                break;
                
        }

        UpdatePropsStatus();
        }

        /// <summary>
        /// Clears all three toggle states, so the redraw turns every background white. Props5Script
        /// calls this after the egg animation finishes.
        /// </summary>
        public void ResetPropsButton()
        {
                prop1Pressed = false;
                prop3Pressed = false;
                prop5Pressed = false;
                
                UpdatePropsStatus();
        }

        //Reset the position of prop button
        //In the early version of the game, there were 5 props so when the props disappear, the remaining props should be moved forward
        public void ResetPropsButtonPos()
        {
                // Places the first three buttons 120 units apart on the row at y = -24. The
                // buttons for props 4 and 5 are not moved.
                prop1Button.transform.localPosition = new Vector3(-120, -24, 0);
                prop2Button.transform.localPosition = new Vector3(0, -24, 0);
                prop3Button.transform.localPosition = new Vector3(120, -24, 0);
        }
        
        /// <summary>
        /// Returns null before Start has run on the panel.
        /// </summary>
        public static GamePropsPanel GetInstance()
        {
                return _intance;
        }
        
        // Update is called once per frame
        void Update ()
        {
        }
        
        //Update the status of props. to check if the props are all availabel and how many they have
        public void UpdatePropsStatus()
        {
                //Enable stages of lock
                prop1Enabel = false;
                // Every flag is cleared first so that a lower stage locks the props again.
                prop2Enabel = false;
                prop3Enabel = false;
                prop4Enabel = false;
                prop5Enabel = false;

            //According to the progress of the player, unlock the props
            if(UserManager.GetInstance().Stage>=PROP1_ENALBE_STAGE)
            {
                prop1Enabel = true;
            }
            if(UserManager.GetInstance().Stage>=PROP2_ENALBE_STAGE)
            {
                prop2Enabel = true;
            }
            if(UserManager.GetInstance().Stage>=PROP3_ENALBE_STAGE)
            {
                prop3Enabel = true;
            }
            if(UserManager.GetInstance().Stage>=PROP4_ENALBE_STAGE)
            {
                prop4Enabel = true;
            }
            if(UserManager.GetInstance().Stage>=PROP5_ENALBE_STAGE)
            {
                prop5Enabel = true;
            }
            
            // The price text is refreshed on every redraw, even though the labels end up
            // transparent.
            prop1PriceLabel.text = PROP1_CONST.ToString();
            prop2PriceLabel.text = PROP2_CONST.ToString();
            prop3PriceLabel.text = PROP3_CONST.ToString();
            prop4PriceLabel.text = PROP4_CONST.ToString();
            prop5PriceLabel.text = PROP5_CONST.ToString();

            //show pressed state of props
            //pressed buttons are green
            if(prop1Pressed)
            {
                prop1Bg.color = new Color(0,1,0,1);
            }
            else
            {
                prop1Bg.color = new Color(1,1,1,1);
            }
            if(prop3Pressed)
            {
                prop3Bg.color = new Color(0,1,0,1);
            }
            else
            {
                prop3Bg.color = new Color(1,1,1,1);
            }
            if(prop5Pressed)
            {
                prop5Bg.color = new Color(0,1,0,1);
            }
            else
            {
                prop5Bg.color = new Color(1,1,1,1);
            }

                // An unlocked prop shows its inner object and count badge. A locked one hides them
                // and shows the lock sprite at full alpha.
                if(prop1Enabel)
                {
                        prop1InnerObj.SetActive(true);
                prop1Coins.alpha = 1.0f;
                prop1PriceLabel.alpha = 1.0f;
                prop1NumBg.alpha = 1.0f;
                prop1NumLabel.alpha = 1.0f;
                prop1LockSprite.alpha = 0.0f;
            }
                else
                {
                         prop1InnerObj.SetActive(false);
                prop1Coins.alpha = 0.0f;
                prop1PriceLabel.alpha = 0.0f;
                prop1NumBg.alpha = 0.0f;
                prop1NumLabel.alpha = 0.0f;
                prop1LockSprite.alpha = 1.0f;
                }

                if(prop2Enabel)
                {
                        prop2InnerObj.SetActive(true);
                prop2Coins.alpha = 1.0f;
                prop2PriceLabel.alpha = 1.0f;
                prop2NumBg.alpha = 1.0f;
                prop2NumLabel.alpha = 1.0f;
                prop2LockSprite.alpha = 0.0f;
                }
                else
                {
                        prop2InnerObj.SetActive(false);
                prop2Coins.alpha = 0.0f;
                prop2PriceLabel.alpha = 0.0f;
                prop2NumBg.alpha = 0.0f;
                prop2NumLabel.alpha = 0.0f;
                prop2LockSprite.alpha = 1.0f;
                }

                if(prop3Enabel)
                {
                        prop3InnerObj.SetActive(true);
                prop3Coins.alpha = 1.0f;
                prop3PriceLabel.alpha = 1.0f;
                prop3NumBg.alpha = 1.0f;
                prop3NumLabel.alpha = 1.0f;
                prop3LockSprite.alpha = 0.0f;
                }
                else
                {
                         prop3InnerObj.SetActive(false);
                prop3Coins.alpha = 0.0f;
                prop3PriceLabel.alpha = 0.0f;
                prop3NumBg.alpha = 0.0f;
                prop3NumLabel.alpha = 0.0f;
                prop3LockSprite.alpha = 1.0f;
                }

                if(prop4Enabel)
                {
                        prop4InnerObj.SetActive(true);
                prop4Coins.alpha = 1.0f;
                prop4PriceLabel.alpha = 1.0f;
                prop4NumBg.alpha = 1.0f;
                prop4NumLabel.alpha = 1.0f;
                prop4LockSprite.alpha = 0.0f;
                }
                else
                {
                         prop4InnerObj.SetActive(false);
                prop4Coins.alpha = 0.0f;
                prop4PriceLabel.alpha = 0.0f;
                prop4NumBg.alpha = 0.0f;
                prop4NumLabel.alpha = 0.0f;
                prop4LockSprite.alpha = 1.0f;
                }

                if(prop5Enabel)
                {
                         prop5InnerObj.SetActive(true);
                prop5Coins.alpha = 1.0f;
                prop5PriceLabel.alpha = 1.0f;
                prop5NumBg.alpha = 1.0f;
                prop5NumLabel.alpha = 1.0f;
                prop5LockSprite.alpha = 0.0f;
                }
                else
                {
                         prop5InnerObj.SetActive(false);
                prop5Coins.alpha = 0.0f;
                prop5PriceLabel.alpha = 0.0f;
                prop5NumBg.alpha = 0.0f;
                prop5NumLabel.alpha = 0.0f;
                prop5LockSprite.alpha = 1.0f;
                }
                
                //Update the number of props player has
                prop1NumLabel.text = prop1Count.ToString();
                prop2NumLabel.text = prop2Count.ToString();
                prop3NumLabel.text = prop3Count.ToString();
                prop4NumLabel.text = prop4Count.ToString();
                prop5NumLabel.text = prop5Count.ToString();

                //Price of the props will not be shown
                prop1Coins.alpha = 0.0f;
        prop1PriceLabel.alpha = 0.0f;

        prop2Coins.alpha = 0.0f;
        prop2PriceLabel.alpha = 0.0f;

        prop3Coins.alpha = 0.0f;
        prop3PriceLabel.alpha = 0.0f;

                prop4Coins.alpha = 0.0f;
        prop4PriceLabel.alpha = 0.0f;

                prop5Coins.alpha = 0.0f;
        prop5PriceLabel.alpha = 0.0f;
        }

        //Show the prop panel
        public void Show()
        {
                // Opens the panel only if it is collapsed, then redraws. On a panel that is
                // already open, this only redraws.
                if(Collapsed)
                {
                        NotifyPropsPanelCollapseButtonClicked();
                }
                UpdatePropsStatus();
        }

      /// <summary>
      /// HideIm and ShowIM switch the whole GameObject on or off instantly. They play no tween and
      /// leave _collapsed and the position unchanged.
      /// </summary>
      public void HideIm()
      {
          gameObject.SetActive(false);
      }

      public void ShowIM()
      {
          gameObject.SetActive(true);
      }

        //Hide the prop panel
        public void Hide()
        {
                // Slides the panel away only if it is open. Unlike Show, it does not redraw.
                if(!Collapsed)
                {
                        NotifyPropsPanelCollapseButtonClicked();
                }
        }

        /// <summary>
        /// A click on a locked prop is ignored. At zero count it opens the purchase window for that
        /// prop index. Otherwise props 1, 3 and 5 toggle, and props 2 and 4 are spent immediately.
        /// Toggling does not lower a count; within this class only UseProp does.
        /// </summary>
        public void NotifyPropsButtonClicked(int pressIndex)
        {
            switch(pressIndex)
            {
            //prop1
            case 1:
                if(prop1Enabel)
                {
                        //If this prop is enabled, when the prop is pressed, it will be able to use the prop
                        //If this prop is not enabled, it will not respond
                        if(prop1Count<=0)
                        {
                            MessageWindow.GetInstance().ShowPurchaseBooster(1);
                        }
                        else
                        {
                            // Example: with prop 3 pressed, clicking prop 1 sets prop 1 and clears
                            // prop 3. Clicking prop 1 again leaves all three cleared.
                            prop1Pressed = !prop1Pressed;
                            if(prop1Pressed)
                            {
                                prop3Pressed = false;
                                prop5Pressed = false;
                            }
                        }

                }
                break;
            //prop2
            case 2:
                if(prop2Enabel)
                {
                    if(prop2Count<=0)
                    {
                        MessageWindow.GetInstance().ShowPurchaseBooster(2);
                    }
                    else
                    {
                        //prop2 is fired directly
                        UseProp(2);
                    }
                }
                break;

            //prop3
            case 3:
                if(prop3Enabel)
                {
                    if(prop3Count<=0)
                    {
                        MessageWindow.GetInstance().ShowPurchaseBooster(3);
                    }
                    else
                    {
                        prop3Pressed = !prop3Pressed;
                        if(prop3Pressed)
                        {
                            prop1Pressed = false;
                            prop5Pressed = false;
                        }
                    }

                }
                break;
            case 4:
                if(prop4Enabel)
                {
                    if(prop4Count<=0)
                    {
                        MessageWindow.GetInstance().ShowPurchaseBooster(4);
                    }
                    else
                    {
                        // Logs to the Unity console before spending the prop.
                        Debug.Log ("Booster 4 Invoked");
                        UseProp(4);
                        
                    }
                }
                break;

            //prop5
            case 5:
                if(prop5Enabel)
                {
                    if(prop5Count<=0)
                    {
                        MessageWindow.GetInstance().ShowPurchaseBooster(5);
                    }
                    else
                    {
                        prop5Pressed = !prop5Pressed;
                        if(prop5Pressed)
                        {
    						prop3Pressed = false;
                            prop1Pressed = false;
                        }
                    }

                }
                break;
            }
            // Redraws once per click, even when the click was ignored because the prop is locked.
            UpdatePropsStatus();
        }

        //The animation for the props panel to slide out or in
        public void NotifyPropsPanelCollapseButtonClicked()
        {
                // The direction comes from _collapsed. The tween starts from the current position,
                // so a click during a slide reverses it from wherever the panel is.
                if(Collapsed)
                {
					// islocal makes the target a local position in the parent's space, and only y
					// changes.
					iTween.MoveTo(gameObject, iTween.Hash("position",
					              new Vector3(transform.localPosition.x, SHOW_POS_Y, transform.localPosition.z),
                         "time", tweenTime, "islocal", true));

                        // The flag flips when the tween starts, so Show and Hide called during a
                        // slide act on the new state.
                        _collapsed = false;
                }
                else
                {
					iTween.MoveTo(gameObject, iTween.Hash("position",
					              new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z),
                         "time", tweenTime, "islocal", true));

                        _collapsed = true;
                        
                }
        }
}
