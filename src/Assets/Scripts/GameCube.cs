/*
 * Classifies a cube by comparing its numeric _type against fixed codes and reports which
 * destroy-power flags it carries. It also runs the trapped overlay, a filled sprite plus a
 * countdown label that are created as named children when needed and found again by name later.
 * Two paths advance a trap: the TrappedCredit setter compares accumulated credit with the target
 * and, once it is reached, clears the trap, destroys the cube, counts a rescue and checks victory.
 * UpdateTrappedCredit instead subtracts credit from the target and clears the trap at zero. Both
 * the Trapped and TrappedCredit setters read _trappedType to choose a sprite, so TrappedType
 * should be set before either.
 */
using UnityEngine;

public partial class GameCube:MonoBehaviour
{
    public bool IsBallCube()
    {
        if (_type == 745)
            return true;

        return false;
    }
    public bool IsBallSpotCube()
    {
        if (_type == 746)
            return true;

        return false;
    }
    public bool IsWindmillCube()
    {
        if (_type == 759 || _type == 790)
            return true;

        return false;
    }

    public bool IsEnemyCube()
    {
        if (_type == 24 || _type == 25 || _type == 26)
            return true;

        return false;
    }

    public bool IsPiggyCube()
    {
        if (_type == 747 || _type == 748 || _type == 749)
            return true;

        return false;
    }

    /// <summary>
    /// Accepts either of the two codes that IsUFOCube1 and IsUFOCube2 test one at a time; the Eggy
    /// and Piggy checks follow the same group-and-single pattern.
    /// </summary>
    public bool IsUFOCube()
    {
        if (_type == 750 || _type == 751)
            return true;

        return false;
    }

    public bool IsUFOCube1()
    {
        if (_type == 750)
            return true;

        return false;
    }

    public bool IsUFOCube2()
    {
        if (_type == 751)
            return true;

        return false;
    }

    public bool IsEggyPotCube()
    {
        if (_type == 764)
            return true;

        return false;
    }

    /// <summary>
    /// Each of these three codes also has its own single-code check in IsEggyCube1 to IsEggyCube3.
    /// </summary>
    public bool IsEggyCube()
    {
        if (_type == 760 || _type == 761 || _type == 762)
            return true;

        return false;
    }

    public bool IsEggyCube1()
    {
        if (_type == 760)
            return true;

        return false;
    }
    public bool IsEggyCube2()
    {
        if (_type == 761)
            return true;

        return false;
    }
    public bool IsEggyCube3()
    {
        if (_type == 762)
            return true;

        return false;
    }

    public bool IsPiggyCube1()
    {
        if (_type == 747)
            return true;

        return false;
    }

    public bool IsPiggyCube2()
    {
        if (_type == 748)
            return true;

        return false;
    }

    public bool IsPiggyCube3()
    {
        if (_type == 749)
            return true;

        return false;
    }

    public string GetPowerDebugMessage()
    {
        // Only four flags appear in this text; the cross and 5x5 flags are not printed.
        return "ColumPower:" + _powerDestroyColum.ToString() + ",RowPower:" + _powerDestroyRow.ToString() + ",BombPower:" + _powerBomb.ToString() + ",TypePower:"
            + _powerDestroyThisType.ToString();
    }

    public bool IsPowerCube()
    {
        // Any one of the six flags makes this true, including _powerDestroyCross, which
        // GetPowerType has no code for.
        bool isPower = _powerDestroyColum || _powerDestroyCross || _powerDestroyRow || this._powerBomb || _powerBomb5 || _powerDestroyThisType;        
        return isPower;
    }

    //5:Type Bomb(type cube)
    //3:Colum destroy
    //2.Rown destroy
    //1:3X3 bomb
    //6:5X5 bomb
    public int GetPowerType()
    {
        // The checks run in priority order, so a cube with both _powerBomb5 and _powerBomb reports
        // 6. A cube whose only flag is _powerDestroyCross falls through to -1 even though
        // IsPowerCube returns true for it.
        if (_powerBomb5)
            return 6;

        if (_powerBomb)
            return 1;

        if (_powerDestroyColum)
            return 3;

        if (_powerDestroyRow)
            return 2;

        if (_powerDestroyThisType)
            return 5;

        return -1;
    }

    public int GetPowerDirect()
    {
        return _cubePowerDirection;
    }

    public int TargetTrappedCredit
    {
        get
        {
            return _targetTrappedCredit;
        }
        set
        {
            _targetTrappedCredit = value;
        }
    }
	
	public int TrappedType
    {
        get
        {
            return _trappedType;
        }
        set
        {
            _trappedType = value;
        }
    }

    public void InitTestLabel()
    {
	    // The early return means repeated calls create only one TestLabel child.
	    if (testLabel != null)
		    return;

	    GameObject obj=Instantiate(TrappedLabelPrefab) as GameObject;
	    obj.transform.parent=this.transform;
	    // Places the label below the centre and nearer the camera on z, then scales it up sixfold.
	    obj.transform.localPosition=new Vector3(0,-30,-10);
	    obj.name="TestLabel";
	    testLabel=obj.GetComponent(typeof(UILabel)) as UILabel;
	    testLabel.alpha=1;
	    testLabel.depth=300;

	    testLabel.transform.localScale=new Vector3(6,6,1);
    }
	
	public bool Trapped
    {
        get
        {
            return _trapped;
        }
        set
        {
            _trapped=value;
			
			if (_trapped)
            {
				GameObject g=null;
				// Reuses an existing CubeTrappedBg child, so setting Trapped to true more than
				// once does not stack overlays.
				if (transform.Find("CubeTrappedBg")!=null)
				{
					g=transform.Find("CubeTrappedBg").gameObject;
				}
				else
				{
					
					g=Instantiate(TrappedPrefab) as GameObject;
					g.transform.parent=this.transform;
					g.transform.localPosition=new Vector3(0,0,0);
					g.transform.localScale=new Vector3(80,80,1);
					g.name="CubeTrappedBg";
				}
				_trappedFillSprite=g.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
				
            // A _trappedType of 1 selects the snow sprite; every other value gets mud.
            if (_trappedType == 1) //Snow
            {
	            _trappedFillSprite.spriteName = "CubeTrappedFg";
            }
            else //Mud
            {
	            _trappedFillSprite.spriteName = "trappedMud";
            }
            _trappedFillSprite.fillAmount = 1;
            _trappedFillSprite.color = new Color(0.8f,0.8f,0.8f, 0.88f);
            _trappedFillSprite.alpha=0.88f;
            _trappedFillSprite.depth = 19;

				if (transform.Find("CubeTrappedFg")!=null)
				{
					g=transform.Find("CubeTrappedFg").gameObject;
				}
				else
				{
					
					g=Instantiate(TrappedLabelPrefab) as GameObject;
					g.transform.parent=this.transform;
					g.transform.localPosition=new Vector3(22,-30,-1);
					g.transform.localScale=new Vector3(35,35,1);
					g.name="CubeTrappedFg";
				}
				
				_trappedLabel=g.GetComponent(typeof(UILabel)) as UILabel;
				// Shows the remaining credit, for example a target of 5 and a credit of 2 shows
				// "3". The value is not clamped, so a credit above the target would display a
				// negative number.
				_trappedLabel.text=(_targetTrappedCredit-_trappedCredit).ToString();
				
				_trappedLabel.alpha=1;
				
				_trappedLabel.depth=300;
				_trappedLabel.transform.localScale=new Vector3(14,14,1);
				
            }
            else
            {
                // Turning the trap off only hides existing children by setting their alpha to 0.
                // They are kept, and a later Trapped = true finds and reuses them.
                if (transform.Find("CubeTrappedBg") != null)
                {
                    GameObject g = transform.Find("CubeTrappedBg").gameObject;

                    _trappedFillSprite = g.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
                    _trappedFillSprite.fillAmount = 1;
                    _trappedFillSprite.alpha = 0;
                }

                if (transform.Find("CubeTrappedFg") != null)
                {
                    GameObject g = transform.Find("CubeTrappedFg").gameObject;

                    _trappedLabel = g.GetComponent(typeof(UILabel)) as UILabel;
                    _trappedLabel.alpha = 0;
                }
            }
        }
    }
	
	public void UpdateTrappedCredit()
	{
		// Each call lowers the target by the current credit. With a target of 5 and a credit of 2,
		// the target goes to 3, then 1, then -1, which is clamped to 0 on the third call.
		_targetTrappedCredit-=_trappedCredit;

        if (_targetTrappedCredit < 0)
        {
            _targetTrappedCredit = 0;
        }

        if (TargetTrappedCredit <= 0)
        {
            // At zero this plays the gather effect for the trap type, hides the overlay through
            // the Trapped setter and adds a rescue. Unlike the TrappedCredit setter, it does not
            // destroy the cube or check victory.
            if (_trappedType == 1) //Snow
            {
                GameEngine.GetInstance().GatherWithType(this.transform.position, 22);
            }
            else
            {
                GameEngine.GetInstance().GatherWithType(this.transform.position, 23);
            }

            Trapped = false;
            StageManager.GetInstance().RescueNum++;
		}
	}

    public int TrappedCredit
    {
        get
        {
            return _trappedCredit;
        }
        set
        {
            // Stores the value first, then rebuilds the overlay the same way Trapped's setter
            // does. A newly created label is placed at (25,-25) here, while Trapped uses (22,-30).
            _trappedCredit = value;

            GameObject g = null;
            if (transform.Find("CubeTrappedBg") != null)
            {
                g = transform.Find("CubeTrappedBg").gameObject;
            }
            else
            {

                g = Instantiate(TrappedPrefab) as GameObject;
                g.transform.parent = this.transform;
                g.transform.localPosition = new Vector3(0, 0, 0);
                g.transform.localScale = new Vector3(80, 80, 1);
                g.name = "CubeTrappedBg";
            }
            _trappedFillSprite = g.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
            if (_trappedType == 1) //Snow
            {
                _trappedFillSprite.spriteName = "CubeTrappedFg";
            }
            else //Mud
            {
                _trappedFillSprite.spriteName = "trappedMud";
            }
            _trappedFillSprite.fillAmount = 1;
            _trappedFillSprite.color = new Color(0.8f, 0.8f, 0.8f, 0.88f);
            _trappedFillSprite.alpha = 0.88f;
            _trappedFillSprite.depth = 19;

            if (transform.Find("CubeTrappedFg") != null)
            {
                g = transform.Find("CubeTrappedFg").gameObject;
            }
            else
            {

                g = Instantiate(TrappedLabelPrefab) as GameObject;
                g.transform.parent = this.transform;
                g.transform.localPosition = new Vector3(25, -25, -1);
                g.transform.localScale = new Vector3(35, 35, 1);
                g.name = "CubeTrappedFg";
            }

            _trappedLabel = g.GetComponent(typeof(UILabel)) as UILabel;
            _trappedLabel.alpha = 1;

            _trappedLabel.depth = 300;


            // While credit is below the target, the label shows the difference; for example, a
            // target of 4 and a credit of 3 shows "1". A credit equal to or above the target takes
            // the else branch.
            if (_targetTrappedCredit > _trappedCredit)
            {

                _trappedLabel.text = (_targetTrappedCredit - _trappedCredit).ToString();

            }
            else
            {
                _trappedLabel.text = "";
                // Hides the overlay before DestroyMe runs. RescueNum is incremented before
                // CheckVictory, so the victory check sees the updated count.
                Trapped = false;

                this.DestroyMe(0, true);

                StageManager.GetInstance().RescueNum++;

                if (_trappedType == 1) //Snow
                {
                    // The gather effect reads transform.position after DestroyMe has been called
                    // on this cube.
                    GameEngine.GetInstance().GatherWithType(this.transform.position, 22);
                }
                else
                {
                    GameEngine.GetInstance().GatherWithType(this.transform.position, 23);
                }

                if (StageManager.GetInstance().CheckVictory())
                {
                    GameEngine.GetInstance().GameVictoryPending();
                }
            }
        }
    }

    public int FruitScore
    {
        get
        {
            return _fruitScore;
        }
        set
        {
            _fruitScore = value;
        }
    }

    public int WindmillSecNum
    {
        get
        {
            return _windmillSecNum;
        }
        set
        {
            _windmillSecNum = value;
        }
    }

    public GameCube PanBaseCube
    {
        get
        {
            return _panBaseCube;
        }
        set
        {
            _panBaseCube = value;
        }
    }

    public GameCube BearBaseCube
    {
        get
        {
            return _bearBaseCube;
        }
        set
        {
            _bearBaseCube = value;
        }
    }
	
	public int BearMaxLevel
    {
        get
        {
            return _bearMaxLevel;
        }
        set
        {
            // Setting the maximum also resets the current _bearLevel to the same value, so both
            // start out equal.
            _bearMaxLevel=value;
			
            _bearLevel = value;
        }
    }
}
