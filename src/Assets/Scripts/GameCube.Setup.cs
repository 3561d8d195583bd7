/*
 * Builds the visible layers of one board cube when Unity starts the component: it resets the
 * cube's state flags, caches two child sprites from the prefab, and then adds extra sprites chosen
 * by the numeric _type and by each special-cube predicate. Each extra sprite is cloned from
 * FruitChainPrefab, or from SliderSpritePrefab for the bear bar fills, parented to this cube, and
 * given a fixed scale, position and NGUI depth. For most of them the starting local position or
 * rotation is saved in a field of the partial class, and these saved values and sprite references
 * are the state that other parts of GameCube share. Placement for the bear, pan and bowling layers
 * is measured from the tile centre, using tileWidth and tileHeight from the GameEngine singleton.
 */
using System;
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
    /// <summary>
    /// Unity calls Start once, before the component's first Update. Fields set here hold these
    /// values only from then on, so code that touches the cube earlier in the same frame, such as
    /// right after Instantiate, still sees their previous values.
    /// </summary>
    private void Start()
	{
		// The speed is copied once from the engine, so a later change on the engine side does not
		// reach a cube that has already started.
		this._moveSpeed = GameEngine.GetInstance().GetCubeMoveSpeed();
		// Every lifecycle flag is forced to false whatever it held before, so a new cube starts
		// with no pending fall or destroy and no animation in progress.
		this._pendingDestroy = false;
		this._pendingFall = false;
		this._falling = false;
		this._destroying = false;
		this._fallingClear = false;
		// Needs a direct child named "Background" that carries a UISprite. If the child is
		// missing, Find returns null and GetComponent throws; if only the component is missing,
		// the as-cast gives null and the next line throws.
		this._cubeBackgroundSprite = (transform.Find("Background").GetComponent(typeof(UISprite)) as UISprite);
		// The rotation is captured before any animation can turn the background, so it can later
		// be restored to this value.
		this.origRotation = this._cubeBackgroundSprite.transform.localRotation;
		this._press = false;
		// This is the cube's own local position at start, not the background sprite's position.
		this._sniffOriPosition = transform.localPosition;
		// Same lookup pattern as Background: needs a child named "numOutput" with a UISprite.
		this._outputNumSprite = (transform.Find("numOutput").GetComponent(typeof(UISprite)) as UISprite);
		// OutputNum and PendingOutput both begin at 1; whatever their setters do runs at this
		// point.
		this.OutputNum = 1;
		this.PendingOutput = 1;
		this._selected = false;
		this._selectedType = 0;
		this._focus = false;
		// The test label is built only when the testCube flag is set on the component.
		if (this.testCube)
		{
			this.InitTestLabel();
		}
		// The six _type checks are separate ifs, but each tests equality, so at most one of them
		// runs. Any _type outside 1 to 6 adds none of these layers. Types 1 and 5 get a background
		// and a foreground; types 2, 3, 4 and 6 also get a tail layer.
		if (this._type == 1)
		{
			// Assigning transform.parent keeps the clone's world placement, so the explicit
			// localScale and localPosition set below are what centre the sprite on the cube at 80
			// by 80.
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeBgSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			// Sprite names are built from the type number and a suffix: -b for background, -t for
			// tail, -f for foreground.
			this._cubeBgSprite.spriteName = "Cube1-b";
			this._cubeBgSprite.depth = 14;
			this._cubeBgSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeBgSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			// The position is saved right after it was set to zero, so the stored original is
			// always (0,0,0). The stored rotation is whatever the clone has after parenting.
			this._cubeBgOrigPostion = this._cubeBgSprite.transform.localPosition;
			this._cubeBgOrigRotation = this._cubeBgSprite.transform.localRotation;
			// The local gameObject variable is reused for the next clone; the previous sprite
			// stays reachable through its field.
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeFgSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeFgSprite.spriteName = "Cube1-f";
			// For type 1 the foreground uses the same depth 14 as the background, unlike types 2,
			// 3, 4 and 6, which raise it to 16.
			this._cubeFgSprite.depth = 14;
			this._cubeFgSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeFgSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeFgOrigPostion = this._cubeFgSprite.transform.localPosition;
			this._cubeFgOrigRotation = this._cubeFgSprite.transform.localRotation;
		}
		if (this._type == 2)
		{
			// Type 2 adds a tail sprite between background and foreground, all centred at the cube
			// origin.
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeBgSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeBgSprite.spriteName = "Cube2-b";
			this._cubeBgSprite.depth = 14;
			this._cubeBgSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeBgSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeBgOrigPostion = this._cubeBgSprite.transform.localPosition;
			this._cubeBgOrigRotation = this._cubeBgSprite.transform.localRotation;
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			// The tail sprite sits at depth 14, the same as the background, and below the
			// foreground at 16.
			this._cubeTailSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeTailSprite.spriteName = "Cube2-t";
			this._cubeTailSprite.depth = 14;
			this._cubeTailSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeTailSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeTailOrigPostion = this._cubeTailSprite.transform.localPosition;
			this._cubeTailOrigRotation = this._cubeTailSprite.transform.localRotation;
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeFgSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeFgSprite.spriteName = "Cube2-f";
			// Depth 16 puts the foreground above both the background and the tail, which use 14.
			this._cubeFgSprite.depth = 16;
			this._cubeFgSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeFgSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeFgOrigPostion = this._cubeFgSprite.transform.localPosition;
			this._cubeFgOrigRotation = this._cubeFgSprite.transform.localRotation;
		}
		if (this._type == 3)
		{
			// Type 3 uses the same three-layer layout as type 2, with its own sprite names.
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeBgSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeBgSprite.spriteName = "Cube3-b";
			this._cubeBgSprite.depth = 14;
			this._cubeBgSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeBgSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeBgOrigPostion = this._cubeBgSprite.transform.localPosition;
			this._cubeBgOrigRotation = this._cubeBgSprite.transform.localRotation;
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeTailSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeTailSprite.spriteName = "Cube3-t";
			this._cubeTailSprite.depth = 14;
			this._cubeTailSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeTailSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeTailOrigPostion = this._cubeTailSprite.transform.localPosition;
			this._cubeTailOrigRotation = this._cubeTailSprite.transform.localRotation;
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeFgSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeFgSprite.spriteName = "Cube3-f";
			this._cubeFgSprite.depth = 16;
			this._cubeFgSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeFgSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeFgOrigPostion = this._cubeFgSprite.transform.localPosition;
			this._cubeFgOrigRotation = this._cubeFgSprite.transform.localRotation;
		}
		if (this._type == 4)
		{
			// Type 4 uses the same three-layer layout as types 2 and 3.
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeBgSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeBgSprite.spriteName = "Cube4-b";
			this._cubeBgSprite.depth = 14;
			this._cubeBgSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeBgSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeBgOrigPostion = this._cubeBgSprite.transform.localPosition;
			this._cubeBgOrigRotation = this._cubeBgSprite.transform.localRotation;
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeTailSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeTailSprite.spriteName = "Cube4-t";
			this._cubeTailSprite.depth = 14;
			this._cubeTailSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeTailSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeTailOrigPostion = this._cubeTailSprite.transform.localPosition;
			this._cubeTailOrigRotation = this._cubeTailSprite.transform.localRotation;
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeFgSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeFgSprite.spriteName = "Cube4-f";
			this._cubeFgSprite.depth = 16;
			this._cubeFgSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeFgSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeFgOrigPostion = this._cubeFgSprite.transform.localPosition;
			this._cubeFgOrigRotation = this._cubeFgSprite.transform.localRotation;
		}
		if (this._type == 5)
		{
			// Type 5 follows type 1: two layers, both at depth 14, and no tail sprite.
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeBgSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeBgSprite.spriteName = "Cube5-b";
			this._cubeBgSprite.depth = 14;
			this._cubeBgSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeBgSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeBgOrigPostion = this._cubeBgSprite.transform.localPosition;
			this._cubeBgOrigRotation = this._cubeBgSprite.transform.localRotation;
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeFgSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeFgSprite.spriteName = "Cube5-f";
			this._cubeFgSprite.depth = 14;
			this._cubeFgSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeFgSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeFgOrigPostion = this._cubeFgSprite.transform.localPosition;
			this._cubeFgOrigRotation = this._cubeFgSprite.transform.localRotation;
		}
		if (this._type == 6)
		{
			// Type 6 uses the same three-layer layout as types 2, 3 and 4.
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeBgSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeBgSprite.spriteName = "Cube6-b";
			this._cubeBgSprite.depth = 14;
			this._cubeBgSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeBgSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeBgOrigPostion = this._cubeBgSprite.transform.localPosition;
			this._cubeBgOrigRotation = this._cubeBgSprite.transform.localRotation;
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeTailSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeTailSprite.spriteName = "Cube6-t";
			this._cubeTailSprite.depth = 14;
			this._cubeTailSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeTailSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeTailOrigPostion = this._cubeTailSprite.transform.localPosition;
			this._cubeTailOrigRotation = this._cubeTailSprite.transform.localRotation;
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._cubeFgSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._cubeFgSprite.spriteName = "Cube6-f";
			this._cubeFgSprite.depth = 16;
			this._cubeFgSprite.transform.localScale = new Vector3(80f, 80f, 1f);
			this._cubeFgSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._cubeFgOrigPostion = this._cubeFgSprite.transform.localPosition;
			this._cubeFgOrigRotation = this._cubeFgSprite.transform.localRotation;
		}
		// Builds four stacked life bars, each made of a background strip and a fill strip of 140
		// by 10. Bar k, for k from 1 to 4, sits at y = tileHeight/2 - 76 + 10k. That gives offsets
		// of -66, -56, -46 and -36 from the tile's half-height, so bar 1 is lowest and bar 4 is
		// highest.
		if (this.IsBearCube())
		{
			int barOffsetY = -76;
			int barSpacing = 10;
			int barWidth = 140;
			int barHeight = 10;
			// The bear's original position comes from the Background sprite, not from the cube
			// transform.
			this._bearOrigPosition = this._cubeBackgroundSprite.transform.localPosition;
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			// The background strip is switched to the Filled sprite type before its other
			// properties are set.
			this._bearLifeBarBg_1 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._bearLifeBarBg_1.type = UISprite.Type.Filled;
			this._bearLifeBarBg_1.spriteName = "CubeBear_Bg";
			this._bearLifeBarBg_1.depth = 16;
			this._bearLifeBarBg_1.transform.localScale = new Vector3((float)barWidth, (float)barHeight, 1f);
			// Worked example: if tileHeight is 80, bar 1 is at y = 40 - 76 + 10 = -26, and x is
			// always tileWidth/2.
			this._bearLifeBarBg_1.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 0f, GameEngine.GetInstance().tileHeight / 2f + (float)barOffsetY + (float)barSpacing, 0f);
			// The fill strips are cloned from SliderSpritePrefab instead of FruitChainPrefab, and
			// use depth 17 so they draw over their background at 16.
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.SliderSpritePrefab);
			gameObject.transform.parent = transform;
			this._bearLifeBarFg_1 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._bearLifeBarFg_1.spriteName = "CubeBear_Fg_1";
			this._bearLifeBarFg_1.depth = 17;
			this._bearLifeBarFg_1.transform.localScale = new Vector3((float)barWidth, (float)barHeight, 1f);
			this._bearLifeBarFg_1.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 0f, GameEngine.GetInstance().tileHeight / 2f + (float)barOffsetY + (float)barSpacing, 0f);
			this._bearLifeBarFg_1.fillAmount = 1f;
			// Bar 2 repeats the same pair one spacing higher, using barSpacing times 2.
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._bearLifeBarBg_2 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._bearLifeBarBg_2.type = UISprite.Type.Filled;
			this._bearLifeBarBg_2.spriteName = "CubeBear_Bg";
			this._bearLifeBarBg_2.depth = 16;
			this._bearLifeBarBg_2.transform.localScale = new Vector3((float)barWidth, (float)barHeight, 1f);
			this._bearLifeBarBg_2.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 0f, GameEngine.GetInstance().tileHeight / 2f + (float)barOffsetY + (float)(barSpacing * 2), 0f);
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.SliderSpritePrefab);
			gameObject.transform.parent = transform;
			this._bearLifeBarFg_2 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._bearLifeBarFg_2.spriteName = "CubeBear_Fg_2";
			this._bearLifeBarFg_2.depth = 17;
			this._bearLifeBarFg_2.transform.localScale = new Vector3((float)barWidth, (float)barHeight, 1f);
			this._bearLifeBarFg_2.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 0f, GameEngine.GetInstance().tileHeight / 2f + (float)barOffsetY + (float)(barSpacing * 2), 0f);
			this._bearLifeBarFg_2.fillAmount = 2f;
			// Bar 3 uses barSpacing times 3, which puts it 30 units above bar 1's base offset of
			// -76.
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._bearLifeBarBg_3 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._bearLifeBarBg_3.type = UISprite.Type.Filled;
			this._bearLifeBarBg_3.spriteName = "CubeBear_Bg";
			this._bearLifeBarBg_3.depth = 16;
			this._bearLifeBarBg_3.transform.localScale = new Vector3((float)barWidth, (float)barHeight, 1f);
			this._bearLifeBarBg_3.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 0f, GameEngine.GetInstance().tileHeight / 2f + (float)barOffsetY + (float)(barSpacing * 3), 0f);
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.SliderSpritePrefab);
			gameObject.transform.parent = transform;
			this._bearLifeBarFg_3 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._bearLifeBarFg_3.spriteName = "CubeBear_Fg_3";
			this._bearLifeBarFg_3.depth = 17;
			this._bearLifeBarFg_3.transform.localScale = new Vector3((float)barWidth, (float)barHeight, 1f);
			this._bearLifeBarFg_3.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 0f, GameEngine.GetInstance().tileHeight / 2f + (float)barOffsetY + (float)(barSpacing * 3), 0f);
			this._bearLifeBarFg_3.fillAmount = 3f;
			// Bar 4 is the top bar, at barSpacing times 4.
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._bearLifeBarBg_4 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._bearLifeBarBg_4.type = UISprite.Type.Filled;
			this._bearLifeBarBg_4.spriteName = "CubeBear_Bg";
			this._bearLifeBarBg_4.depth = 16;
			this._bearLifeBarBg_4.transform.localScale = new Vector3((float)barWidth, (float)barHeight, 1f);
			this._bearLifeBarBg_4.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 0f, GameEngine.GetInstance().tileHeight / 2f + (float)barOffsetY + (float)(barSpacing * 4), 0f);
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.SliderSpritePrefab);
			gameObject.transform.parent = transform;
			this._bearLifeBarFg_4 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._bearLifeBarFg_4.spriteName = "CubeBear_Fg_4";
			this._bearLifeBarFg_4.depth = 17;
			this._bearLifeBarFg_4.transform.localScale = new Vector3((float)barWidth, (float)barHeight, 1f);
			this._bearLifeBarFg_4.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 0f, GameEngine.GetInstance().tileHeight / 2f + (float)barOffsetY + (float)(barSpacing * 4), 0f);
			this._bearLifeBarFg_4.fillAmount = 4f;
		}
		// Builds six pan sprites and records where each one and the pan background start.
		if (this.IsPanCube())
		{
			this._panSprites = new UISprite[6];
			this._panBallOrigPosition = new Vector3[6];
			// As with the bear, the pan's origin is read from the Background sprite's local
			// position.
			this._panOrigPosition = this._cubeBackgroundSprite.transform.localPosition;
			int baseDepth = 16;
			int baseOffsetY = 0;
			// Because baseOffsetY and stepY are both 0, the term i * stepY is always 0. All six
			// sprites share the position (tileWidth/2, tileHeight/2) and differ only in sprite
			// name and depth.
			int stepY = 0;
			for (int i = 0; i < 6; i++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
				gameObject.transform.parent = transform;
				this._panSprites[i] = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
				// Setting name on the component renames its GameObject, so the clones are named
				// CubePan-s1 through CubePan-s6, the same as their sprite names.
				this._panSprites[i].name = "CubePan-s" + (i + 1);
				this._panSprites[i].spriteName = "CubePan-s" + (i + 1);
				// Each pan sprite is scaled to twice the tile size in both directions.
				this._panSprites[i].transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * 2f, GameEngine.GetInstance().tileHeight * 2f, 1f);
				this._panSprites[i].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 0f, GameEngine.GetInstance().tileHeight / 2f + (float)baseOffsetY + (float)(i * stepY), 0f);
				// Depths run from 16 for i = 0 to 21 for i = 5, so higher-numbered layers draw
				// above lower ones.
				this._panSprites[i].depth = baseDepth + i;
				this._panSprites[i].pivot = UIWidget.Pivot.Bottom;
				// The original position is saved after the pivot is changed to Bottom, so it
				// records the value as it stands at that point.
				this._panBallOrigPosition[i] = this._panSprites[i].transform.localPosition;
			}
		}
		// Builds ten bowling balls arranged as a pin triangle, and saves each ball's starting
		// position.
		if (this.IsBowlingCube())
		{
			this._bowlingBallSprites = new UISprite[10];
			this._bowlingBallOrigPosition = new Vector3[10];
			// The bowling origin is again taken from the Background sprite, not from the cube
			// transform.
			this._bowlingOrigPosition = this._cubeBackgroundSprite.transform.localPosition;
			for (int j = 0; j < 10; j++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
				gameObject.transform.parent = transform;
				this._bowlingBallSprites[j] = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
				this._bowlingBallSprites[j].name = "BowlingBall-" + (j + 1);
				this._bowlingBallSprites[j].spriteName = "CubeBowling-Ball";
				// No explicit scale is set for the balls. MakePixelPerfect sizes each ball from
				// its sprite's own pixel size instead.
				this._bowlingBallSprites[j].MakePixelPerfect();
				// Indices map to rows of 1, 2, 3 and 4 balls. Each row is 10 units higher than the
				// one before (-3.5, 6.5, 16.5, 26.5), and balls within a row are about 14.83 units
				// apart horizontally. Depth drops by one per row, so lower, nearer rows cover the
				// rows behind them.
				switch (j)
				{
				case 0:
					// Ball 0 is the single front ball: lowest y and highest depth, 19.
					this._bowlingBallSprites[j].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 0f, GameEngine.GetInstance().tileHeight / 2f + -3.5f, 0f);
					this._bowlingBallSprites[j].depth = 19;
					break;
				case 1:
					// Cases 1 and 2 form the second row, mirrored at x = ±14.83.
					this._bowlingBallSprites[j].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + -14.83f, GameEngine.GetInstance().tileHeight / 2f + 6.5f, 0f);
					this._bowlingBallSprites[j].depth = 18;
					break;
				case 2:
					this._bowlingBallSprites[j].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 14.83f, GameEngine.GetInstance().tileHeight / 2f + 6.5f, 0f);
					this._bowlingBallSprites[j].depth = 18;
					break;
				case 3:
					// Cases 3, 4 and 5 form the third row at x = -29.67, +29.67 and 0, which is
					// two spacings each side of centre plus the centre itself.
					this._bowlingBallSprites[j].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + -29.67f, GameEngine.GetInstance().tileHeight / 2f + 16.5f, 0f);
					this._bowlingBallSprites[j].depth = 17;
					break;
				case 4:
					this._bowlingBallSprites[j].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 29.67f, GameEngine.GetInstance().tileHeight / 2f + 16.5f, 0f);
					this._bowlingBallSprites[j].depth = 17;
					break;
				case 5:
					this._bowlingBallSprites[j].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 0f, GameEngine.GetInstance().tileHeight / 2f + 16.5f, 0f);
					this._bowlingBallSprites[j].depth = 17;
					break;
				case 6:
					// Cases 6 to 9 form the back row: the outer pair at ±44.5 and the inner pair,
					// cases 8 and 9, at ±14.83.
					this._bowlingBallSprites[j].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + -44.5f, GameEngine.GetInstance().tileHeight / 2f + 26.5f, 0f);
					this._bowlingBallSprites[j].depth = 16;
					break;
				case 7:
					this._bowlingBallSprites[j].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 44.5f, GameEngine.GetInstance().tileHeight / 2f + 26.5f, 0f);
					this._bowlingBallSprites[j].depth = 16;
					break;
				case 8:
					this._bowlingBallSprites[j].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + 14.83f, GameEngine.GetInstance().tileHeight / 2f + 26.5f, 0f);
					this._bowlingBallSprites[j].depth = 16;
					break;
				case 9:
					this._bowlingBallSprites[j].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2f + -14.83f, GameEngine.GetInstance().tileHeight / 2f + 26.5f, 0f);
					this._bowlingBallSprites[j].depth = 16;
					break;
				}
				this._bowlingBallSprites[j].pivot = UIWidget.Pivot.Bottom;
				// This single rotation field is overwritten on every pass, so after the loop it
				// holds the rotation of the ball with j = 9.
				this._bowlingBallOrigRotation = this._bowlingBallSprites[j].transform.localRotation;
				this._bowlingBallOrigPosition[j] = this._bowlingBallSprites[j].transform.localPosition;
			}
		}
		// The washer cover is one 30 by 30 sprite placed slightly left of and below the cube
		// centre, at (-9.5, -1).
		if (this.IsWasherCube())
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._washerSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._washerSprite.spriteName = "CubeWasherCover";
			this._washerSprite.depth = 16;
			this._washerSprite.transform.localScale = new Vector3(30f, 30f, 1f);
			this._washerSprite.transform.localPosition = new Vector3(-9.5f, -1f, 0f);
			// Only the cover's rotation is saved; its position is not recorded.
			this._washerOrigRotation = this._washerSprite.transform.localRotation;
		}
		// This call runs for every cube, unlike the guarded blocks around it.
		this.InitPiggyAnimSprite();
		// The ball-spot sprite is created at 30 by 30, and its rotation is saved before its scale
		// is cut down.
		if (this.IsBallSpotCube())
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._ballSpotSprite = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._ballSpotSprite.spriteName = "CubeBallSpotFire";
			this._ballSpotSprite.depth = 16;
			this._ballSpotSprite.transform.localScale = new Vector3(30f, 30f, 1f);
			this._ballSpotSprite.transform.localPosition = new Vector3(25f, 17f, 0f);
			this._ballSpotOrigRotation = this._ballSpotSprite.transform.localRotation;
			// This 10 by 10 scale replaces the 30 by 30 set a few lines above, so the sprite is
			// small when ScaleTweenComplete is called.
			this._ballSpotSprite.transform.localScale = new Vector3(10f, 10f, 1f);
			this.ScaleTweenComplete();
		}
		// Builds the eggy pot: a 72 by 72 pot background plus three 30 by 30 egg sprites that all
		// start with the same sprite name.
		if (this.IsEggyPotCube())
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._eggyPotBg = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._eggyPotBg.spriteName = "CubeEggyPotBg";
			// Depth 13 puts the pot background below the eggs at 14, and below the type layers,
			// which start at 14.
			this._eggyPotBg.depth = 13;
			this._eggyPotBg.transform.localScale = new Vector3(72f, 72f, 1f);
			this._eggyPotBg.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._eggyEgg1 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._eggyEgg1.spriteName = "CubeEggy-1";
			this._eggyEgg1.depth = 14;
			this._eggyEgg1.transform.localScale = new Vector3(30f, 30f, 1f);
			// The three eggs form a triangle: left at (-15, -1), right at (15, -1), and centre-low
			// at (0, -9). Each start position is saved right after it is set.
			this._eggyEgg1.transform.localPosition = new Vector3(-15f, -1f, 0f);
			this._eggyEggOrigPosition1 = this._eggyEgg1.transform.localPosition;
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._eggyEgg2 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._eggyEgg2.spriteName = "CubeEggy-1";
			this._eggyEgg2.depth = 14;
			this._eggyEgg2.transform.localScale = new Vector3(30f, 30f, 1f);
			this._eggyEgg2.transform.localPosition = new Vector3(15f, -1f, 0f);
			this._eggyEggOrigPosition2 = this._eggyEgg2.transform.localPosition;
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = transform;
			this._eggyEgg3 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._eggyEgg3.spriteName = "CubeEggy-1";
			this._eggyEgg3.depth = 14;
			this._eggyEgg3.transform.localScale = new Vector3(30f, 30f, 1f);
			this._eggyEgg3.transform.localPosition = new Vector3(0f, -9f, 0f);
			this._eggyEggOrigPosition3 = this._eggyEgg3.transform.localPosition;
			// The animation update is called only after all three egg sprites and their saved
			// positions exist.
			this.UpdateEggyPotAnim();
		}
		// The windmill sections are grouped under a wrapper object, so they can be moved or turned
		// together through the wrapper.
		if (this.IsWindmillCube())
		{
			// The new wrapper is parented to the cube with zero local offset and unit scale. Its
			// children therefore follow only the cube's own transform until the wrapper is
			// changed.
			this._windmillWrapperObj = new GameObject();
			this._windmillWrapperObj.transform.parent = transform;
			this._windmillWrapperObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._windmillWrapperObj.transform.localScale = new Vector3(1f, 1f, 1f);
			// _windmillSec6Flag is set to true only when WindmillSecNum is exactly 5; otherwise
			// this method leaves it as it was.
			if (this.WindmillSecNum == 5)
			{
				this._windmillSec6Flag = true;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			// Each section sprite is parented to the wrapper, not to the cube, so turning the
			// wrapper turns every section.
			gameObject.transform.parent = this._windmillWrapperObj.transform;
			this._windmillSec1 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._windmillSec1.spriteName = "CubeWindmill-s1";
			this._windmillSec1.depth = 17;
			this._windmillSec1.transform.localScale = new Vector3(72f, 72f, 1f);
			this._windmillSec1.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = this._windmillWrapperObj.transform;
			this._windmillSec6 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._windmillSec6.spriteName = "CubeWindmill-s6";
			this._windmillSec6.depth = 18;
			this._windmillSec6.transform.localScale = new Vector3(72f, 72f, 1f);
			this._windmillSec6.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = this._windmillWrapperObj.transform;
			this._windmillSec2 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._windmillSec2.spriteName = "CubeWindmill-s2";
			this._windmillSec2.depth = 19;
			this._windmillSec2.transform.localScale = new Vector3(72f, 72f, 1f);
			this._windmillSec2.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = this._windmillWrapperObj.transform;
			this._windmillSec3 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._windmillSec3.spriteName = "CubeWindmill-s3";
			this._windmillSec3.depth = 20;
			this._windmillSec3.transform.localScale = new Vector3(72f, 72f, 1f);
			this._windmillSec3.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = this._windmillWrapperObj.transform;
			this._windmillSec4 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._windmillSec4.spriteName = "CubeWindmill-s4";
			this._windmillSec4.depth = 21;
			this._windmillSec4.transform.localScale = new Vector3(72f, 72f, 1f);
			this._windmillSec4.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = this._windmillWrapperObj.transform;
			this._windmillSec5_1 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._windmillSec5_1.spriteName = "CubeWindmill-s51";
			// The section depths are not in name order. s5_1 is lowest at 16, then s1 at 17, s6 at
			// 18, s2, s3 and s4 at 19 to 21, and s5_2 at 22, so the two halves of section 5 sit
			// below and above all the others.
			this._windmillSec5_1.depth = 16;
			this._windmillSec5_1.transform.localScale = new Vector3(72f, 72f, 1f);
			this._windmillSec5_1.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			gameObject.transform.parent = this._windmillWrapperObj.transform;
			this._windmillSec5_2 = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._windmillSec5_2.spriteName = "CubeWindmill-s52";
			this._windmillSec5_2.depth = 22;
			this._windmillSec5_2.transform.localScale = new Vector3(72f, 72f, 1f);
			this._windmillSec5_2.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.FruitChainPrefab);
			// The centre sprite is parented straight to the cube, so it does not turn with the
			// wrapper. Its depth of 23 draws it above every section.
			gameObject.transform.parent = transform;
			this._windmillBall = (gameObject.GetComponent(typeof(UISprite)) as UISprite);
			this._windmillBall.spriteName = "CubeWindmill-center";
			this._windmillBall.depth = 23;
			this._windmillBall.transform.localScale = new Vector3(72f, 72f, 1f);
			this._windmillBall.transform.localPosition = new Vector3(0f, 0f, 0f);
			// UpdateWindmillSecs runs only after all seven section sprites exist. The wrapper's
			// rotation is saved after that call returns.
			this.UpdateWindmillSecs();
			this._windmillOrigRotation = this._windmillWrapperObj.transform.localRotation;
		}
		// The soap effect is spawned once at start.
		if (this.IsSoapCube())
		{
			// The effect is placed at the cube's world position but 0.1 lower on z. It is not
			// parented to the cube and no reference to it is kept here.
			UnityEngine.Object.Instantiate<GameObject>(this.soapPaoEffectPrefab).transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
		}
	}
}
