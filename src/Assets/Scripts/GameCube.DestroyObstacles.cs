/*
 * Handles what happens when a special obstacle cube is hit, with each DestroyMe method dealing
 * with one obstacle family. Multi-cell obstacles (bowling, pan, bear) occupy a 2x2 block: the base
 * cube at (x, y) holds the hit state, and its three companion cells route hits back to it. Most
 * other obstacles advance their cube type one step per hit and report each change through
 * NotifyCubeTypeChanged. At a final stage the obstacle spawns rewards or fires a gather bullet,
 * calls NotifyCubeDestroyed and then destroys its GameObject. Several stages run a coroutine,
 * started by name, that spaces spawns 0.1 s apart while GameEngine power is held for 0.3 s.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	/// <summary>
	/// normalMatchFlag chooses the route for a companion cell. A normal match asks GameEngine to
	/// grow the bowling obstacle toward the base cell. Any other hit calls the base cube directly
	/// through PanBaseCube.
	/// </summary>
	public void DestroyMeBowling(bool normalMatchFlag)
	{
		if (IsBowlingTopCube())
		{
			if (normalMatchFlag)
			{
				// Per the offsets here and in the teardown below, the top companion sits at x + 1
				// from the base, so the base is at x - 1.
				GameEngine.GetInstance().GrowBowlingWithTarget(this._xCo - 1, this._yCo);
			}
			else
			{
				this.PanBaseCube.DestroyMeBowling(normalMatchFlag);
			}
		}
		else if (IsBowlingRightCube())
		{
			if (normalMatchFlag)
			{
				GameEngine.GetInstance().GrowBowlingWithTarget(this._xCo, this._yCo - 1);
			}
			else
			{
				this.PanBaseCube.DestroyMeBowling(normalMatchFlag);
			}
		}
		else if (IsBowlingTopRightCube())
		{
			if (normalMatchFlag)
			{
				GameEngine.GetInstance().GrowBowlingWithTarget(this._xCo - 1, this._yCo - 1);
			}
			else
			{
				this.PanBaseCube.DestroyMeBowling(normalMatchFlag);
			}
		}
		else if (IsBowlingCube())
		{
			// Caps hits at three per round. A fourth hit in the same round changes nothing until
			// DestroyedTimesThisRound is reset elsewhere.
			if (this.DestroyedTimesThisRound >= 3)
			{
				return;
			}
			this.DestroyedTimesThisRound++;
			this._bowlingLevel++;
			// Levels 2 to 10 map onto ball sprites 0 to 8 through the index level - 2. For
			// example, level 2 uses sprite 0 and level 10 uses sprite 8. The breaking hit (level
			// 11) uses sprite 9 below.
			if (this._bowlingLevel <= 10)
			{
				GameEngine.GetInstance().PlayBowlingBallDropEffect(this._bowlingBallSprites[this._bowlingLevel - 2].transform.position);
			}
			// Restarts the shake animation state on every counted hit, including the hit that
			// breaks the obstacle.
			this._bowlingFrameIndex = 0;
			this._bowlingShakeFlag = true;
			this._bowlingShakeGap = 2f;
			// The block breaks on the hit that raises the level to 11. A fresh block (level 1
			// before its first hit) would need ten counted hits for that.
			if (this._bowlingLevel > 10)
			{
				GameEngine.GetInstance().PlayBowlingBreakEffect(this._bowlingBallSprites[9].transform.position);
				GameEngine.GetInstance().BirthABowlingRandom(this._xCo, this._yCo, transform.position);
				// Notification comes before Destroy. Unity defers Object.Destroy until the end of
				// the frame, so _xCo and _yCo are still readable for the three companion-cell
				// removals that follow.
				GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, gameObject, this._lastCOX, this._lastCOY, false);
				UnityEngine.Object.Destroy(gameObject);
				// Clears the other three cells of the 2x2 block: (x+1, y), (x, y+1) and (x+1,
				// y+1).
				GameEngine.GetInstance().DestroyCubeIm(this._xCo + 1, this._yCo);
				GameEngine.GetInstance().DestroyCubeIm(this._xCo, this._yCo + 1);
				GameEngine.GetInstance().DestroyCubeIm(this._xCo + 1, this._yCo + 1);
			}
		}
	}

	/// <summary>
	/// Unlike bowling and bear, companion cells here always go through GrowPanWithTarget, whatever
	/// normalMatchFlag is. The pan type is read from the base cube through PanBaseCube.
	/// </summary>
	public void DestroyMePan(bool normalMatchFlag)
	{
		if (IsPanTopCube())
		{
			GameEngine.GetInstance().GrowPanWithTarget(this._xCo - 1, this._yCo, this.PanBaseCube.GetPanOfCubeType());
		}
		else if (IsPanRightCube())
		{
			GameEngine.GetInstance().GrowPanWithTarget(this._xCo, this._yCo - 1, this.PanBaseCube.GetPanOfCubeType());
		}
		else if (IsPanTopRightCube())
		{
			GameEngine.GetInstance().GrowPanWithTarget(this._xCo - 1, this._yCo - 1, this.PanBaseCube.GetPanOfCubeType());
		}
		else if (IsPanCube())
		{
			this._panLevel++;
			// Sprites are used in reverse through 7 - level. Level 1 uses sprite 6 and level 6
			// uses sprite 1. The break at level 7 uses sprite 0, and level - 1 = 6 is passed on as
			// the drop-effect stage.
			if (this._panLevel <= 6)
			{
				GameEngine.GetInstance().PlayPanDropEffect(this._panSprites[7 - this._panLevel].transform.position, this._panLevel - 1);
			}
			this._panFrameIndex = 0;
			this._panShakeFlag = true;
			this._panShakeGap = 2f;
			// The seventh counted hit breaks the pan. Teardown then follows the same notify,
			// destroy and clear-the-block order as bowling.
			if (this._panLevel > 6)
			{
				GameEngine.GetInstance().PlayPanBreakEffect(this._panSprites[0].transform.position);
				GameEngine.GetInstance().PlayPanDropEffect(this._panSprites[0].transform.position, this._panLevel - 1);
				GameEngine.GetInstance().BirthAPanRandom(this._xCo, this._yCo, transform.position);
				GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, gameObject, this._lastCOX, this._lastCOY, false);
				UnityEngine.Object.Destroy(gameObject);
				GameEngine.GetInstance().DestroyCubeIm(this._xCo + 1, this._yCo);
				GameEngine.GetInstance().DestroyCubeIm(this._xCo, this._yCo + 1);
				GameEngine.GetInstance().DestroyCubeIm(this._xCo + 1, this._yCo + 1);
			}
		}
	}

	public void DestroyMeBear(bool normalMatchFlag)
	{
		if (IsBearTopCube())
		{
			if (normalMatchFlag)
			{
				GameEngine.GetInstance().GrowBearWithTarget(this._xCo - 1, this._yCo);
			}
			else
			{
				this.PanBaseCube.DestroyMeBear(normalMatchFlag);
			}
		}
		else if (IsBearRightCube())
		{
			if (normalMatchFlag)
			{
				GameEngine.GetInstance().GrowBearWithTarget(this._xCo, this._yCo - 1);
			}
			else
			{
				this.PanBaseCube.DestroyMeBear(normalMatchFlag);
			}
		}
		else if (IsBearTopRightCube())
		{
			if (normalMatchFlag)
			{
				GameEngine.GetInstance().GrowBearWithTarget(this._xCo - 1, this._yCo - 1);
			}
			else
			{
				this.PanBaseCube.DestroyMeBear(normalMatchFlag);
			}
		}
		else if (IsBearCube())
		{
			// Every hit on the bear base lowers both the level and the attack countdown by 1. Hits
			// other than a normal match lower both by 2.
			this._bearFrameIndex = 0;
			this._bearShakeFlag = true;
			this._bearShakeGap = 2f;
			GameEngine.GetInstance().PlayBearDropEffect(transform.position);
			this._bearAttackCounter--;
			this._bearLevel--;
			if (!normalMatchFlag)
			{
				this._bearLevel--;
				this._bearAttackCounter--;
			}
			// The countdown fires when it goes below zero and then resets to 3. For example, a
			// counter of 0 hit normally becomes -1, the bear attacks, and the counter resets to 3.
			// A counter of 1 also fires on a non-normal hit, since 1 - 2 = -1.
			if (this._bearAttackCounter < 0)
			{
				GameEngine.GetInstance().InvokeBearAttack(this._xCo, this._yCo);
				this._bearAttackCounter = 3;
			}
			// The bear dies once the level goes negative. A bear at level 0 therefore survives
			// until its next hit.
			if (this._bearLevel < 0)
			{
				GameEngine.GetInstance().BirthABearRandom(this._xCo, this._yCo, transform.position);
				GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, gameObject, this._lastCOX, this._lastCOY, false);
				UnityEngine.Object.Destroy(gameObject);
				GameEngine.GetInstance().DestroyCubeIm(this._xCo + 1, this._yCo);
				GameEngine.GetInstance().DestroyCubeIm(this._xCo, this._yCo + 1);
				GameEngine.GetInstance().DestroyCubeIm(this._xCo + 1, this._yCo + 1);
			}
		}
	}

	public void DestroyMeEggyPot()
	{
		if (!IsEggyPotCube())
		{
			return;
		}
		// The pot needs to reach level 5 to trigger. StartCoroutine takes the method name as a
		// string here, so renaming MakeEggyCo silently breaks this call.
		this._eggyPotLevel++;
		if (this._eggyPotLevel > 4)
		{
			// The level is not reset before the coroutine starts. Hits during the coroutine keep
			// incrementing it until the coroutine overwrites it.
			base.StartCoroutine("MakeEggyCo");
		}
	}

	private IEnumerator MakeEggyCo()
	{
		GameEngine.GetInstance().StartPowerLastForSeconds(0.3f);
		// Runs for i = 4, 3, 2, so three eggies spawn 0.1 s apart. This matches the 0.3 s power
		// window. The level drops to 3, 2 and finally 1.
		for (int i = 4; i > 1; i--)
		{
			yield return new WaitForSeconds(0.1f);
			this._eggyPotLevel = i - 1;
			GameEngine.GetInstance().GrowOneEggyRandom(this._xCo, this._yCo);
		}
	}

	public void DestroyMeBallSpot()
	{
		if (!IsBallSpotCube())
		{
			return;
		}
		this._ballSpotLevel++;
		// The trigger level here is 4 (greater than 3), one lower than the eggy pot's. The
		// coroutine is also started by its method name.
		if (this._ballSpotLevel > 3)
		{
			base.StartCoroutine("MakeBallCo");
		}
	}

	private IEnumerator MakeBallCo()
	{
		GameEngine.GetInstance().StartPowerLastForSeconds(0.3f);
		// Same schedule as MakeEggyCo: three spawns 0.1 s apart, leaving _ballSpotLevel at 1.
		for (int i = 4; i > 1; i--)
		{
			yield return new WaitForSeconds(0.1f);
			this._ballSpotLevel = i - 1;
			GameEngine.GetInstance().GrowOneBallRandom(this._xCo, this._yCo);
		}
	}

	public void DestroyMeSoap()
	{
		if (!IsSoapCube())
		{
			return;
		}
		// When CheckChainDestroy returns true, the soap does nothing more on this hit. The same
		// early exit guards every obstacle below that calls it.
		if (this.CheckChainDestroy())
		{
			return;
		}
		MusicManager.GetInstance().PlaySE(52, 100, 4);
		GameEngine.GetInstance().BirthPaoAround(this._xCo, this._yCo);
	}

	public void DestroyMeFlower()
	{
		if (!IsFlowerCube())
		{
			return;
		}
		if (this.CheckChainDestroy())
		{
			return;
		}
		// Flower stages go 36 to 37 to 38. Each of the first two hits moves one stage forward,
		// notifies the engine and replays the selection jump.
		if (this._type == 36)
		{
			StartFlowerRotate();
			ChangeCubeType(37);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
			GameEngine.GetInstance().PlayFlowerDowngradeEffect(transform.position);
		}
		else if (this._type == 37)
		{
			StartFlowerRotate();
			ChangeCubeType(38);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
			GameEngine.GetInstance().PlayFlowerDowngradeEffect(transform.position);
		}
		else if (this._type == 38)
		{
			// At the last stage the flower turns into a gather bullet instead of spawning
			// anything.
			GameObject bullet = UnityEngine.Object.Instantiate(this.GatherBulletPrefab);
			// The bullet is parented to the cube's grandparent transform, so destroying this cube
			// later does not remove it.
			bullet.transform.parent = transform.parent.parent;
			// Placed at the cube's position but shifted 0.01 toward negative z, so it is not at
			// the same depth as the cube.
			bullet.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.01f);
			bullet.transform.localScale = new Vector3(1f, 1f, 1f);
			// Counts this bullet in the engine's in-flight total.
			GameEngine.GetInstance().FlyingGatherBulletNum++;
			UISprite bulletSprite = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
			bulletSprite.spriteName = "cubeFlower3";
			bulletSprite.depth = 50;
			// Slots 1 to 4 are checked in order, and the first banner slot whose gather type is 38
			// becomes the bullet's target.
			if (38 == StageManager.GetInstance().GetGatherType(1))
			{
				GatherBullet bulletScript1 = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				bulletScript1.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
				bulletScript1.cubeType = this._type;
			}
			else if (38 == StageManager.GetInstance().GetGatherType(2))
			{
				GatherBullet bulletScript2 = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				bulletScript2.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
				bulletScript2.cubeType = this._type;
			}
			else if (38 == StageManager.GetInstance().GetGatherType(3))
			{
				GatherBullet bulletScript3 = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				bulletScript3.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
				bulletScript3.cubeType = this._type;
			}
			else if (38 == StageManager.GetInstance().GetGatherType(4))
			{
				GatherBullet bulletScript4 = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				bulletScript4.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
				bulletScript4.cubeType = this._type;
			}
			// The cube is reported destroyed and removed as soon as the bullet is launched. The
			// bullet carries on without it.
			GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, gameObject, this._lastCOX, this._lastCOY, false);
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	public void DestroyMeHoneyPot()
	{
		if (!IsHoneyPotCube())
		{
			return;
		}
		if (this.CheckChainDestroy())
		{
			return;
		}
		// Honey pot cycles 87 to 88 to 89 and back to 87. Honey grows only on the hit that wraps
		// from 89 to 87, so once every three hits.
		if (this._type == 87)
		{
			ChangeCubeType(88);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
		}
		else if (this._type == 88)
		{
			ChangeCubeType(89);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
		}
		else if (this._type == 89)
		{
			ChangeCubeType(87);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
			GameEngine.GetInstance().GrowHoneyRandom(this._xCo, this._yCo);
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	public void DestroyMeCandyBox()
	{
		if (!IsCandyBoxCube())
		{
			return;
		}
		if (this.CheckChainDestroy())
		{
			return;
		}
		// Candy box cycles through four types, 717 to 720. The wrap from 720 back to 717 spawns
		// candy.
		if (this._type == 717)
		{
			ChangeCubeType(718);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
		}
		else if (this._type == 718)
		{
			ChangeCubeType(719);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
		}
		else if (this._type == 719)
		{
			ChangeCubeType(720);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
		}
		else if (this._type == 720)
		{
			ChangeCubeType(717);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
			// UnityEngine.Random.Range with int arguments excludes the upper bound, so the last
			// argument is a value from 1 to 6.
			GameEngine.GetInstance().BirthCandyRandom(this._xCo, this._yCo, transform.position, 3, UnityEngine.Random.Range(1, 7));
		}
	}

	public void DestroyMeCandyPot()
	{
		if (!IsCandyPotCube())
		{
			return;
		}
		if (this.CheckChainDestroy())
		{
			return;
		}
		// Levels 1 to 3 advance by adding 1 to the type, which assumes each pot's level types are
		// numbered one after another.
		if (IsCandyPotCubeLevel1() || IsCandyPotCubeLevel2() || IsCandyPotCubeLevel3())
		{
			ChangeCubeType(this._type + 1);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
		}
		else if (IsCandyPotCubeLevel4())
		{
			// At level 4 the destruction is reported first. Then each pot variant that matches
			// spawns candy and plays a break effect numbered after it, and only then is the
			// GameObject destroyed.
			GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, gameObject, this._lastCOX, this._lastCOY, false);
			if (IsCandyPotCube1())
			{
				GameEngine.GetInstance().BirthCandyRandom(this._xCo, this._yCo, transform.position, 3, 1);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 1);
			}
			if (IsCandyPotCube2())
			{
				GameEngine.GetInstance().BirthCandyRandom(this._xCo, this._yCo, transform.position, 3, 2);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 2);
			}
			if (IsCandyPotCube3())
			{
				GameEngine.GetInstance().BirthCandyRandom(this._xCo, this._yCo, transform.position, 3, 3);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 3);
			}
			if (IsCandyPotCube4())
			{
				GameEngine.GetInstance().BirthCandyRandom(this._xCo, this._yCo, transform.position, 3, 4);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 4);
			}
			if (IsCandyPotCube5())
			{
				GameEngine.GetInstance().BirthCandyRandom(this._xCo, this._yCo, transform.position, 3, 5);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 5);
			}
			if (IsCandyPotCube6())
			{
				GameEngine.GetInstance().BirthCandyRandom(this._xCo, this._yCo, transform.position, 3, 6);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 6);
			}
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	public void DestroyMeWindmill(int cType)
	{
		if (!IsWindmillCube())
		{
			return;
		}
		if (this.CheckChainDestroy())
		{
			return;
		}
		// cType picks which of the six sections this hit lights. A section lights only once, and
		// any hit that lights one sets the rotation speed to 500.
		if (cType == 1 && !this._windmillSec1Flag)
		{
			this._windmillSec1Flag = true;
			this._windmillSec1.alpha = 1f;
			this._windmillRotateSpeed = 500f;
		}
		if (cType == 2 && !this._windmillSec2Flag)
		{
			this._windmillSec2Flag = true;
			this._windmillSec2.alpha = 1f;
			this._windmillRotateSpeed = 500f;
		}
		if (cType == 3 && !this._windmillSec3Flag)
		{
			this._windmillSec3Flag = true;
			this._windmillSec3.alpha = 3f;
			this._windmillRotateSpeed = 500f;
		}
		if (cType == 4 && !this._windmillSec4Flag)
		{
			this._windmillSec4Flag = true;
			this._windmillSec4.alpha = 4f;
			this._windmillRotateSpeed = 500f;
		}
		if (cType == 5 && !this._windmillSec5Flag)
		{
			this._windmillSec5Flag = true;
			this._windmillSec5_1.alpha = 1f;
			this._windmillSec5_2.alpha = 1f;
			this._windmillRotateSpeed = 500f;
		}
		if (cType == 6 && !this._windmillSec6Flag)
		{
			this._windmillSec6Flag = true;
			this._windmillSec6.alpha = 1f;
			this._windmillRotateSpeed = 500f;
		}
		// The windmill is destroyed only once all six sections have been lit. The order of hits
		// does not matter. A repeat hit on a lit section only refreshes the banner.
		if (this._windmillSec1Flag && this._windmillSec2Flag && this._windmillSec3Flag && this._windmillSec4Flag && this._windmillSec5Flag && this._windmillSec6Flag)
		{
			GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, gameObject, this._lastCOX, this._lastCOY, false);
			GameEngine.GetInstance().BirthAWindmillRandom(this._xCo, this._yCo, transform.position, 6);
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	public void DestroyMeHat()
	{
		if (!IsHatCube())
		{
			return;
		}
		if (this.CheckChainDestroy())
		{
			return;
		}
		// Each variant check is a separate if, so every matching variant spawns a hat. The normal
		// variant passes 0. The hat cube itself is not destroyed here.
		if (IsHatCube1())
		{
			GameEngine.GetInstance().BirthAHatRandom(this._xCo, this._yCo, transform.position, 1);
		}
		if (IsHatCube2())
		{
			GameEngine.GetInstance().BirthAHatRandom(this._xCo, this._yCo, transform.position, 2);
		}
		if (IsHatCube3())
		{
			GameEngine.GetInstance().BirthAHatRandom(this._xCo, this._yCo, transform.position, 3);
		}
		if (IsHatCube4())
		{
			GameEngine.GetInstance().BirthAHatRandom(this._xCo, this._yCo, transform.position, 4);
		}
		if (IsHatCube5())
		{
			GameEngine.GetInstance().BirthAHatRandom(this._xCo, this._yCo, transform.position, 5);
		}
		if (IsHatCube6())
		{
			GameEngine.GetInstance().BirthAHatRandom(this._xCo, this._yCo, transform.position, 6);
		}
		if (IsHatCubeNormal())
		{
			GameEngine.GetInstance().BirthAHatRandom(this._xCo, this._yCo, transform.position, 0);
		}
		GameTopBannerView.GetInstance().UpdateTargetObj();
	}

	public void DestroyMePumpkin()
	{
		if (!IsPumpkinCube())
		{
			return;
		}
		if (this.CheckChainDestroy())
		{
			return;
		}
		// Pumpkin stages go 60 to 61 to 62 to 63, each advanced by a single hit. Stage 63 hands
		// off to the growth coroutine instead of changing type immediately.
		if (this._type == 60)
		{
			ChangeCubeType(61);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
		}
		else if (this._type == 61)
		{
			ChangeCubeType(62);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
		}
		else if (this._type == 62)
		{
			ChangeCubeType(63);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			SniffSelectJump();
		}
		else if (this._type == 63)
		{
			base.StartCoroutine("GrowPumpkinCo");
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	private IEnumerator GrowPumpkinCo()
	{
		GameEngine.GetInstance().StartPowerLastForSeconds(0.3f);
		// Three pumpkins grow, 0.1 s apart, within the 0.3 s power window.
		for (int i = 4; i > 1; i--)
		{
			yield return new WaitForSeconds(0.1f);
			SniffSelectJump();
			GameEngine.GetInstance().GrowOnePumpkingRandom(this._xCo, this._yCo);
		}
		// After growing, the pumpkin resets to 61 rather than 60. From then on it takes three
		// hits, not four, to grow pumpkins again.
		ChangeCubeType(61);
		GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
	}

	public int EggBulletNum
	{
		get
		{
			return this._eggBulletNum;
		}
		set
		{
			this._eggBulletNum = value;
		}
	}

	public void DestroyMeEgg()
	{
		// The bullet count is decremented first. The egg reacts only on the call that brings it to
		// zero or below.
		this.EggBulletNum--;
		if (this.EggBulletNum > 0)
		{
			return;
		}
		// HaveDestroyed is set before the type and chain checks. Once the count runs out, only one
		// call gets through until a growth step clears the flag again.
		if (this.HaveDestroyed)
		{
			return;
		}
		this.HaveDestroyed = true;
		if (!IsEggCube())
		{
			return;
		}
		if (this.CheckChainDestroy())
		{
			return;
		}
		// Egg stages go 32 to 33 to 34. Growing to the next stage clears the match flags,
		// HaveDestroyed and the selection so the egg can be matched again.
		if (this._type == 32)
		{
			this._eggGrowFlag = true;
			if (!this._eggGrowFlag)
			{
				return;
			}
			this._eggGrowFlag = false;
			MatchRowFlag = false;
			MatchColumFlag = false;
			HaveDestroyed = false;
			// The engine is told the new type (33) explicitly, and this happens before SetCubeType
			// applies it to the cube.
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, 33, this);
			SetSelectedType(0);
			this._selected = false;
			SetCubeType(33, false);
			GameEngine.GetInstance().PlayEggyDowngradeEffect(transform.position);
			GameEngine.GetInstance().NotifyEggGrowedAt(this._xCo, this._yCo, gameObject, this._lastCOX, this._lastCOY);
		}
		else if (this._type == 33)
		{
			this._eggGrowFlag = true;
			if (!this._eggGrowFlag)
			{
				return;
			}
			this._eggGrowFlag = false;
			MatchRowFlag = false;
			MatchColumFlag = false;
			HaveDestroyed = false;
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, 34, this);
			SetSelectedType(0);
			this._selected = false;
			SetCubeType(34, false);
			GameEngine.GetInstance().PlayEggyDowngradeEffect(transform.position);
			GameEngine.GetInstance().NotifyEggGrowedAt(this._xCo, this._yCo, gameObject, this._lastCOX, this._lastCOY);
		}
		else if (this._type == 34)
		{
			// The type is set to 35 before the bullet is built, so cubeType below takes the value
			// _type holds after this call.
			SetCubeType(35, false);
			GameObject bullet = UnityEngine.Object.Instantiate(this.GatherBulletPrefab);
			bullet.transform.parent = transform.parent.parent;
			bullet.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.01f);
			bullet.transform.localScale = new Vector3(1f, 1f, 1f);
			GameEngine.GetInstance().FlyingGatherBulletNum++;
			UISprite bulletSprite = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
			bulletSprite.spriteName = "cubeEgg4";
			bulletSprite.depth = 50;
			// Both branches do the same first-match search over banner slots 1 to 4 for gather
			// type 35.
			if (StageManager.GetInstance().IsGatherBird())
			{
				if (35 == StageManager.GetInstance().GetGatherType(1))
				{
					GatherBullet bulletScript1 = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
					bulletScript1.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
					bulletScript1.cubeType = this._type;
				}
				else if (35 == StageManager.GetInstance().GetGatherType(2))
				{
					GatherBullet bulletScript2 = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
					bulletScript2.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
					bulletScript2.cubeType = this._type;
				}
				else if (35 == StageManager.GetInstance().GetGatherType(3))
				{
					GatherBullet bulletScript3 = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
					bulletScript3.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
					bulletScript3.cubeType = this._type;
				}
				else if (35 == StageManager.GetInstance().GetGatherType(4))
				{
					GatherBullet bulletScript4 = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
					bulletScript4.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
					bulletScript4.cubeType = this._type;
				}
			}
			else if (35 == StageManager.GetInstance().GetGatherType(1))
			{
				GatherBullet bulletScript1 = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				bulletScript1.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
				bulletScript1.cubeType = this._type;
			}
			else if (35 == StageManager.GetInstance().GetGatherType(2))
			{
				GatherBullet bulletScript2 = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				bulletScript2.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
				bulletScript2.cubeType = this._type;
			}
			else if (35 == StageManager.GetInstance().GetGatherType(3))
			{
				GatherBullet bulletScript3 = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				bulletScript3.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
				bulletScript3.cubeType = this._type;
			}
			else if (35 == StageManager.GetInstance().GetGatherType(4))
			{
				GatherBullet bulletScript4 = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				bulletScript4.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
				bulletScript4.cubeType = this._type;
			}
			// As with the flower, the egg cube is reported destroyed and removed right after its
			// bullet is launched.
			GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, gameObject, this._lastCOX, this._lastCOY, false);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
