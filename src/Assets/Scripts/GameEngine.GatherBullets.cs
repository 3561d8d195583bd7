/*
 * Spawns the flying bullets that carry a cleared gatherable cube to the top banner, and handles a
 * few special-cube actions on the board. Each Birth* method first asks StageManager whether the
 * stage collects that kind of cube and returns if it does not; the UFO variant plays a destroy
 * effect instead. Otherwise it instantiates gatherCandyBulletPrefab over the cube and sets the
 * bullet's cube type. It then targets the first of the four banner slots whose gather type
 * matches, sets LeftFlag from xCo and styles the child sprite. GrowHoneyRandom sends up to three
 * honey bullets from one cell toward randomly picked cubes and counts them in FlyingHoneyNum. The
 * Grow*WithTarget helpers destroy at most one pumpkin, honey pot or washer at a cell, looking it
 * up in the reflection grids when _userCubesReflection is set.
 */
using System;
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Spawns one bowling gather bullet over the cube at cubePos; xCo only decides the LeftFlag
	/// side.
	/// </summary>
	public void BirthABowlingRandom(int xCo, int yCo, Vector3 cubePos)
	{
		// On stages that do not collect bowling cubes, nothing is instantiated and no state
		// changes.
		if(!StageManager.GetInstance().IsGatherBowling())
			return;
		// The prefab must carry a GatherCandyBulletScript and a child named "s" with a UISprite,
		// because both are fetched below without null checks.
		var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
		// The bullet is parented to the panel's parent, not to the panel, so it sits beside the
		// board rather than inside it. Unity's parent setter keeps the world pose, which is why
		// the position and scale are fixed up on the next lines.
		candyOnGo.transform.parent = this._gamePanel.transform.parent;
		candyOnGo.name = "GatherBowlingBullet";
		// The world position is set before the local z is touched, because cubePos is in world
		// space; reversing the two steps would discard the offset.
		candyOnGo.transform.position = cubePos;
		// Moves the bullet 10 units along negative local z and keeps x and y, e.g. a local (120,
		// -80, 0) becomes (120, -80, -10).
		candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
		// Reparenting with the world pose kept can leave a compensating scale, so the scale is
		// reset to one.
		candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// "as" yields null if the component is missing, and the assignments below would then
		// throw.
		GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// Checks the four banner slots in order and targets the first whose gather type is
		// bowling. For example, if slots 1 and 3 hold bread and bowling, _gatherFruit3 is used. If
		// no slot matches, this method leaves targetTransform as the prefab had it.
		if((int)CubeTypeDefine.CUBE_BOWLING == StageManager.GetInstance().GetGatherType(1))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if((int)CubeTypeDefine.CUBE_BOWLING == StageManager.GetInstance().GetGatherType(2))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if((int)CubeTypeDefine.CUBE_BOWLING == StageManager.GetInstance().GetGatherType(3))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if((int)CubeTypeDefine.CUBE_BOWLING == StageManager.GetInstance().GetGatherType(4))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		// The cube type is set whether or not a slot matched above.
		script.cubeType = (int)CubeTypeDefine.CUBE_BOWLING;
		// Columns below 4 give false and columns above 4 give true. Column 4 is a coin toss:
		// integer Random.Range(1, 3) returns 1 or 2, so LeftFlag is true half the time.
		if(xCo < 4)
			script.LeftFlag = false;
		else if(xCo == 4)
			script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		else 
			script.LeftFlag = true;
		// Looks up the child "s" by name; Find returns null if it is absent, and the chained call
		// would then throw.
		var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
		typeSprite.spriteName = "CubeBowling-Gather";
		// Depth 200 draws the icon above lower-depth NGUI widgets in the same panel.
		typeSprite.depth = 200;
	}

	/// <summary>
	/// Same flow as the bowling spawner, keyed to CUBE_WHEAT_BREAD for both the slot search and the
	/// bullet's cube type.
	/// </summary>
	public void BirthAPanRandom(int xCo, int yCo, Vector3 cubePos)
	{
		// The gate is IsGatherPan, while the search below looks for CUBE_WHEAT_BREAD; the two must
		// agree for a banner slot to be found.
		if(!StageManager.GetInstance().IsGatherPan())
			return;
		var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
		candyOnGo.transform.parent = this._gamePanel.transform.parent;
		candyOnGo.name = "CubePanGather";
		candyOnGo.transform.position = cubePos;
		candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
		candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// A stage that passes the pan gate but lists no CUBE_WHEAT_BREAD slot gets a bullet whose
		// target this method never sets.
		if((int)CubeTypeDefine.CUBE_WHEAT_BREAD == StageManager.GetInstance().GetGatherType(1))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if((int)CubeTypeDefine.CUBE_WHEAT_BREAD == StageManager.GetInstance().GetGatherType(2))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if((int)CubeTypeDefine.CUBE_WHEAT_BREAD == StageManager.GetInstance().GetGatherType(3))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if((int)CubeTypeDefine.CUBE_WHEAT_BREAD == StageManager.GetInstance().GetGatherType(4))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		script.cubeType = (int)CubeTypeDefine.CUBE_WHEAT_BREAD;
		if(xCo < 4)
			script.LeftFlag = false;
		else if(xCo == 4)
			script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		else 
			script.LeftFlag = true;
		var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
		// The sprite frame must exist in the atlas used by the "s" sprite.
		typeSprite.spriteName = "CubePanGather";
		typeSprite.depth = 200;
	}

	/// <summary>
	/// Bear spawner: gated by IsGatherBear, keyed to CUBE_BEAR, and showing CubeBearGather.
	/// </summary>
	public void BirthABearRandom(int xCo, int yCo, Vector3 cubePos)
	{
		if(!StageManager.GetInstance().IsGatherBear())
			return;
		var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
		candyOnGo.transform.parent = this._gamePanel.transform.parent;
		candyOnGo.name = "CubePanGather";
		candyOnGo.transform.position = cubePos;
		candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
		candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if((int)CubeTypeDefine.CUBE_BEAR == StageManager.GetInstance().GetGatherType(1))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if((int)CubeTypeDefine.CUBE_BEAR == StageManager.GetInstance().GetGatherType(2))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if((int)CubeTypeDefine.CUBE_BEAR == StageManager.GetInstance().GetGatherType(3))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if((int)CubeTypeDefine.CUBE_BEAR == StageManager.GetInstance().GetGatherType(4))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		// The type stored on the bullet matches the type used in the slot search above.
		script.cubeType = (int)CubeTypeDefine.CUBE_BEAR;
		if(xCo < 4)
			script.LeftFlag = false;
		else if(xCo == 4)
			script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		else 
			script.LeftFlag = true;
		var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
		typeSprite.spriteName = "CubeBearGather";
		typeSprite.depth = 200;
	}

	/// <summary>
	/// Windmill spawner keyed to CUBE_WINDMILL; its icon is the CubeWindmill-full frame.
	/// </summary>
	public void BirthAWindmillRandom(int xCo, int yCo, Vector3 cubePos, int cType)
	{
		if(!StageManager.GetInstance().IsGatherWindmill())
			return;
		var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
		candyOnGo.transform.parent = this._gamePanel.transform.parent;
		candyOnGo.name = "GatherWindmillBullet";
		candyOnGo.transform.position = cubePos;
		candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
		candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// Same first-match scan over banner slots 1 to 4.
		if((int)CubeTypeDefine.CUBE_WINDMILL == StageManager.GetInstance().GetGatherType(1))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if((int)CubeTypeDefine.CUBE_WINDMILL == StageManager.GetInstance().GetGatherType(2))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if((int)CubeTypeDefine.CUBE_WINDMILL == StageManager.GetInstance().GetGatherType(3))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if((int)CubeTypeDefine.CUBE_WINDMILL == StageManager.GetInstance().GetGatherType(4))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		script.cubeType = (int)CubeTypeDefine.CUBE_WINDMILL;
		if(xCo < 4)
			script.LeftFlag = false;
		else if(xCo == 4)
			script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		else 
			script.LeftFlag = true;
		var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
		typeSprite.spriteName = "CubeWindmill-full";
		typeSprite.depth = 200;
	}

	/// <summary>
	/// Piggy spawner keyed to CUBE_PIGGY, showing CubePiggyGather.
	/// </summary>
	public void BirthAPiggyBulletRandom(int xCo, int yCo, Vector3 cubePos)
	{
		if(!StageManager.GetInstance().IsGatherPiggy())
			return;
		var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
		candyOnGo.transform.parent = this._gamePanel.transform.parent;
		candyOnGo.name = "GatherPiggyBullet";
		candyOnGo.transform.position = cubePos;
		candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
		candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if((int)CubeTypeDefine.CUBE_PIGGY == StageManager.GetInstance().GetGatherType(1))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if((int)CubeTypeDefine.CUBE_PIGGY == StageManager.GetInstance().GetGatherType(2))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if((int)CubeTypeDefine.CUBE_PIGGY == StageManager.GetInstance().GetGatherType(3))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if((int)CubeTypeDefine.CUBE_PIGGY == StageManager.GetInstance().GetGatherType(4))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		script.cubeType = (int)CubeTypeDefine.CUBE_PIGGY;
		// Same column rule: below 4 gives false, 4 is random and above 4 gives true.
		if(xCo < 4)
			script.LeftFlag = false;
		else if(xCo == 4)
			script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		else 
			script.LeftFlag = true;
		var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
		typeSprite.spriteName = "CubePiggyGather";
		typeSprite.depth = 200;
	}

	/// <summary>
	/// Spread-ice bullets are keyed to CUBE_CAKE for the slot search and the cube type, while they
	/// show the CubeSpreadIce sprite.
	/// </summary>
	public void BirthASpreadIceBulletRandom(int xCo, int yCo, Vector3 cubePos)
	{
		if(!StageManager.GetInstance().IsGatherSpreadIce())
			return;
		var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
		candyOnGo.transform.parent = this._gamePanel.transform.parent;
		candyOnGo.name = "GatherSpreadIceBullet";
		candyOnGo.transform.position = cubePos;
		candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
		candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if((int)CubeTypeDefine.CUBE_CAKE == StageManager.GetInstance().GetGatherType(1))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if((int)CubeTypeDefine.CUBE_CAKE == StageManager.GetInstance().GetGatherType(2))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if((int)CubeTypeDefine.CUBE_CAKE == StageManager.GetInstance().GetGatherType(3))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if((int)CubeTypeDefine.CUBE_CAKE == StageManager.GetInstance().GetGatherType(4))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		// The bullet reports CUBE_CAKE, the same type the banner slot was matched on.
		script.cubeType = (int)CubeTypeDefine.CUBE_CAKE;
		if(xCo < 4)
			script.LeftFlag = false;
		else if(xCo == 4)
			script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		else 
			script.LeftFlag = true;
		var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
		typeSprite.spriteName = "CubeSpreadIce";
		typeSprite.depth = 200;
	}

	/// <summary>
	/// Foam spawner: the bullet always targets and reports CUBE_CANDY_NORMAL, and the cubeType
	/// argument only chooses the sprite frame.
	/// </summary>
	public void BirthAFoamBulletRandom(int xCo, int yCo, Vector3 cubePos, int cubeType)
	{
		if(!StageManager.GetInstance().IsGatherFoam())
			return;
		var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
		candyOnGo.transform.parent = this._gamePanel.transform.parent;
		candyOnGo.name = "GatherFoamBullet";
		candyOnGo.transform.position = cubePos;
		candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
		candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if((int)CubeTypeDefine.CUBE_CANDY_NORMAL == StageManager.GetInstance().GetGatherType(1))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if((int)CubeTypeDefine.CUBE_CANDY_NORMAL == StageManager.GetInstance().GetGatherType(2))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if((int)CubeTypeDefine.CUBE_CANDY_NORMAL == StageManager.GetInstance().GetGatherType(3))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if((int)CubeTypeDefine.CUBE_CANDY_NORMAL == StageManager.GetInstance().GetGatherType(4))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		// This is fixed and does not come from the cubeType parameter, so every foam bullet
		// reports the same type whichever foam colour it shows.
		script.cubeType = (int)CubeTypeDefine.CUBE_CANDY_NORMAL;
		if(xCo < 4)
			script.LeftFlag = false;
		else if(xCo == 4)
			script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		else 
			script.LeftFlag = true;
		var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
		// A cubeType of 0 maps to the "normal" frame; any other value is put into the name, e.g. 3
		// gives "CubeFoam_3_1".
		if(0 == cubeType)
			typeSprite.spriteName = "CubeFoam_normal_1";
		else
			typeSprite.spriteName = "CubeFoam_" + cubeType + "_1";
		typeSprite.depth = 200;
	}

	/// <summary>
	/// Fixed-foam spawner keyed to CUBE_FOAM_FIX, showing CubeFoam_Fix_1.
	/// </summary>
	public void BirthAFoamFixBulletRandom(int xCo, int yCo, Vector3 cubePos)
	{
		if(!StageManager.GetInstance().IsGatherFoamFix())
			return;
		var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
		candyOnGo.transform.parent = this._gamePanel.transform.parent;
		candyOnGo.name = "GatherFoamFixBullet";
		candyOnGo.transform.position = cubePos;
		candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
		candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if((int)CubeTypeDefine.CUBE_FOAM_FIX == StageManager.GetInstance().GetGatherType(1))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if((int)CubeTypeDefine.CUBE_FOAM_FIX == StageManager.GetInstance().GetGatherType(2))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if((int)CubeTypeDefine.CUBE_FOAM_FIX == StageManager.GetInstance().GetGatherType(3))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if((int)CubeTypeDefine.CUBE_FOAM_FIX == StageManager.GetInstance().GetGatherType(4))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		script.cubeType = (int)CubeTypeDefine.CUBE_FOAM_FIX;
		if(xCo < 4)
			script.LeftFlag = false;
		else if(xCo == 4)
			script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		else 
			script.LeftFlag = true;
		var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
		typeSprite.spriteName = "CubeFoam_Fix_1";
		typeSprite.depth = 200;
	}

	/// <summary>
	/// Super-block spawner: gated by IsGatherSuperBlock but keyed to CUBE_POWER for the slot search
	/// and cube type.
	/// </summary>
	public void BirthASuperBlockBulletRandom(int xCo, int yCo, Vector3 cubePos)
	{
		if(!StageManager.GetInstance().IsGatherSuperBlock())
			return;
		var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
		candyOnGo.transform.parent = this._gamePanel.transform.parent;
		candyOnGo.name = "GatherSuperBlockBullet";
		candyOnGo.transform.position = cubePos;
		candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
		candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if((int)CubeTypeDefine.CUBE_POWER == StageManager.GetInstance().GetGatherType(1))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if((int)CubeTypeDefine.CUBE_POWER == StageManager.GetInstance().GetGatherType(2))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if((int)CubeTypeDefine.CUBE_POWER == StageManager.GetInstance().GetGatherType(3))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if((int)CubeTypeDefine.CUBE_POWER == StageManager.GetInstance().GetGatherType(4))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		script.cubeType = (int)CubeTypeDefine.CUBE_POWER;
		if(xCo < 4)
			script.LeftFlag = false;
		else if(xCo == 4)
			script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		else 
			script.LeftFlag = true;
		var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
		typeSprite.spriteName = "CubeSuperPower" ;
		typeSprite.depth = 200;
	}

	/// <summary>
	/// Five-bomb spawner keyed to CUBE_POWER_BOMB_5, showing CubePowerBomb5.
	/// </summary>
	public void BirthABomb5BulletRandom(int xCo, int yCo, Vector3 cubePos)
	{
		if(!StageManager.GetInstance().IsGatherBomb5())
			return;
		var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
		candyOnGo.transform.parent = this._gamePanel.transform.parent;
		candyOnGo.name = "GatherBomb5Bullet";
		candyOnGo.transform.position = cubePos;
		candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
		candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if((int)CubeTypeDefine.CUBE_POWER_BOMB_5 == StageManager.GetInstance().GetGatherType(1))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if((int)CubeTypeDefine.CUBE_POWER_BOMB_5 == StageManager.GetInstance().GetGatherType(2))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if((int)CubeTypeDefine.CUBE_POWER_BOMB_5 == StageManager.GetInstance().GetGatherType(3))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if((int)CubeTypeDefine.CUBE_POWER_BOMB_5 == StageManager.GetInstance().GetGatherType(4))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		script.cubeType = (int)CubeTypeDefine.CUBE_POWER_BOMB_5;
		if(xCo < 4)
			script.LeftFlag = false;
		else if(xCo == 4)
			script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		else 
			script.LeftFlag = true;
		var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
		typeSprite.spriteName = "CubePowerBomb5";
		typeSprite.depth = 200;
	}

	/// <summary>
	/// The UFO spawner is the only spawner here that acts when the stage does not collect its type.
	/// </summary>
	public void BirthAUFOBulletRandom(int xCo, int yCo, Vector3 cubePos)
	{
		if(!StageManager.GetInstance().IsGatherUFO())
		{
			// When UFOs are not collected, the cleared cube still gets a destroy effect at cubePos
			// and no bullet is made.
			PlayUFODestroyEffect(cubePos);
			return;
		}
		var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
		candyOnGo.transform.parent = this._gamePanel.transform.parent;
		candyOnGo.name = "GatherUFOBullet";
		candyOnGo.transform.position = cubePos;
		candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
		candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if((int)CubeTypeDefine.CUBE_UFO == StageManager.GetInstance().GetGatherType(1))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if((int)CubeTypeDefine.CUBE_UFO == StageManager.GetInstance().GetGatherType(2))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if((int)CubeTypeDefine.CUBE_UFO == StageManager.GetInstance().GetGatherType(3))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if((int)CubeTypeDefine.CUBE_UFO == StageManager.GetInstance().GetGatherType(4))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		script.cubeType = (int)CubeTypeDefine.CUBE_UFO;
		if(xCo < 4)
			script.LeftFlag = false;
		else if(xCo == 4)
			script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		else 
			script.LeftFlag = true;
		var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
		typeSprite.spriteName = "CubeUFOGather";
		typeSprite.depth = 200;
	}

	/// <summary>
	/// Eggy spawner: gated by IsGatherEggy but keyed to CUBE_PINEAPPLE for the slot search and cube
	/// type.
	/// </summary>
	public void BirthAEggyBulletRandom(int xCo, int yCo, Vector3 cubePos)
	{
		if(!StageManager.GetInstance().IsGatherEggy())
			return;
		var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
		candyOnGo.transform.parent = this._gamePanel.transform.parent;
		candyOnGo.name = "GatherEggyBullet";
		candyOnGo.transform.position = cubePos;
		candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
		candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		if((int)CubeTypeDefine.CUBE_PINEAPPLE == StageManager.GetInstance().GetGatherType(1))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		else if((int)CubeTypeDefine.CUBE_PINEAPPLE == StageManager.GetInstance().GetGatherType(2))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		else if((int)CubeTypeDefine.CUBE_PINEAPPLE == StageManager.GetInstance().GetGatherType(3))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		else if((int)CubeTypeDefine.CUBE_PINEAPPLE == StageManager.GetInstance().GetGatherType(4))
			script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		script.cubeType = (int)CubeTypeDefine.CUBE_PINEAPPLE;
		if(xCo < 4)
			script.LeftFlag = false;
		else if(xCo == 4)
			script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		else 
			script.LeftFlag = true;
		var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
		typeSprite.spriteName = "CubeEggy-4";
		// MakePixelPerfect resizes the sprite to the native size of the CubeEggy-4 frame, so it
		// has to run after spriteName is set. The other spawners keep the prefab's sprite size.
		typeSprite.MakePixelPerfect();
		typeSprite.depth = 200;
	}

	/// <summary>
	/// Spawns count ball bullets from the same cube; a count of 0 or less spawns none.
	/// </summary>
	public void BirthBallBulletRandom(int xCo, int yCo, Vector3 cubePos, int count, int cType)
	{
		if(!StageManager.GetInstance().IsGatherBall())
			return;
		// Each pass repeats the full setup, so all bullets start at the same spot and share a
		// target. With xCo equal to 4, each bullet draws its own LeftFlag, so three bullets may
		// split two one way and one the other.
		for(int i = 0; i < count; ++i)
		{
			var candyOnGo = Instantiate(gatherCandyBulletPrefab) as GameObject;
			candyOnGo.transform.parent = this._gamePanel.transform.parent;
			candyOnGo.name = "GatherBallBullet";
			candyOnGo.transform.position = cubePos;
			candyOnGo.transform.localPosition = new Vector3(candyOnGo.transform.localPosition.x, candyOnGo.transform.localPosition.y, candyOnGo.transform.localPosition.z - 10);
			candyOnGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			GatherCandyBulletScript script = candyOnGo.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
			if((int)CubeTypeDefine.CUBE_BALL == StageManager.GetInstance().GetGatherType(1))
				script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
			else if((int)CubeTypeDefine.CUBE_BALL == StageManager.GetInstance().GetGatherType(2))
				script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			else if((int)CubeTypeDefine.CUBE_BALL == StageManager.GetInstance().GetGatherType(3))
				script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
			else if((int)CubeTypeDefine.CUBE_BALL == StageManager.GetInstance().GetGatherType(4))
				script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
			script.cubeType = (int)CubeTypeDefine.CUBE_BALL;
			// Output is set to 1 on every ball bullet; no other spawner here assigns Output.
			script.Output = 1;
			if(xCo < 4)
				script.LeftFlag = false;
			else if(xCo == 4)
				script.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
			else 
				script.LeftFlag = true;
			// The sprite lookup is per bullet, since each pass instantiates a fresh prefab copy.
			var typeSprite = (candyOnGo.transform.Find("s").gameObject.GetComponent(typeof(UISprite)) as UISprite);
			typeSprite.spriteName = "CubeBallGather";
			typeSprite.depth = 200;
		}
	}

	/// <summary>
	/// Fires honey bullets from cell (xCo, yCo) toward cubes picked by GetARandomFruitForHoney.
	/// </summary>
	public void GrowHoneyRandom(int xCo, int yCo)
	{
		// These are three attempts, not three guaranteed bullets: an attempt whose picked cell
		// holds no cube is skipped, so zero to three bullets are made.
		for(int i = 0; i < 3; ++i)
		{
			int colTemp, rowTemp;
			// The picker returns its cell through out parameters, and the result indexes
			// cubesScriptReflection as [colTemp, rowTemp].
			GetARandomFruitForHoney(out colTemp, out rowTemp);
			GameCube cubeTarget = cubesScriptReflection[colTemp, rowTemp];
			if(cubeTarget == null)
				continue;

			// make bullet
			var bulletOnGo = Instantiate(honeyBulletPrefab) as GameObject;
			// Unlike the gather bullets, honey bullets live inside _gamePanel and use panel-local
			// coordinates from GetCubePosition, so they start over the source cell.
			bulletOnGo.transform.parent = this._gamePanel.transform;
			bulletOnGo.transform.localPosition = GetCubePosition(xCo, yCo);
			// Same 10-unit negative local z offset as the gather bullets, applied after the cell
			// position.
			bulletOnGo.transform.localPosition = new Vector3(bulletOnGo.transform.localPosition.x, bulletOnGo.transform.localPosition.y, bulletOnGo.transform.localPosition.z - 10);
			// The honey prefab must carry a HoneyBulletScript, or the calls below throw.
			HoneyBulletScript script = bulletOnGo.GetComponent(typeof(HoneyBulletScript)) as HoneyBulletScript;
			script.SetBulletType((int)CubeTypeDefine.CUBE_HONEY);
			// The target is the GameCube script already checked for null above.
			script.SetTargetCube(cubeTarget);
			// Counts only bullets that were actually spawned, since skipped attempts never reach
			// this line. The counter is reached through GetInstance() rather than this.
			GetInstance().FlyingHoneyNum++;
		}
	}

	/// <summary>
	/// Destroys the cube at (xCo, yCo) if it is a pumpkin; does nothing unless the reflection grids
	/// are in use.
	/// </summary>
	private void GrowPumpkinWithTarget(int xCo, int yCo)
	{
		// This helper has no lookup other than the reflection grids, so it returns when they are
		// off.
		if(!_userCubesReflection)
			return;
		// xCo is bounded by row and yCo by colum, e.g. with row 9, xCo 9 is rejected and 8 passes.
		if(xCo < 0 || xCo >= row)
			return;
		if(yCo < 0 || yCo >= colum)
			return;
		// A cell counts as occupied only if its type entry is positive and a GameCube script is
		// stored there.
		if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
		{
			GameCube cubeTarget = cubesScriptReflection[xCo, yCo];
			if(cubeTarget.IsPumpkinCube())
			{
				// Only a pumpkin is destroyed; any other cube at the cell is left alone.
				cubeTarget.DestroyMeByPower(false);
			}
		}
	}

	/// <summary>
	/// Same lookup as the pumpkin helper, but it destroys a honey pot.
	/// </summary>
	private void GrowHoneyPotWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
			return;
		if(xCo < 0 || xCo >= row)
			return;
		if(yCo < 0 || yCo >= colum)
			return;
		// A positive type and a stored script are both needed before the cube is used.
		if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
		{
			GameCube cubeTarget = cubesScriptReflection[xCo, yCo];
			if(cubeTarget.IsHoneyPotCube())
			{
				// Any cube that is not a honey pot is left untouched.
				cubeTarget.DestroyMeByPower(false);
			}
		}
	}

	/// <summary>
	/// Destroys a washer at (xCo, yCo), using the reflection grids when they are enabled and
	/// otherwise scanning allCubes by each cube's previous position.
	/// </summary>
	private void GrowWasherWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			// In the fallback scan every object in allCubes must carry a GameCube, or GetComponent
			// yields null and the position check throws.
			foreach(GameObject go in allCubes)
			{
				var cubeTarget = go.GetComponent(typeof(GameCube)) as GameCube;
				// Compares against GetPrevX and GetPrevY, so the coordinates are matched to where
				// the cube was before its last move, not to its current cell.
				if(cubeTarget.GetPrevX() == xCo && cubeTarget.GetPrevY() == yCo)
				{
					if(cubeTarget.IsWasherCube())
					{
						cubeTarget.DestroyMeByPower(false);
						// Stops after the first washer destroyed at that position; a non-washer at
						// the same coordinates does not end the scan.
						break;
					}
				}
			}
		}
		else
		{
			// The grid path uses the same bounds and occupancy checks as the pumpkin and honey pot
			// helpers.
			if(xCo < 0 || xCo >= row)
				return;
			if(yCo < 0 || yCo >= colum)
				return;
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube cubeTarget = cubesScriptReflection[xCo, yCo];
				if(cubeTarget.IsWasherCube())
				{
					// Only a washer at the cell is destroyed.
					cubeTarget.DestroyMeByPower(false);
				}
			}
		}
	}
}
