using UnityEngine;

// The output number, the tutorial cover, the power orb landing and the press highlight of GameCube.
public partial class GameCube : MonoBehaviour
{
	// How many targets this cube counts for when it is gathered (raised by 4-matches, splash bullets and props).
	public int OutputNum
	{
		get
		{
			return _outputNum;
		}
		set
		{
			if (value > _outputNum)
			{
				SniffOutputIncrease();
			}
			_outputNum = value;
			OutputUpdate();
		}
	}

	public int PendingOutput
	{
		get
		{
			return _pendingOutput;
		}
		set
		{
			_pendingOutput = value;
		}
	}

	// Shows the output number on the numOutput child: "numOutput2", "numOutput3" ... above 1, nothing at 1.
	public void OutputUpdate()
	{
		if (_outputNumSprite == null)
		{
			return;
		}

		if (_outputNum > 1 && !IsPowerCube())
		{
			_outputNumSprite.spriteName = "numOutput" + _outputNum;
			_outputNumSprite.alpha = 1f;
		}
		else
		{
			_outputNumSprite.alpha = 0f;
		}
	}

	public void HideOutputNum()
	{
		if (_outputNumSprite != null)
		{
			_outputNumSprite.alpha = 0f;
		}
	}

	// The tutorial covers the cubes a training step does not use; a covered cube ignores the touch.
	public bool Covered
	{
		get
		{
			return _covered;
		}
		set
		{
			_covered = value;
		}
	}

	public bool CoveredEx
	{
		get
		{
			return _covered;
		}
		set
		{
			_covered = value;
		}
	}

	// The power orb (CubePowerScript) landed on this fruit: it becomes a power cube of the orb's type
	// (GetPowerType codes: 1 bomb 3x3, 2 row, 3 colum, 5 super, 6 bomb 5x5), as Props4PowerScript does it.
	public void NotifyCubePowerGenEx(int powerType)
	{
		DisplaySuperPowerLightAnim();
		ChangeToPowerCube(powerType);
	}

	// A cube of the hinted group jumps.
	public void ShowHint()
	{
		SniffSelectJump();
	}

	// The pressed cube grows a little until the finger lets go.
	void UpdateDragHighlightScale()
	{
		if (!_press)
		{
			if (transform.localScale.x == 1.1f)
			{
				transform.localScale = new Vector3(1f, 1f, 1f);
			}
			return;
		}

		if (_sniff > 0 || _moving || _pendingDestroy)
		{
			return;
		}

		transform.localScale = new Vector3(1.1f, 1.1f, 1f);
	}
}
