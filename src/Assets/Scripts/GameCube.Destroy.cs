/*
 * Works out what happens to a board cube when it is hit. DestroyMe sends special cube kinds to
 * their own DestroyMeX handlers. Each handler first lets CheckChainDestroy peel one ice, chain or
 * cloud layer; only when nothing absorbs the hit does it step the cube's type code down or destroy
 * it. Ordinary cubes go through trapped, chain and cloud checks of their own and then become
 * pending-destroy with a frame delay. When a cube is hit again while pending, the larger delay is
 * kept. The rest of the file is accessors for grid coordinates and power flags, plus a few effect
 * spawners.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	/// <summary>
	/// Returns true when an ice, chain or cloud layer takes the hit, so the caller must stop; it
	/// returns false only when no layer is present. Ice is checked first, then chains from level 5
	/// down to level 1, then honey, then clouds from 1 up to 3. Every true branch clears
	/// MatchRowFlag and MatchColumFlag so the cube is not counted in a match on the same hit.
	/// </summary>
	private bool CheckChainDestroy()
	{
		// Ice takes priority over every chain, so a cube with both loses only its ice on this hit.
		if (IsMuskSpreadIce())
		{
			MusicManager.GetInstance().PlaySE(52, 100);
			GameEngine.GetInstance().PlaySpreadIceBreakEffect(this.transform.position);
			DisableMuskSpreadIce();
			GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}
		else if (IsChain5())
		{
			// Each chain hit drops exactly one level, so a level-5 chain needs five hits before
			// level 1 is removed. For example, Chain5 becomes Chain4 here, with the cube itself
			// untouched.
			EnableChain4();
			
			MusicManager.GetInstance().PlaySE(52);
			
			GameObject go = Instantiate(chainDestroyPrefab) as GameObject;
			// The effect is first parented to the cube so its local offset and scale are relative
			// to the cube. It is then moved to the cube's parent; Unity keeps its world placement,
			// and it no longer belongs to the cube.
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0,0,-30f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.transform.parent = transform.parent;
			
			MatchRowFlag = false;
			MatchColumFlag = false; 
			return true;
		}
		else if (IsChain4())
		{
			EnableChain3();
			
			MusicManager.GetInstance().PlaySE(52);
			
			GameObject go = Instantiate(chainDestroyPrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0,0,-30f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.transform.parent = transform.parent;
			
			 MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}
		else if (IsChain3())
		{
			EnableChain2();
			
			MusicManager.GetInstance().PlaySE(52);
			
			GameObject go = Instantiate(chainDestroyPrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0,0,-30f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.transform.parent = transform.parent;
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}
		else if (IsChain2())
		{
			EnableChain1();
			
			MusicManager.GetInstance().PlaySE(52);
			
			GameObject go = Instantiate(chainDestroyPrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0,0,-30f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.transform.parent = transform.parent;
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}
		else if (IsChain1())
		{
			// Only the last chain level marks the cube as destroyed and notifies the engine with
			// its grid position and type. Higher levels only downgrade in place.
			HaveDestroyed = true;
			DisableChain();
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, this.gameObject);
			
			MusicManager.GetInstance().PlaySE(52);
			
			{
				GameObject go = Instantiate(chainDestroyPrefab) as GameObject;
				go.transform.parent = transform;
				go.transform.localPosition = new Vector3(0,0,-30f);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
				go.transform.parent = transform.parent;
			}
			
			 MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}
		else if (IsChainHoney())
		{
			// Honey is removed in one hit. It clears selection and sends a gather bullet toward
			// the banner.
			HaveDestroyed = true;
			
			DisableChain();
			SetSelectedType(0);
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, this.gameObject);
			
			MusicManager.GetInstance().PlaySE(45);
					
			GameObject goGatherBullet = Instantiate(GatherBulletPrefab) as GameObject;
			// The bullet goes two levels up the hierarchy, so it is not tied to the cube's own
			// parent. It sits 0.1 nearer on z than the cube.
			goGatherBullet.transform.parent = transform.parent.parent;
			goGatherBullet.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-0.1f);
			goGatherBullet.name = "HoneyBullet";
			goGatherBullet.transform.localScale = new Vector3(1f, 1f, 1f);
			// This count is raised per bullet spawned, so the engine can tell bullets are still in
			// flight.
			++GameEngine.GetInstance().FlyingGatherBulletNum;
			UISprite gatherSprite = goGatherBullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
			gatherSprite.spriteName = "CubeHoneyGather";
			gatherSprite.depth = 50;
			
			// Banner slots 1 to 4 are searched in order, and the first slot whose gather type
			// equals 86 becomes the bullet's target.
			if(86 == StageManager.GetInstance().GetGatherType(1))
			{
				GatherBullet gb = goGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
				gb.cubeType = 86;
			}
			else if(86 == StageManager.GetInstance().GetGatherType(2))
			{
				GatherBullet gb = goGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
				gb.cubeType = 86;
			}
			else if(86 == StageManager.GetInstance().GetGatherType(3))
			{
				GatherBullet gb = goGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
				gb.cubeType = 86;
			}
			else if(86 == StageManager.GetInstance().GetGatherType(4))
			{
				GatherBullet gb = goGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
				gb.cubeType = 86;
			}
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}
		else if (IsChainCloud1())
		{
			// Cloud levels count upward: Cloud1 is the last layer and is removed with a notify,
			// while Cloud3 and Cloud2 step down one level.
			HaveDestroyed = true;
			DisableChain();
			SetSelectedType(0);
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, this.gameObject);
			
			MusicManager.GetInstance().PlaySE(45);
			
			GameObject go = Instantiate(cloudDestroyPrefab) as GameObject;
			// Unlike the chain effects, the cloud effect stays parented to the cube.
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0,0,-30f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			 MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}
		else if (IsChainCloud2())
		{
			EnableChainCloud1();
			SetSelectedType(0);
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(45);
			
			GameObject go = Instantiate(cloudDestroyPrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0,0,-30f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return true;
		}
		else if (IsChainCloud3())
		{
			EnableChainCloud2();
			SetSelectedType(0);
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(45);
			
			GameObject go = Instantiate(cloudDestroyPrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0,0,-30f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			 MatchRowFlag = false;
			MatchColumFlag = false;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Enemy cubes lose one type step per unabsorbed hit, 26 to 25 to 24, and type 24 is destroyed.
	/// Other enemy codes do nothing past the chain check.
	/// </summary>
	public void DestroyMeEnemy()
	{
		if (!IsEnemyCube())
		{
			return;
		}
		
		if (CheckChainDestroy())
		{
			return;
		}
				
		if (_type == 26)
		{
			ChangeCubeType(25);

			// _type already holds the new code here, so the engine is told the downgraded type.
			// For example, after 26 it receives 25.
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayEnemyDowngradeEffect(transform.position);
		}
		else if (_type == 25)
		{
			ChangeCubeType(24);
			
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayEnemyDowngradeEffect(transform.position);
		}
		else if (_type == 24)
		{
			GameEngine.GetInstance().PlayEnemyDowngradeEffect(transform.position);
			
			DestroyMeNoDelay();
			// The banner target display is refreshed only when the enemy is actually removed.
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
		
				
	}
	
	/// <summary>
	/// Piggy cubes step down 749 to 748 to 747, and a hit on 747 destroys the cube and launches a
	/// piggy bullet from its grid cell.
	/// </summary>
	public void DestroyMePiggy()
	{
		if (!IsPiggyCube())
		{
			return;
		}
		
		if (CheckChainDestroy())
		{
			return;
		}
		
		if (_type == 749)
		{
			ChangeCubeType(748);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			// The last argument is the downgrade stage: 1 for the first hit and 2 for the second.
			GameEngine.GetInstance().PlayPiggyDowngradeEffect(transform.position,1);
			
			SniffSelectJump();
		}
		else if (_type == 748)
		{
			ChangeCubeType(747);
						
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayPiggyDowngradeEffect(transform.position,2);
			
			SniffSelectJump();
		}
		else if (_type == 747)
		{
			DestroyMeNoDelay();
			
			
			GameEngine.GetInstance().BirthAPiggyBulletRandom(_xCo,_yCo,transform.position);
		}
		
		
	}
	
	/// <summary>
	/// Eggy codes count upward instead, 760 to 761 to 762, with 762 destroyed and an eggy bullet
	/// spawned.
	/// </summary>
	public void DestroyMeEggy()
	{
		if (!IsEggyCube())
		{
			return;
		}
		
		if (CheckChainDestroy())
		{
			return;
		}
		
		if (_type == 760)
		{
			ChangeCubeType(761);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayEggyDowngradeEffect(transform.position);
			
			SniffSelectJump();
		}
		else if (_type == 761)
		{
			ChangeCubeType(762);
						
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayEggyDowngradeEffect(transform.position);
			
			SniffSelectJump();
		}
		else if (_type == 762)
		{
			DestroyMeNoDelay();
			
			
			GameEngine.GetInstance().BirthAEggyBulletRandom(_xCo,_yCo,transform.position);
		}
	}
	
	
	
	
	/// <summary>
	/// Plain accessor over _liveLives with no range check; DestroyMeUFO zeroes it.
	/// </summary>
	public int LiveLives {
		get {
			return _liveLives;
		}
		set {
			_liveLives = value;
		}
	}

	/// <summary>
	/// UFO cubes take two hits: 750 becomes 751, and 751 is destroyed and fires a UFO bullet.
	/// </summary>
	public void DestroyMeUFO()
	{
		if (!IsUFOCube())
		{
			return;
		}
				
		if (CheckChainDestroy())
		{
			return;
		}
	
		
		// The _destroying guard comes after the chain check, so a chain layer on the cube can
		// still absorb a hit while it is destroying.
		if (_destroying)
		{
			return;
		}
		
		if (_type == 750)
		{
			ChangeCubeType(751);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			
			SniffSelectJump();
			
			// Zeroing the lives and setting HaveDestroyedByPower records that the first hit
			// landed.
			LiveLives = 0;
			HaveDestroyedByPower = true;
		}
		else if (_type == 751)
		{
			DestroyMeNoDelay();
			
			GameEngine.GetInstance().BirthAUFOBulletRandom(_xCo,_yCo,transform.position);
		}
	}
	
	/// <summary>
	/// Only type 745 is destroyed; any other ball code passes the chain check and then does
	/// nothing. The bullet call receives the type and the count 1.
	/// </summary>
	public void DestroyMeBall()
	{
		if (!IsBallCube())
		{
			return;
		}
					
		if (CheckChainDestroy())
		{
			return;
		}
	
	
		
		if (_type == 745)
		{
			DestroyMeNoDelay();
			
			GameEngine.GetInstance().BirthBallBulletRandom(_xCo,_yCo,transform.position,1, _type);
		}
	}
	
	
	/// <summary>
	/// Bug cubes have no type stages: an unabsorbed hit always plays the cloud effect, sound 45 and
	/// the destroy effect, then notifies destruction.
	/// </summary>
	public void DestroyMeBug()
	{
		if (!IsBugCube())
		{
			return;
		}
					
		if (CheckChainDestroy())
		{
			return;
		}
		
		GameObject go = Instantiate(cloudDestroyPrefab) as GameObject;
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(0,0,-30f);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		go.transform.parent = transform.parent;
		
		MusicManager.GetInstance().PlaySE(45);
		
		InvokeDestroyEffect(true);
		NotifyDestroyed(false);
	}
	
	
	/// <summary>
	/// Main entry for hitting a cube. delayFrames sets how long the pending destroy waits, and
	/// invokePowerFlag controls whether the cube's power fires.
	/// </summary>
	public void DestroyMe(int delayFrames = 0, bool invokePowerFlag = true)
	{
		// Sniffing stops before any early return, so even hits that are ignored end the sniff
		// animation.
		StopSniff();
		
		// Power cubes ignore the hit unless PowerFruitsLiveOneStepFlag is set.
		if (IsPowerCube() && !PowerFruitsLiveOneStepFlag)
		{
			return;
		}
		
		// Special kinds are routed before the HaveDestroyed check, so their handlers run even
		// after the cube is marked destroyed.
		if (IsEnemyCube())
		{
			DestroyMeEnemy();
			return;
		}
		
		if (IsPiggyCube())
		{
			DestroyMePiggy();
			return;
		}
		
		if (IsEggyCube())
		{
			DestroyMeEggy();
			return;
		}
		
		// Windmill cubes are never destroyed through this path.
		if (IsWindmillCube())
		{
			return;
		}
		
		if (IsUFOCube())
		{
			DestroyMeUFO();
			return;
		}
		
		if (IsBallCube())
		{
			DestroyMeBall();
			return;
		}
		
		if (IsBugCube())
		{
			DestroyMeBug();
			return;
		}
		
		
		if (IsMushroomCube())
		{
			DestroyMeMushroom();
			return;
		}
		
		if (IsFoamCube())
		{
			DestroyMeFoam();
			return;
		}
		
		
		if (IsFoamCubeFix())
		{
			DestroyMeFoamFix();
			return;
		}
		
		if (IsCloudWallCube())
		{
			DestroyMeCloudWall();
			return;
		}
		
		// An egg of types 32 to 35 that is the current LastEggScript object sets the grow flag and
		// reports as a trapped destroy instead of being removed.
		if (32 == _type ||
			33 == _type ||
			34 == _type ||
			35 == _type)
		{
			if(LastEggScript != null && LastEggScript.gameObject.Equals(gameObject))
			{
				_eggGrowFlag = true;
				GameEngine.GetInstance().NotifyTrappedCubeDestroyed(_xCo, _yCo, this,_lastCOX,_lastCOY);
				return;
			}
		}
		
		// Later hits on a cube already marked destroyed are ignored, and this blocks a second
		// pending destroy.
		if (HaveDestroyed)
		{
			return;
		}
		
		// A trapped cube is never destroyed here. Each hit raises TrappedCredit, and only a
		// selected trapped cube also drops its selection and is reported to the engine with its
		// previous coordinates.
		if (Trapped)
		{
			if (Selected)
			{
				SetSelectedType(0);
				_selected = false;
				// The type is reapplied with false so the cube shows its unselected look again.
				SetCubeType(_type, false);
				
				GameEngine.GetInstance().NotifyTrappedCubeDestroyed(_xCo, _yCo, this, _lastCOX,_lastCOY);
				
				if(_cubePowerObj != null)
				{
					// Any power object attached to the cube is moved onto the engine's power panel
					// with z set to 0, sent flying to a fruit, and released, so the cube no longer
					// owns it.
					_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x,_cubePowerObj.transform.localPosition.y,0);
					(_cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript).FlyToRandomFruit();
					_cubePowerObj = null;
				}
			}
			
			
			++TrappedCredit;
			
			return;
		}
		
		// These layer branches repeat the CheckChainDestroy effects for ordinary cubes, with three
		// differences: every level sets HaveDestroyed, selection is cleared, and chain levels also
		// release the attached power object.
		if (IsChainHoney())
		{
			HaveDestroyed = true;
			
			DisableChain();
			SetSelectedType(0);
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, this.gameObject);
			
			MusicManager.GetInstance().PlaySE(45);
			
			GameObject goGatherBullet = Instantiate(GatherBulletPrefab) as GameObject;
			goGatherBullet.transform.parent = transform.parent.parent;
			goGatherBullet.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-0.1f);
			goGatherBullet.name = "HoneyBullet";
			goGatherBullet.transform.localScale = new Vector3(1f, 1f, 1f);
			++GameEngine.GetInstance().FlyingGatherBulletNum;
			UISprite gatherSprite = goGatherBullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
			gatherSprite.spriteName = "CubeHoneyGather";
			gatherSprite.depth = 50;
			
			if(86 == StageManager.GetInstance().GetGatherType(1))
			{
				GatherBullet gb = goGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
				gb.cubeType = 86;
			}
			else if(86 == StageManager.GetInstance().GetGatherType(2))
			{
				GatherBullet gb = goGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
				gb.cubeType = 86;
			}
			else if(86 == StageManager.GetInstance().GetGatherType(3))
			{
				GatherBullet gb = goGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
				gb.cubeType = 86;
			}
			else if(86 == StageManager.GetInstance().GetGatherType(4))
			{
				GatherBullet gb = goGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
				gb.cubeType = 86;
			}
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return;
		}
		
		if (IsChainCloud1())
		{
			HaveDestroyed = true;
			DisableChain();
			SetSelectedType(0);
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, this.gameObject);
			
			MusicManager.GetInstance().PlaySE(45);
			
			GameObject go = Instantiate(cloudDestroyPrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0,0,-30f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		if (IsChainCloud2())
		{
			// HaveDestroyed is set even though the cloud only drops a level, so further DestroyMe
			// calls on this cube return early at the HaveDestroyed check.
			HaveDestroyed = true;
			EnableChainCloud1();
			SetSelectedType(0);
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(45);
			
			GameObject go = Instantiate(cloudDestroyPrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0,0,-30f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return;
		}
		
		if (IsChainCloud3())
		{
			HaveDestroyed = true;
			EnableChainCloud2();
			SetSelectedType(0);
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(45);
			
			GameObject go = Instantiate(cloudDestroyPrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0,0,-30f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		// Chain1 is checked first here and Chain5 last, the reverse of CheckChainDestroy.
		if (IsChain1())
		{
			HaveDestroyed = true;
			DisableChain();
			SetSelectedType(0);
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, this.gameObject);
			
			MusicManager.GetInstance().PlaySE(52);
			
			{
				GameObject go = Instantiate(chainDestroyPrefab) as GameObject;
				go.transform.parent = transform;
				go.transform.localPosition = new Vector3(0,0,-30f);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
				go.transform.parent = transform.parent;
			}
			
			if(_cubePowerObj != null)
			{
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x,_cubePowerObj.transform.localPosition.y,0);
				(_cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript).FlyToRandomFruit();
				_cubePowerObj = null;
			}
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		if (IsChain2())
		{
			HaveDestroyed = true;
			EnableChain1();
			SetSelectedType(0);
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(52);
			
			{
				GameObject go = Instantiate(chainDestroyPrefab) as GameObject;
				go.transform.parent = transform;
				go.transform.localPosition = new Vector3(0,0,-30f);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
				go.transform.parent = transform.parent;
			}
			
			if(_cubePowerObj != null)
			{
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x,_cubePowerObj.transform.localPosition.y,0);
				(_cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript).FlyToRandomFruit();
				_cubePowerObj = null;
			}
			
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		if (IsChain3())
		{
			HaveDestroyed = true;
			EnableChain2();
			SetSelectedType(0);
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(52);
			
			{
				GameObject go = Instantiate(chainDestroyPrefab) as GameObject;
				go.transform.parent = transform;
				go.transform.localPosition = new Vector3(0,0,-30f);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
				go.transform.parent = transform.parent;
			}
			
			if(_cubePowerObj != null)
			{
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x,_cubePowerObj.transform.localPosition.y,0);
				(_cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript).FlyToRandomFruit();
				_cubePowerObj = null;
			}
		
			
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		if (IsChain4())
		{
			HaveDestroyed = true;
			EnableChain3();
			SetSelectedType(0);
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(52);
			
			{
				GameObject go = Instantiate(chainDestroyPrefab) as GameObject;
				go.transform.parent = transform;
				go.transform.localPosition = new Vector3(0,0,-30f);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
				go.transform.parent = transform.parent;
			}
			
			if(_cubePowerObj != null)
			{
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x,_cubePowerObj.transform.localPosition.y,0);
				(_cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript).FlyToRandomFruit();
				_cubePowerObj = null;
			}
			
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		if (IsChain5())
		{
			HaveDestroyed = true;
			EnableChain4();
			SetSelectedType(0);
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(52);
			
			{
				GameObject go = Instantiate(chainDestroyPrefab) as GameObject;
				go.transform.parent = transform;
				go.transform.localPosition = new Vector3(0,0,-30f);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
				go.transform.parent = transform.parent;
			}
			
			if(_cubePowerObj != null)
			{
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x,_cubePowerObj.transform.localPosition.y,0);
				(_cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript).FlyToRandomFruit();
				_cubePowerObj = null;
			}
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		// Diamond cubes survive plain destroy calls.
		if (IsDiamondCube())
		{
			return;
		}
		
		// A repeated hit on a pending cube keeps the longest delay. For example, pending at 3 then
		// hit with 5 gives 5, while a later hit with 2 leaves it at 5.
		if (_pendingDestroy)
		{
			if (delayFrames > _delayFrames)
			{
				_delayFrames = delayFrames;
			}
			return;
		}
		
		_delayFrames = delayFrames;
		
		_selected = true;
		
		// The cube switches to its selected look as it becomes pending destroy.
		SetCubeTypeSelected(_type);

		_pendingDestroy = true;
		// The local position is stored when the destroy starts, and the frame counter restarts for
		// this destroy.
		lastPosition = this.transform.localPosition;
		_pendingDestroyFrameCount = 0;
		
		SniffDestroyJump();
		
		// The power fires once, when the destroy first starts; merged repeat hits return above and
		// never reach it.
		if (invokePowerFlag)
		{
			InvokePower();
		}
	}

	/// <summary>
	/// Sets falling-clear together with _moving, so IsMoving reports true from then on.
	/// </summary>
	public void FallClear()
	{
		_fallingClear = true;
		_moving = true;
	}
	
	/// <summary>
	/// Returns the previous column, the same value as GetPrevX.
	/// </summary>
	public int GetLastX()
	{
		return _lastCOX;
	}
	
	public int GetLastY()
	{
		return _lastCOY;
	}
	
	/// <summary>
	/// Current grid column, which the destroy notifications pass along with the row.
	/// </summary>
	public int GetCOX()
	{
		return _xCo;
	}
	
	public int GetCOY()
	{
		return _yCo;
	}
	
	/// <summary>
	/// A colour-type change counts as movement as well.
	/// </summary>
	public bool IsMoving()
	{
		return _moving || _colorTypeChanging;
	}
	
	/// <summary>
	/// True from the moment DestroyMe marks the cube pending.
	/// </summary>
	public bool IsDestroying()
	{
		return _pendingDestroy;
	}
	
	/// <summary>
	/// A fall that has been queued but not started already counts as falling.
	/// </summary>
	public bool IsFalling()
	{
		return _falling || _pendingFall;
	}
	
	public int GetPrevX()
	{
		return _lastCOX;
	}
	
	public int GetPrevY()
	{
		return _lastCOY;
	}
	
	/// <summary>
	/// Plain flag accessors with no side effects; setting a flag here does not trigger any power.
	/// </summary>
	public bool PowerDestroyThisType
	{
		get
		{
			return _powerDestroyThisType;
		}
		set
		{
			_powerDestroyThisType = value;
		}
	}
	
	public bool PowerDestroyCross
	{
		get
		{
			return _powerDestroyCross;
		}
		set
		{
			_powerDestroyCross = value;
		}
	}
	
	public bool PowerDestroyColum
	{
		get
		{
			return _powerDestroyColum;
		}
		set
		{
			_powerDestroyColum = value;
		}
	}
	
	public bool PowerDestroyRow
	{
		get
		{
			return _powerDestroyRow;
		}
		set
		{
			_powerDestroyRow = value;
		}
	}
	
	public bool PowerBomb
	{
		get
		{
			return _powerBomb;
		}
		set
		{
			_powerBomb = value;
		}
	}
	
	public bool PowerBomb5
	{
		get
		{
			return _powerBomb5;
		}
		set
		{
			_powerBomb5 = value;
		}
	}
	
	/// <summary>
	/// Spawns the egg-grow star effect at the cube's world position, 0.1 nearer on z, without
	/// parenting it.
	/// </summary>
	public void DisplayCubeStarsEffect()
	{
		GameObject starGo = Instantiate(eggGrowStarPrefab) as GameObject;
		starGo.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-0.1f);
		starGo.transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	/// <summary>
	/// Fires the power gem at the cube's previous coordinates, then spawns a star burst and a bomb
	/// splash.
	/// </summary>
	public void TestInvokeBombPower()
	{
		GameEngine.GetInstance().InvokePowerGemEx(_lastCOX, _lastCOY, 1, this, -1);
		
		GameObject goBombPowerStarBurstPrefab = Instantiate(bombPowerStarBurstPrefab) as GameObject;
		goBombPowerStarBurstPrefab.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-0.1f);
		goBombPowerStarBurstPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
		
		{
			GameObject go = Instantiate(bombSplashPrefab) as GameObject;
			// The splash is parented to the cube's parent and placed at the cube's local position.
			// It is named "powerTag" and given TargetMatrix 3.
			go.transform.parent = transform.parent;
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.name = "powerTag";
			go.transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
			(go.GetComponent(typeof(BombPowerScript)) as BombPowerScript).TargetMatrix = 3;
		}
	}
}
