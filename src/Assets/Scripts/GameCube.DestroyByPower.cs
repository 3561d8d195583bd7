/*
 * Handles how one board cube reacts when a power-up, a super power or a bomb hits it.
 * DestroyMeByPower and DestroyMeBySuperPower test the cube's kind in a fixed order and pass it to
 * a routine for that kind. The mushroom, foam, fixed-foam, musk and cloud-wall routines step the
 * cube down one level with SetCubeType and remove it only at the last level, reporting to
 * GameEngine. Most of these routines call CheckChainDestroy first and stop when it returns true.
 * ReinitTypes flips the background sprite, re-rolls the cube's type at the halfway point through
 * iTween callbacks, and flips it back. Flags such as HaveDestroyedByPower, _pendingDestroy and
 * _destroying are shared with the rest of the class and keep a cube from being handled twice.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	public void ShowDestroyStarParticle()
	{
		// The star burst is not parented to the cube, so it stays at the scene root and is not
		// removed when the cube goes away; its z is set 0.1 below the cube's.
		GameObject obj = Instantiate(cubeDestroyStarBurstPrefab) as GameObject;
		obj.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-0.1f);
		obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);		
	}
	
	//用于与超级道具组合使用的消除方法
	public void DestroyMeByPower(bool normalMatchFlag = false)
	{
		// Returns at once if the cube is already being destroyed, so a power arriving
		// mid-destruction changes nothing.
		if (IsDestroying())
		{
			return;
		}
		
		// Makes the method one-shot per cube. A second power hit is ignored until DestroyMeNormal
		// clears the flag. The flag is set before dispatch, so even the windmill branch, which
		// does nothing, marks the cube as hit.
		if (HaveDestroyedByPower)
		{
			return;
		}
		
		HaveDestroyedByPower = true;
		
		if (IsEnemyCube())
		{
			DestroyMeEnemy();
		}
		else if (IsPiggyCube())
		{
			DestroyMePiggy();
		}
		else if (IsEggyCube())
		{
			DestroyMeEggy();
		}
		else if (IsWindmillCube())
		{
			return;
		}
		else if (IsUFOCube())
		{
			DestroyMeUFO();
		}
		else if (IsBallCube())
		{
			DestroyMeBall();
		}
		else if (IsBugCube())
		{
			DestroyMeBug();
		}
		else if (IsMushroomCube())
		{
			DestroyMeMushroom();
		}
		else if (IsFoamCube())
		{
			DestroyMeFoam();
		}
		else if (IsFoamCubeFix())
		{
			DestroyMeFoamFix();
		}
		else if (IsCloudWallCube())
		{
			DestroyMeCloudWall();
		}
		else if (IsPumpkinCube())
		{
			DestroyMePumpkin();
		}
		else if (IsHoneyPotCube())
		{
			DestroyMeHoneyPot();
		}
		else if (IsCandyBoxCube())
		{
			DestroyMeCandyBox();	
		}
		else if (IsMusked())
		{
			DestroyMeMusk();
		}
		else if (IsCandyPotCube ())
		{
			DestroyMeCandyPot();
		}
		else if (IsHatCube ())
		{
			DestroyMeHat();
		}
		else if (IsFlowerCube ())
		{
			DestroyMeFlower();
		}
		else if (IsWasherCube ())
		{
			DestroyMeWasher();
		}
		else if (IsEggyPotCube ())
		{
			DestroyMeEggyPot();
		}
		else if (IsBowlingCubeAll ())
		{
			DestroyMeBowling(normalMatchFlag);
		}
		else if (IsPanCubeAll ())
		{
			DestroyMePan(normalMatchFlag);
		}	
		else if (IsBearCubeAll ())
		{
			DestroyMeBear(normalMatchFlag);
		}	
		else if (IsBallSpotCube ())
		{
			DestroyMeBallSpot();
		}
		else if (IsSoapCube ())
		{
			DestroyMeSoap();
		}
		else if (IsEggCube ())
		{
			DestroyMeEgg();
		}
		else
		{
			// Fallback for cubes of no listed kind. A trapped cube gets 5 credit here, against 6
			// in DestroyMeBySuperPower. Only types below 10, or exactly 64, are destroyed, with no
			// delay. For example, _type 3 is destroyed, while _type 27 only keeps the flag.
			if (Trapped)
			{
				TrappedCredit+=5;
			}

			if (_type < 10 || _type == 64)
			{
				DestroyMe(0, true);
			}
		}
	}

	/// <summary>
	/// 用于随机种类的状态
	/// </summary>
	public void ReinitTypes()
	{
		// First half of the flip, turning the background sprite to 180 degrees on Y over 0.3 s.
		// iTween calls ReinitRotateTweenComplete1 by name on this gameObject, so renaming that
		// method breaks the sequence without any compile error.
		iTween.RotateTo(_cubeBackgroundSprite.gameObject, iTween.Hash(
			"rotation", new Vector3(0, 180, 0),
			"time", 0.3f,
			"islocal", true, 
			"easetype", iTween.EaseType.linear,
			"onComplete", "ReinitRotateTweenComplete1", 
			"onCompleteTarget", gameObject));
	}

	private void ReinitRotateTweenComplete1()
	{
		// Any special kind, a trapped cube, or a type id above the engine's _cubeTypeCount keeps
		// its type. Only the remaining cubes are re-rolled.
		if (
			IsPowerCube()
			|| IsChained()
			|| IsFlowerCube()
			|| IsWasherCube()
			|| IsEggyPotCube()
			|| IsBowlingCubeAll()
			|| IsPanCubeAll()
			|| IsBearCubeAll()
			|| IsBallSpotCube()
			|| IsSoapCube()
			|| IsEggCube()
			|| IsBugCube()
			|| IsMushroomCube()
			|| IsFoamCube()
			|| IsFoamCubeFix()
			|| IsCloudWallCube()
			|| IsPigCube()
			|| IsEnemyCube()
			|| IsPiggyCube()
			|| IsEggyCube()
			|| IsUFOCube()
			|| IsBallCube()
			|| IsDiamondCube()
			|| Trapped
		    || _type > GameEngine.GetInstance()._cubeTypeCount
		)
		{
			//特殊方块不随机
		}
		else
		{
			// The int overload of Random.Range excludes its upper bound, so the +1 makes the range
			// inclusive. With _cubeTypeCount 5, r is one of 1 to 5.
			int r = UnityEngine.Random.Range(1, GameEngine.GetInstance()._cubeTypeCount + 1);
			SetCubeType(r, false);
			// The cube's own type is set first, so the engine is notified with the cube already
			// showing r at its grid coordinates.
			GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(GetCOX(), GetCOY(), r, this);
		}

		// Second half of the flip, back to 0 degrees over another 0.3 s, so the whole turn takes
		// 0.6 s.
		iTween.RotateTo(_cubeBackgroundSprite.gameObject, iTween.Hash(
			"rotation", new Vector3(0, 0, 0),
			"time", 0.3f,
			"islocal", true, 
			"easetype", iTween.EaseType.linear,
			"onComplete", "ReinitRotateTweenComplete2", 
			"onCompleteTarget", gameObject));
	}

	private void ReinitRotateTweenComplete2()
	{
	}

	
	/// <summary>
	/// Destroys at once: it marks _destroying, plays the effect and reports the destruction right
	/// away. It skips the _pendingDestroy frame countdown that DestroyMeExt and the plain-cube path
	/// of DestroyMeBySuperPower use.
	/// </summary>
	public void DestroyMeNoDelay()
	{
		// 无延迟销毁效果。
		_destroying = true;
		InvokeDestroyEffect(true);
		NotifyDestroyed(false);
	}
	
	public void DestroyMeExt(int score, int flyIndex)
	{
		// StopSniff runs before the guard, so the animation stops even when a destroy is already
		// pending.
		StopSniff();
		
		if (_pendingDestroy)
		{
			return;
		}
		
		// Starts the pending destroy with the frame counter at zero and plays the effect now. A
		// second call returns at the guard above.
		_pendingDestroy = true;
		_pendingDestroyFrameCount = 0;
		InvokeDestroyEffect(true);
		Focus = false;
	}

	public void FruitPowerFlyToRandomFruit()
	{
		if (IsPowerCube())
		{
			// The icon is first parented to the cube to pick up its position at scale 1.2. It is
			// then moved to the power panel; the Transform.parent setter keeps its world position,
			// and its local z is then zeroed.
			UnityEngine.GameObject obj = Instantiate(cubePowerPrefab) as UnityEngine.GameObject;
			obj.transform.parent  = transform;
			obj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			obj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, 0.0f);
			
			CubePowerScript cubePowerScript = obj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
			// The flags are tested in sequence and each true one is cleared. A later one
			// overwrites PowerType, so the last true flag wins. If both _powerBomb and
			// PowerDestroyRow are set, PowerType ends as 2 and both are cleared.
			if (_powerBomb)
			{
				cubePowerScript.PowerType = 1;
				_powerBomb = false;
			}
			if (_powerBomb5)
			{
				cubePowerScript.PowerType = 6;
				_powerBomb5 = false;
			}
			if (PowerDestroyRow)
			{
				cubePowerScript.PowerType = 2;
				PowerDestroyRow = false;
			}
			if (_powerDestroyColum)
			{
				cubePowerScript.PowerType = 3;
				_powerDestroyColum = false;
			}
			if (_powerDestroyThisType)
			{
				cubePowerScript.PowerType = 5;
				_powerDestroyThisType = false;
			}
			
			cubePowerScript.FlyToRandomFruit();
		}
	}

	/// <summary>
	/// Unlike DestroyMeByPower, there is no one-shot guard here. Each call hits the cube again,
	/// which is how layered chains and clouds lose one layer per call. The special kinds are tested
	/// in the same order as in DestroyMeByPower before the chain, trapped and plain cases.
	/// </summary>
	public void DestroyMeBySuperPower(bool normalMatchFlag = false)
	{
		StopSniff();
		
		if (IsEnemyCube())
		{
			DestroyMeEnemy();
		}
		else if (IsPiggyCube())
		{
			DestroyMePiggy();
		}
		else if (IsEggyCube())
		{
			DestroyMeEggy();
		}
		else if (IsWindmillCube())
		{
			return;
		}
		else if (IsUFOCube())
		{
			DestroyMeUFO();
		}
		else if (IsBallCube())
		{
			DestroyMeBall();
		}
		else if (IsBugCube())
		{
			DestroyMeBug();
		}
		else if (IsMushroomCube())
		{
			DestroyMeMushroom();
		}
		else if (IsFoamCube())
		{
			DestroyMeFoam();
		}
		else if (IsFoamCubeFix())
		{
			DestroyMeFoamFix();
		}
		else if (IsCloudWallCube())
		{
			DestroyMeCloudWall();
		}
		else if (IsPumpkinCube())
		{
			DestroyMePumpkin();
		}
		else if (IsHoneyPotCube())
		{
			DestroyMeHoneyPot();
		}
		else if (IsCandyBoxCube())
		{
			DestroyMeCandyBox();	
		}
		else if (IsMusked())
		{
			DestroyMeMusk();
		}
		else if (IsCandyPotCube ())
		{
			DestroyMeCandyPot();
		}
		else if (IsHatCube ())
		{
			DestroyMeHat();
		}
		else if (IsFlowerCube ())
		{
			DestroyMeFlower();
		}
		else if (IsWasherCube ())
		{
			DestroyMeWasher();
		}
		else if (IsEggyPotCube ())
		{
			DestroyMeEggyPot();
		}
		else if (IsBowlingCubeAll ())
		{
			DestroyMeBowling(normalMatchFlag);
		}
		else if (IsPanCubeAll ())
		{
			DestroyMePan(normalMatchFlag);
		}	
		else if (IsBearCubeAll ())
		{
			DestroyMeBear(normalMatchFlag);
		}	
		else if (IsBallSpotCube ())
		{
			DestroyMeBallSpot();
		}
		else if (IsSoapCube ())
		{
			DestroyMeSoap();
		}
		else if (IsEggCube ())
		{
			DestroyMeEgg();
		}
		else if (IsChainHoney())
		{			
			// Honey chain: the cube is marked destroyed, its chain is removed, its selection
			// cleared and the engine notified. A gather bullet is then spawned.
			HaveDestroyed = true;
			
			// 能够刺激到蜂蜜方块。
			DisableChain();
			SetSelectedType(0);
			Selected = false;
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
			MusicManager.GetInstance().PlaySE(45, 100, 4);
			
			GameObject bullet = Instantiate(GatherBulletPrefab) as GameObject;
			// The bullet is parented to the cube's grandparent, not to the cube, and the
			// flying-bullet counter is raised before its target is set.
			bullet.transform.parent = transform.parent.parent;
			bullet.transform.position 
				= new Vector3(
				transform.position.x, 
				transform.position.y, 
				transform.position.z - 0.1f);
			bullet.name = "HoneyBullet";
			bullet.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			GameEngine.GetInstance().FlyingGatherBulletNum++;
			// 重置sprite信息。
			UISprite sprite 
				= bullet.transform.Find ("s").GetComponent (typeof(UISprite)) as UISprite;
			sprite.spriteName = "CubeHoneyGather";
			sprite.depth = 50;
			
			// 收获的方块是否蜂蜜。
			if (86 == StageManager.GetInstance ().GetGatherType (1)) {				
				GatherBullet gatherBullet 
					= bullet.GetComponent (typeof (GatherBullet)) as GatherBullet;
				gatherBullet.targetTransform 
					= GameTopBannerView.GetInstance()._gatherFruit1.transform;
				gatherBullet.cubeType 
					= 86;
			} else if (86 == StageManager.GetInstance ().GetGatherType (2)) {				
				GatherBullet gatherBullet 
					= bullet.GetComponent (typeof (GatherBullet)) as GatherBullet;
				gatherBullet.targetTransform 
					= GameTopBannerView.GetInstance()._gatherFruit2.transform;
				gatherBullet.cubeType 
					= 86;
			} else if (86 == StageManager.GetInstance ().GetGatherType (3)) {				
				GatherBullet gatherBullet 
					= bullet.GetComponent (typeof (GatherBullet)) as GatherBullet;
				gatherBullet.targetTransform 
					= GameTopBannerView.GetInstance()._gatherFruit3.transform;
				gatherBullet.cubeType 
					= 86;
			} else if (86 == StageManager.GetInstance ().GetGatherType (4)) {				
				GatherBullet gatherBullet 
					= bullet.GetComponent (typeof (GatherBullet)) as GatherBullet;
				gatherBullet.targetTransform 
					= GameTopBannerView.GetInstance()._gatherFruit4.transform;
				gatherBullet.cubeType 
					= 86;
			}
			
			MatchRowFlag = false;
			MatchColumFlag = false;
		}
		else if (IsChainCloud1())
		{			
			// Last cloud layer: same pattern as the honey chain, but it plays the cloud effect
			// instead of spawning a bullet.
			HaveDestroyed = true;
			
			// 能够刺激到云层方块。
			DisableChain();
			SetSelectedType(0);
			Selected = false;
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);			
			MusicManager.GetInstance().PlaySE(45, 100, 4);
			GameObject obj = Instantiate(cloudDestroyPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3(0, 0, -30.0f);
			obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
		}
		else if (IsChainCloud2())
		{
			// 能够刺激到云层方块。
			EnableChainCloud1();
			// Cloud level 2 only steps down to level 1. The cube is neither marked destroyed nor
			// reported to the engine. The effect here stays a child of the cube.
			SetSelectedType(0);
			Selected = false;
			MusicManager.GetInstance().PlaySE(45, 100, 4);
			GameObject obj = Instantiate(cloudDestroyPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3(0, 0, -30.0f);
			obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		}
		else if (IsChainCloud3())
		{
			// 能够刺激到云层方块。
			EnableChainCloud2();
			SetSelectedType(0);
			Selected = false;
			MusicManager.GetInstance().PlaySE(45, 100, 4);
			GameObject obj = Instantiate(cloudDestroyPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3(0, 0, -30.0f);
			obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		}
		else if (IsChain1())
		{			
			// Last chain layer: only this level sets HaveDestroyed and calls NotifyCubeNChained.
			// Levels 2 to 5 below each step down by one.
			HaveDestroyed = true;
			
			// 悬挂着的方块,在消除时无需降砖。
			DisableChain();
			SetSelectedType(0);
			Selected = false;
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);	
			MusicManager.GetInstance().PlaySE(52, 100, 4);
			GameObject obj
				= Instantiate (chainDestroyPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition 
				= new Vector3 (0, 0, -30.0f);
			obj.transform.localScale 
				= new Vector3 (1.0f, 1.0f, 1.0f);
			// The effect is moved to the cube's parent, keeping its world position, so it outlives
			// the cube.
			obj.transform.parent 
				= transform.parent;			
			// A power icon carried by the chained cube is moved to the power panel with z zeroed
			// and sent to a random fruit. The reference is then dropped so later hits cannot
			// launch it again.
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0.0f);
				CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
				cubePowerScript.FlyToRandomFruit ();
				_cubePowerObj = null;
			}
			
			MatchRowFlag = false;
			MatchColumFlag = false;
		}
		else if (IsChain2())
		{
			// 悬挂着的方块,在消除时无需降砖。
			EnableChain1();
			// Steps the chain from 2 to 1, with the same effect and release of any carried power
			// icon, but the cube is not marked destroyed.
			SetSelectedType(0);
			Selected = false;
			MusicManager.GetInstance().PlaySE(52, 100, 4);
			GameObject obj
				= Instantiate (chainDestroyPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition 
				= new Vector3 (0, 0, -30.0f);
			obj.transform.localScale 
				= new Vector3 (1.0f, 1.0f, 1.0f);
			obj.transform.parent 
				= transform.parent;			
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0.0f);
				CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
				cubePowerScript.FlyToRandomFruit ();
				_cubePowerObj = null;
			}
		}
		else if (IsChain3())
		{
			// 悬挂着的方块,在消除时无需降砖。
			EnableChain2();
			// Steps the chain from 3 to 2.
			SetSelectedType(0);
			Selected = false;
			MusicManager.GetInstance().PlaySE(52, 100, 4);
			GameObject obj
				= Instantiate (chainDestroyPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition 
				= new Vector3 (0, 0, -30.0f);
			obj.transform.localScale 
				= new Vector3 (1.0f, 1.0f, 1.0f);
			obj.transform.parent 
				= transform.parent;			
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0.0f);
				CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
				cubePowerScript.FlyToRandomFruit ();
				_cubePowerObj = null;
			}
		}
		else if (IsChain4())
		{
			// 悬挂着的方块,在消除时无需降砖。
			EnableChain3();
			// Steps the chain from 4 to 3.
			SetSelectedType(0);
			Selected = false;
			MusicManager.GetInstance().PlaySE(52, 100, 4);
			GameObject obj
				= Instantiate (chainDestroyPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition 
				= new Vector3 (0, 0, -30.0f);
			obj.transform.localScale 
				= new Vector3 (1.0f, 1.0f, 1.0f);
			obj.transform.parent 
				= transform.parent;			
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0.0f);
				CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
				cubePowerScript.FlyToRandomFruit ();
				_cubePowerObj = null;
			}
		}
		else if (IsChain5())
		{
			// 悬挂着的方块,在消除时无需降砖。
			EnableChain4();
			// Steps the chain from 5 to 4.
			SetSelectedType(0);
			Selected = false;
			MusicManager.GetInstance().PlaySE(52, 100, 4);
			GameObject obj
				= Instantiate (chainDestroyPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition 
				= new Vector3 (0, 0, -30.0f);
			obj.transform.localScale 
				= new Vector3 (1.0f, 1.0f, 1.0f);
			obj.transform.parent 
				= transform.parent;			
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0.0f);
				CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
				cubePowerScript.FlyToRandomFruit ();
				_cubePowerObj = null;
			}
		}
		else if (Trapped)
		{
			// A trapped cube is released only while it is selected. Its selection is cleared, its
			// type is reapplied, and the engine is told using both its current and last
			// coordinates. The 6 credit is added whether or not it was selected.
			if (Selected)
			{
				SetSelectedType (0);
				_selected = false;
				SetCubeType(_type, false);
				GameEngine.GetInstance().NotifyTrappedCubeDestroyed(_xCo, _yCo, this, _lastCOX, _lastCOY);
				if (_cubePowerObj != null)
				{
					_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0.0f);
					CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
					cubePowerScript.FlyToRandomFruit ();
					_cubePowerObj = null;
				}
			}
			TrappedCredit+=6;
		}
		else
		{
			// Plain cube: _pendingDestroy is set before InvokePower. If the fired power reaches
			// this same cube again, the guard returns instead of starting a second destroy.
			if (_pendingDestroy)
			{
				return;
			}
			
			_delayFrames = 0;
			_selected = true;
			SetCubeTypeSelected (_type);
			_pendingDestroy = true;
			// lastPosition records where the cube stood when its pending destroy began, and the
			// frame counter starts from zero.
			lastPosition = transform.localPosition;
			_pendingDestroyFrameCount = 0;
			SniffDestroyJump();
			InvokePower();
		}
	}

	public void DestroyMeNormal(int delayFrames = 0)
	{
		// Clearing the flag means a later DestroyMeByPower on this cube is not blocked by an
		// earlier power hit.
		if (HaveDestroyedByPower)
			HaveDestroyedByPower = false;
		DestroyMe(delayFrames, true);
	}
	
	private void PlayBombEffect()
	{
		GameObject obj 
			= Instantiate (bombEffectPrefab) as GameObject;
		// The explosion is parented to the cube's parent at the cube's local position with z 30
		// lower, so it does not follow the cube when the cube changes type.
		obj.transform.parent 
			= transform.parent;
		
		obj.transform.localPosition 
			= new Vector3 (transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 30.0f);
		obj.transform.localScale 
			= new Vector3 (1.0f, 1.0f, 1.0f);
	}
	
	private void PlayMuskDestroyEffect()
	{
		GameObject obj 
			= Instantiate (muskDestroyPrefab) as GameObject;
		// Unlike the bomb effect, the musk effect is a child of the cube, 10 lower on z.
		obj.transform.parent 
			= transform;
		obj.transform.localPosition 
			= new Vector3 (0, 0, -10.0f);
		obj.transform.localScale 
			= new Vector3 (1.0f, 1.0f, 1.0f);
	}
	
	public void DestroyMeBomb(bool checkChain = true)
	{
		// Non-bomb cubes are ignored. Passing checkChain false skips CheckChainDestroy entirely.
		if (!IsBombCube())
		{
			return;
		}
		
		if (checkChain)
		{
			if (CheckChainDestroy())
			{
				return;
			}
		}
		
		switch (_type)
		{
		case 111:
			PlayBombEffect();
			// NotifyBombAt runs before DisableBomb and SetCubeType, so the engine receives the
			// original bomb type, for example 111. The later notify sends the new type 27.
			GameEngine.GetInstance().NotifyBombAt(_xCo, _yCo, _type, this);
			DisableBomb();
			SetCubeType(27, false);			
			GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(_xCo, _yCo, _type,this);
			break;
		case 136:
			PlayBombEffect();
			// Type 136 also explodes into type 27 and then gets a chain layer before the engine
			// hears of the new type.
			GameEngine.GetInstance().NotifyBombAt(_xCo, _yCo, _type, this);
			DisableBomb();
			SetCubeType(27, false);
			int c = UnityEngine.Random.Range(1, 2);
			if (c == 1)
			{
				EnableChain1();
			}
			else if (c == 2)
			{
				EnableChain2();
			}
			else if (c == 3)
			{
				EnableChain3();
			}
			else if (c == 4)
			{
				EnableChain4();
			}
			else if (c == 5)
			{
				EnableChain5();
			}
			GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(_xCo, _yCo, _type,this);
			break;
		case 161:
			PlayBombEffect();
			// Type 161 also becomes type 27 and then gets a cloud layer.
			GameEngine.GetInstance().NotifyBombAt(_xCo, _yCo, _type, this);
			DisableBomb();
			SetCubeType(27, false);
			int d = UnityEngine.Random.Range(1, 2);
			if (d == 1)
			{
				EnableChainCloud1();
			}
			else if (d == 2)
			{
				EnableChainCloud2();
			}
			else if (d == 3)
			{
				EnableChainCloud3();
			}
			GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(_xCo, _yCo, _type, this);
			break;
		case 186:
			PlayBombEffect();
			// Type 186 becomes a mushroom type with OutputNum 1. The engine is told through
			// NotifyCubeChangeToMushroom instead of a type-change notice.
			GameEngine.GetInstance().NotifyBombAt(_xCo, _yCo, _type, this);
			DisableBomb();
			int mushroomLevel = UnityEngine.Random.Range(1, 2);
			if (mushroomLevel == 1)
			{
				SetCubeType(8, false);
				OutputNum = 1;
			}
			else if (mushroomLevel == 2)
			{
				SetCubeType(9, false);
				OutputNum = 1;
			}
			else if (mushroomLevel == 3)
			{
				SetCubeType(10, false);
				OutputNum = 1;
			}
			else if (mushroomLevel == 4)
			{
				SetCubeType(11, false);
				OutputNum = 1;
			}
			else if (mushroomLevel == 5)
			{
				SetCubeType(12, false);
				OutputNum = 1;
			}
			GameEngine.GetInstance().NotifyCubeChangeToMushroom(_xCo, _yCo ,gameObject);
			break;
		// Other bomb types are ignored.
		default:
			break;
		}
	}
	
	public void DestroyMeMushroom()
	{
		if (!IsMushroomCube())
		{
			return;
		}
		
		
		if (CheckChainDestroy())
		{
			return;
		}
		
		// The downgrade effect and sound play before the level check, so the final hit plays them
		// too.
		GameEngine.GetInstance().PlayMushroomDowngradeEffect1(transform.position);
		MusicManager.GetInstance().PlaySE(52, 100, 4);
		
		// Each hit lowers the mushroom one level (5 to type 11, 4 to 10, 3 to 9, 2 to 8). Level 1
		// is reported with its last coordinates, the GameObject is destroyed and the target banner
		// is refreshed.
		if (IsMushroom5())
		{
			SetCubeType(11, false);
		}
		else if (IsMushroom4())
		{
			SetCubeType(10, false);
		}
		else if (IsMushroom3())
		{
			SetCubeType(9, false);
		}
		else if (IsMushroom2())
		{
			SetCubeType(8, false);
		}
		else if (IsMushroom1())
		{
			GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			Destroy(this.gameObject);
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}
	public void DestroyMeFoam()
	{
		if (!IsFoamCube())
		{
			return;
		}
		
		
		if (CheckChainDestroy())
		{
			return;
		}
		
		
		MusicManager.GetInstance().PlaySE(45, 100, 4);
		// Levels 2 to 6 drop _type by one, which relies on the foam level ids being consecutive. A
		// level 4 foam with _type t becomes t-1.
		if (IsFoamCubeLevel6() || IsFoamCubeLevel5() || IsFoamCubeLevel4() || IsFoamCubeLevel3() || IsFoamCubeLevel2())
		{
			SetCubeType(_type-1, false);
			GameEngine.GetInstance().PlayFoamDowngradeEffect(transform.position);
		}
		else if (IsFoamCubeLevel1())
		{			
			// The last level is reported through the same NotifyMushroomDestroyed call as
			// mushrooms and cloud walls. Unity's Destroy takes effect at the end of the frame, so
			// transform.position is still read below.
			GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			Destroy(this.gameObject);
			
			// Each foam variant, 1 to 6 or the normal variant 0, passes its index on. If the stage
			// gathers foam, the index goes to a bullet flying to a gather target; if not, it goes
			// to a plain destroy effect.
			if (IsFoamCube1())
			{
				if(StageManager.GetInstance().IsGatherFoam ())
				{
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 1);
				}
				else
				{
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 1);
				}
			}
			else if (IsFoamCube2())
			{
				if(StageManager.GetInstance().IsGatherFoam ())
				{
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 2);
				}
				else
				{
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 2);
				}
			}
			else if (IsFoamCube3())
			{
				if(StageManager.GetInstance().IsGatherFoam ())
				{
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 3);
				}
				else
				{
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position,3);
				}
			}
			else if (IsFoamCube4())
			{
				if(StageManager.GetInstance().IsGatherFoam ())
				{
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 4);
				}
				else
				{
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position,4);
				}
			}
			else if (IsFoamCube5())
			{
				if(StageManager.GetInstance().IsGatherFoam ())
				{
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 5);
				}
				else
				{
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position,5);
				}
			}
			else if (IsFoamCube6())
			{
				if(StageManager.GetInstance().IsGatherFoam ())
				{
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 6);
				}
				else
				{
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position,6);
				}
				
			}
			else if (IsFoamCubeNormal())
			{
				if(StageManager.GetInstance().IsGatherFoam ())
				{
					GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 0);
				}
				else
				{
					GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 0);
				}
			}
		}
	}
	
	public void DestroyMeFoamFix()
	{
		if (!IsFoamCubeFix())
		{
			return;
		}
		
		if (CheckChainDestroy())
		{
			return;
		}
		
		MusicManager.GetInstance().PlaySE(52, 100, 4);
		// Fixed foam has two levels. Level 2 becomes type 702, and level 1 is removed like the
		// last foam level, either spawning a fixed-foam bullet or playing its effect.
		if (IsFoamCube_Fix_2())
		{
			SetCubeType(702, false);
			GameEngine.GetInstance().PlayFoamFixDowngradeEffect(transform.position);
		}
		else if (IsFoamCube_Fix_1())
		{			
			GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			Destroy(this.gameObject);
			if (StageManager.GetInstance().IsGatherFoamFix())
			{
				GameEngine.GetInstance().BirthAFoamFixBulletRandom(_xCo, _yCo, transform.position);
			}
			else
			{
				GameEngine.GetInstance().PlayFoamFixDestroyEffect(transform.position);
			}
		}
	}
	
	public void DestroyMeMusk()
	{
		if (!IsMusked())
		{
			return;
		}
		
		if (CheckChainDestroy())
		{
			return;
		}
		
		// A spread-ice coat is removed first, and the hit ends there without lowering the musk
		// level.
		if (IsMuskSpreadIce())
		{
			MusicManager.GetInstance().PlaySE(52, 100, 4);
			GameEngine.GetInstance().PlaySpreadIceBreakEffect(transform.position);
			DisableMuskSpreadIce();
			GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
			return;
		}
		
		PlayMuskDestroyEffect();
		MusicManager.GetInstance().PlaySE(45, 100, 4);
		
		// Musk steps from 3 to 2 to 1 to none. The DMusk form drops straight to level 1. Only full
		// removal notifies the engine and refreshes the target banner.
		if (IsMusk3())
		{
			EnableMusk2();
		}
		else if (IsMusk2())
		{
			EnableMusk1();
		}
		else if (IsMusk1())
		{
			DisableMusk();
			GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
		else if (IsDMusk())
		{
			EnableMusk1();
		}
	}
	
	public void DestroyMeCloudWall()
	{
		if (!IsCloudWallCube())
		{
			return;
		}
		
		if (CheckChainDestroy())
		{
			return;
		}
		// The cloud effect is moved to the cube's parent, so it survives when level 1 destroys the
		// cube.
		GameObject obj = Instantiate(cloudDestroyPrefab) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localPosition = new Vector3(0, 0, -30.0f);
		obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		obj.transform.parent = transform.parent;
		MusicManager.GetInstance().PlaySE(45, 100, 4);
		// Each hit steps the wall down (3 to type 97, 2 to 96). Level 1 is reported and destroyed.
		if (IsCloudWall3())
		{
			SetCubeType(97, false);
		}
		else if (IsCloudWall2())
		{
			SetCubeType(96, false);
		}
		else if (IsCloudWall1())
		{
			GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// 脏洗衣机方块。
	/// </summary>
	public void DestroyMeWasher()
	{
		// No chain check is made here, and the cube is never removed.
		if (!IsWasherCube())
		{
			return;
		}

		// Each hit raises _washerLevel. A hit that takes it past 3 wraps it to 1 and spawns mud at
		// random from this cube's coordinates. Starting at 1, hits give 2, then 3, then 1 plus
		// mud.
		_washerLevel++;

		if (_washerLevel > 3)
		{
			_washerLevel = 1;
			GameEngine.GetInstance().BirthMudRandom(_xCo, _yCo);
		}
	}
}
