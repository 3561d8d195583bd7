/*
 * Builds the decorations that sit under, around and over the board cells, in one pass over every
 * cell of the row by colum grid. For each cell it asks the StageManager singleton a series of
 * yes/no questions. For each yes it instantiates a prefab, parents it under _backgroundPanel,
 * scales and places it from the cell indices and tile size, and picks a sprite and draw depth.
 * Most created objects are kept in per-kind two-dimensional arrays indexed [i, j] so other
 * GameEngine code can reach them by cell; arrow start and end caps are not stored. The arrays and
 * the panel must exist before the call, and the checks for one cell are independent, so a single
 * cell can receive several objects.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Row index i maps to local y and column index j to local x, both in tile units, with z fixed
	/// at 1 for every object. Any cell can match any number of the checks below, and each match
	/// creates its own object. Where two checks write the same array slot, such as two bottom
	/// border variants, the slot ends up holding the one created last. Among the sprites given a
	/// depth here, the order is sand 8, arrows 11, colour mask 80, borders 82 and Pao 300, so in
	/// NGUI Pao draws above the rest and sand below.
	/// </summary>
	private void GenerateGameFrameBackground(){
		// Reused for every object created below and only ever points at the most recent instance,
		// which is why each block stores it into its array right after instantiating.
		GameObject tempGameObject = null;

		// i runs over rows and j over columns. Every _backgroundFrame array indexed here must be
		// at least row by colum, or the stores throw IndexOutOfRangeException.
		for(int i = 0; i < row; ++i){
			for(int j = 0; j < colum; ++j){
				// Bottom border pieces sit on the lower edge of the cell, with y shifted down half
				// a tile; with tileWidth and tileHeight of 80 and cell i=2, j=3, the piece lands
				// at (240, 120). The five bottom variants differ only in their -A sprite name and
				// share _backgroundFrameBorderBottom.
				if(StageManager.GetInstance().BackgroundFrameBorderBottom1(i, j)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderBottom[i, j] = tempGameObject;
					// The parent is set before local scale and position because assigning
					// Transform.parent keeps the world transform. The local values written
					// afterwards are then relative to the panel, which is what the grid arithmetic
					// assumes.
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight - tileHeight/2, 1);
					tempGameObject.name = "Frame_Border_" + i + "_" + j;
					// The prefab must carry a UISprite; otherwise the as cast yields null and the
					// next line throws.
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeBlockBorder1-A";
					// Depth 82 puts borders above sand, arrows and the colour mask but below Pao
					// pieces.
					tempFrameSprite.depth = 82;
				}
				if(StageManager.GetInstance().BackgroundFrameBorderBottom2(i, j)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderBottom[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight - tileHeight/2, 1);
					tempGameObject.name = "Frame_Border_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeBlockBorder2-A";
					tempFrameSprite.depth = 82;
				}
				if(StageManager.GetInstance().BackgroundFrameBorderBottom3(i, j)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderBottom[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight - tileHeight/2, 1);
					tempGameObject.name = "Frame_Border_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeBlockBorder3-A";
					tempFrameSprite.depth = 82;
				}
				if(StageManager.GetInstance().BackgroundFrameBorderBottom4(i, j)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderBottom[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight - tileHeight/2, 1);
					tempGameObject.name = "Frame_Border_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeBlockBorder4-A";
					tempFrameSprite.depth = 82;
				}
				// The Fix variant is placed exactly like the numbered ones and only swaps the
				// sprite.
				if(StageManager.GetInstance().BackgroundFrameBorderBottomFix(i, j)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderBottom[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight - tileHeight/2, 1);
					tempGameObject.name = "Frame_Border_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeBlockBorderFix-A";
					tempFrameSprite.depth = 82;
				}

				// Right border pieces sit on the right edge, with x moved half a tile right and y
				// left on the cell's row; with 80-unit tiles, cell i=2, j=3 gives (280, 160).
				// Their sprite names drop the -A suffix used by the bottom pieces. They go into
				// _backgroundFrameBorderRight, separate from the bottom array, so one cell can own
				// a bottom piece and a right piece at once.
				if(StageManager.GetInstance().BackgroundFrameBorderRight1(i, j)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderRight[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth + tileWidth/2, i * tileHeight, 1);
					tempGameObject.name = "Frame_Border_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeBlockBorder1";
					tempFrameSprite.depth = 82;
				}
				if(StageManager.GetInstance().BackgroundFrameBorderRight2(i, j)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderRight[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth + tileWidth/2, i * tileHeight, 1);
					tempGameObject.name = "Frame_Border_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeBlockBorder2";
					tempFrameSprite.depth = 82;
				}
				if(StageManager.GetInstance().BackgroundFrameBorderRight3(i, j)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderRight[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth + tileWidth/2, i * tileHeight, 1);
					tempGameObject.name = "Frame_Border_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeBlockBorder3";
					tempFrameSprite.depth = 82;
				}
				if(StageManager.GetInstance().BackgroundFrameBorderRight4(i, j)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderRight[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth + tileWidth/2, i * tileHeight, 1);
					tempGameObject.name = "Frame_Border_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeBlockBorder4";
					tempFrameSprite.depth = 82;
				}
				if(StageManager.GetInstance().BackgroundFrameBorderRightFix(i, j)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderRight[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth + tileWidth/2, i * tileHeight, 1);
					tempGameObject.name = "Frame_Border_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeBlockBorderFix";
					tempFrameSprite.depth = 82;
				}

				// Declared once per cell only to receive the out arguments of the Start, End and
				// Volum queries; their values are never read in this method.
				int x, y;
				// The arrow body appears if the cell is on the path, is its start or is its end.
				// Because || short-circuits, the Start and End queries are evaluated here only
				// when the plain query is false. That is why they are asked again inside the block
				// to decide on the caps.
				if(StageManager.GetInstance().BackgroundFrameArrowDown(i, j) || StageManager.GetInstance().BackgroundFrameArrowDownStart(i, j, out x, out y) || StageManager.GetInstance().BackgroundFrameArrowDownEnd(i, j, out x, out y)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameArrow[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1);
					tempGameObject.name = "Frame_Arrow_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeArrowDown";
					// The sprite starts at 0.8, the same value handed to AlphaSplashScript as
					// maxAlpha below, so it begins at the top of that range.
					tempFrameSprite.alpha = 0.8f;
					tempFrameSprite.depth = 11;
					// Only the arrow body gets AlphaSplashScript; the caps created below keep a
					// fixed 0.8 alpha.
					AlphaSplashScript tempAlphaSplashScript = tempGameObject.AddComponent<AlphaSplashScript>();
					tempAlphaSplashScript.minAlpha = FRAME_ARROW_ALPHA_MIN;
					tempAlphaSplashScript.maxAlpha = 0.8f;
					tempAlphaSplashScript.alphaStep = FRAME_ARROW_ALPHA_STEP;

					// The start cap is an extra object not stored in any array, so nothing in this
					// method keeps a reference to it. For a down arrow it sits half a tile toward
					// higher y and the end cap half a tile toward lower y; with tileHeight 80 and
					// i=2 that is y 200 for the start and 120 for the end.
					if(StageManager.GetInstance().BackgroundFrameArrowDownStart(i, j, out x, out y)){
						tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
						tempGameObject.transform.parent = _backgroundPanel.transform;
						tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight + tileHeight/2, 1);
						tempGameObject.name = "Frame_ArrowStart_" + i + "_" + j;
						// Reassigns the sprite variable declared in the enclosing block, since C#
						// does not allow a second declaration of the same name in a nested scope.
						tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
						tempFrameSprite.spriteName = "CubeArrowStart1";
						tempFrameSprite.alpha = 0.8f;
						tempFrameSprite.depth = 11;
					}
					if(StageManager.GetInstance().BackgroundFrameArrowDownEnd(i, j, out x, out y)){
						tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
						tempGameObject.transform.parent = _backgroundPanel.transform;
						tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight - tileHeight/2, 1);
						// The end cap is given the same Frame_ArrowStart_ prefix as the start cap,
						// so the two cannot be told apart by name.
						tempGameObject.name = "Frame_ArrowStart_" + i + "_" + j;
						tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
						// Vertical arrows use the cap sprites with the 1 suffix; the left and
						// right blocks use the unsuffixed ones.
						tempFrameSprite.spriteName = "CubeArrowEnd1";
						tempFrameSprite.alpha = 0.8f;
						tempFrameSprite.depth = 11;
					}
				}

				// Up arrows use the same layout as down arrows with the cap offsets swapped: the
				// start cap goes half a tile toward lower y and the end cap half a tile toward
				// higher y. With tileHeight 80 and i=2, the start y is 120 and the end y is 200.
				if(StageManager.GetInstance().BackgroundFrameArrowUp(i, j) || StageManager.GetInstance().BackgroundFrameArrowUpStart(i, j, out x, out y) || StageManager.GetInstance().BackgroundFrameArrowUpEnd(i, j, out x, out y)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					// A cell that matches more than one arrow direction gets one body per
					// direction. In that case _backgroundFrameArrow keeps the last one created, in
					// the order down, up, left, right.
					_backgroundFrameArrow[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1);
					tempGameObject.name = "Frame_Arrow_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeArrowUp";
					tempFrameSprite.alpha = 0.8f;
					tempFrameSprite.depth = 11;
					AlphaSplashScript tempAlphaSplashScript = tempGameObject.AddComponent<AlphaSplashScript>();
					tempAlphaSplashScript.minAlpha = FRAME_ARROW_ALPHA_MIN;
					tempAlphaSplashScript.maxAlpha = 0.8f;
					tempAlphaSplashScript.alphaStep = FRAME_ARROW_ALPHA_STEP;

					if(StageManager.GetInstance().BackgroundFrameArrowUpStart(i, j, out x, out y)){
						tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
						tempGameObject.transform.parent = _backgroundPanel.transform;
						tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight - tileHeight/2, 1);
						tempGameObject.name = "Frame_ArrowStart_" + i + "_" + j;
						tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
						tempFrameSprite.spriteName = "CubeArrowStart1";
						tempFrameSprite.alpha = 0.8f;
						tempFrameSprite.depth = 11;
					}
					if(StageManager.GetInstance().BackgroundFrameArrowUpEnd(i, j, out x, out y)){
						tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
						tempGameObject.transform.parent = _backgroundPanel.transform;
						tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight + tileHeight/2, 1);
						tempGameObject.name = "Frame_ArrowStart_" + i + "_" + j;
						tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
						tempFrameSprite.spriteName = "CubeArrowEnd1";
						tempFrameSprite.alpha = 0.8f;
						tempFrameSprite.depth = 11;
					}
				}

				// Horizontal arrows move their caps along x instead of y. For a left arrow the
				// start cap is half a tile toward higher x and the end cap half a tile toward
				// lower x; with tileWidth 80 and j=3, that is x 280 for the start and 200 for the
				// end.
				if(StageManager.GetInstance().BackgroundFrameArrowLeft(i, j) || StageManager.GetInstance().BackgroundFrameArrowLeftStart(i, j, out x, out y) || StageManager.GetInstance().BackgroundFrameArrowLeftEnd(i, j, out x, out y)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameArrow[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1);
					tempGameObject.name = "Frame_Arrow_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeArrowLeft";
					tempFrameSprite.alpha = 0.8f;
					tempFrameSprite.depth = 11;
					AlphaSplashScript tempAlphaSplashScript = tempGameObject.AddComponent<AlphaSplashScript>();
					tempAlphaSplashScript.minAlpha = FRAME_ARROW_ALPHA_MIN;
					tempAlphaSplashScript.maxAlpha = 0.8f;
					tempAlphaSplashScript.alphaStep = FRAME_ARROW_ALPHA_STEP;

					if(StageManager.GetInstance().BackgroundFrameArrowLeftStart(i, j, out x, out y)){
						tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
						tempGameObject.transform.parent = _backgroundPanel.transform;
						tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						tempGameObject.transform.localPosition = new Vector3(j * tileWidth + tileWidth/2, i * tileHeight, 1);
						tempGameObject.name = "Frame_ArrowStart_" + i + "_" + j;
						tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
						tempFrameSprite.spriteName = "CubeArrowStart";
						tempFrameSprite.alpha = 0.8f;
						tempFrameSprite.depth = 11;
					}
					if(StageManager.GetInstance().BackgroundFrameArrowLeftEnd(i, j, out x, out y)){
						tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
						tempGameObject.transform.parent = _backgroundPanel.transform;
						tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						tempGameObject.transform.localPosition = new Vector3(j * tileWidth - tileWidth/2, i * tileHeight, 1);
						tempGameObject.name = "Frame_ArrowStart_" + i + "_" + j;
						tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
						tempFrameSprite.spriteName = "CubeArrowEnd";
						tempFrameSprite.alpha = 0.8f;
						tempFrameSprite.depth = 11;
					}
				}

				// Right arrows mirror the left case: the start cap sits half a tile toward lower x
				// and the end cap half a tile toward higher x, again without being stored.
				if(StageManager.GetInstance().BackgroundFrameArrowRight(i, j) || StageManager.GetInstance().BackgroundFrameArrowRightStart(i, j, out x, out y) || StageManager.GetInstance().BackgroundFrameArrowRightEnd(i, j, out x, out y)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameArrow[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1);
					tempGameObject.name = "Frame_Arrow_" + i + "_" + j;
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeArrowRight";
					tempFrameSprite.alpha = 0.8f;
					tempFrameSprite.depth = 11;
					AlphaSplashScript tempAlphaSplashScript = tempGameObject.AddComponent<AlphaSplashScript>();
					tempAlphaSplashScript.minAlpha = FRAME_ARROW_ALPHA_MIN;
					tempAlphaSplashScript.maxAlpha = 0.8f;
					tempAlphaSplashScript.alphaStep = FRAME_ARROW_ALPHA_STEP;

					if(StageManager.GetInstance().BackgroundFrameArrowRightStart(i, j, out x, out y)){
						tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
						tempGameObject.transform.parent = _backgroundPanel.transform;
						tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						tempGameObject.transform.localPosition = new Vector3(j * tileWidth - tileWidth/2, i * tileHeight, 1);
						tempGameObject.name = "Frame_ArrowStart_" + i + "_" + j;
						tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
						tempFrameSprite.spriteName = "CubeArrowStart";
						tempFrameSprite.alpha = 0.8f;
						tempFrameSprite.depth = 11;
					}
					if(StageManager.GetInstance().BackgroundFrameArrowRightEnd(i, j, out x, out y)){
						tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
						tempGameObject.transform.parent = _backgroundPanel.transform;
						tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						tempGameObject.transform.localPosition = new Vector3(j * tileWidth + tileWidth/2, i * tileHeight, 1);
						tempGameObject.name = "Frame_ArrowStart_" + i + "_" + j;
						tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
						tempFrameSprite.spriteName = "CubeArrowEnd";
						tempFrameSprite.alpha = 0.8f;
						tempFrameSprite.depth = 11;
					}
				}

				// The colour mask covers the whole cell at depth 80, just under the borders, and
				// is fully opaque. Every mask object gets the same name, CubeColorMusk1, with no
				// coordinates. They can only be told apart through _backgroundFrameColor or the
				// cell passed to their script.
				if(StageManager.GetInstance().BackgroundFrameColor(i, j)){
					tempGameObject = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameColor[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1);
					tempGameObject.name = "CubeColorMusk1";
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeColorMusk";
					tempFrameSprite.alpha = 1;
					tempFrameSprite.depth = 80;
					// The mask script gets its cell through SetXY, with the row first and the
					// column second, the same order as the array index.
					CubeColorMuskScript tempAlphaSplashScript = tempGameObject.AddComponent<CubeColorMuskScript>();
					tempAlphaSplashScript.SetXY(i, j);
				}

				// The Volum in and out markers use their own prefabs and keep a unit local scale
				// instead of the tile size, so their size comes from the prefabs. Both share the x
				// of the right border pieces. The in marker's y is raised by 0.9 of a tile and the
				// out marker's by 0.15; with 80-unit tiles and cell i=2, j=3, the in marker lands
				// at (280, 232) and the out marker at (280, 172).
				if(StageManager.GetInstance().BackgroundFrameVolumIn(i, j, out x, out y)){
					tempGameObject = Instantiate(volutionInPrefab) as GameObject;
					_backgroundFrameVolutionIn[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(1, 1, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth + tileWidth/2, i * tileHeight + tileHeight * (float)0.9, 1);
					// Both Volum kinds use the Frame_Volution_ prefix, so an in marker and an out
					// marker on the same cell carry identical names. They are distinguished only
					// by which array holds them.
					tempGameObject.name = "Frame_Volution_" + i + "_" + j;
				}
				if(StageManager.GetInstance().BackgroundFrameVolumOut(i, j, out x, out y)){
					tempGameObject = Instantiate(volutionOutPrefab) as GameObject;
					_backgroundFrameVolutionOut[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(1, 1, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth + tileWidth/2, i * tileHeight + tileHeight * (float)0.15, 1);
					tempGameObject.name = "Frame_Volution_" + i + "_" + j;
				}
				// Sand and Pao pieces come from cubeFramePrefab, whose GameCubeBackgroundFrame
				// component is told its cell and its CubeBackgroundType as an int. Sand2 is tested
				// before Sand1 and both write _backgroundFrameSand, so if both hold, the slot
				// keeps the Sand1 object. Depth 8 draws sand under every other sprite given a
				// depth here.
				if(StageManager.GetInstance().BackgroundFrameSand2(i, j)){
					tempGameObject = Instantiate(cubeFramePrefab) as GameObject;
					// The component is fetched right after instantiation but first used after
					// parenting. The prefab must carry it, or SetCordinate throws on the null
					// result of the as cast.
					GameCubeBackgroundFrame tempGameCubeBackgroundFrame = tempGameObject.GetComponent(typeof(GameCubeBackgroundFrame)) as GameCubeBackgroundFrame;
					_backgroundFrameSand[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1);
					tempGameObject.name = "Frame_Sand_" + i + "_" + j;
					// Row then column, matching the array index and the SetXY call on the colour
					// mask.
					tempGameCubeBackgroundFrame.SetCordinate(i, j);
					tempGameCubeBackgroundFrame.SetType((int)CubeBackgroundType.Sand2);
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeSand2";
					tempFrameSprite.depth = 8;
				}
				if(StageManager.GetInstance().BackgroundFrameSand1(i, j)){
					tempGameObject = Instantiate(cubeFramePrefab) as GameObject;
					GameCubeBackgroundFrame tempGameCubeBackgroundFrame = tempGameObject.GetComponent(typeof(GameCubeBackgroundFrame)) as GameCubeBackgroundFrame;
					_backgroundFrameSand[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1);
					tempGameObject.name = "Frame_Sand_" + i + "_" + j;
					tempGameCubeBackgroundFrame.SetCordinate(i, j);
					tempGameCubeBackgroundFrame.SetType((int)CubeBackgroundType.Sand1);
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubeSand1";
					tempFrameSprite.depth = 8;
				}
				// Pao levels are tested from 4 down to 1 into the shared _backgroundFramePao slot,
				// so when several hold, the slot ends with the lowest-numbered one. Depth 300 is
				// the highest used here, placing Pao above borders, masks, arrows and sand.
				if(StageManager.GetInstance().BackgroundFramePao4(i, j)){
					tempGameObject = Instantiate(cubeFramePrefab) as GameObject;
					GameCubeBackgroundFrame tempGameCubeBackgroundFrame = tempGameObject.GetComponent(typeof(GameCubeBackgroundFrame)) as GameCubeBackgroundFrame;
					_backgroundFramePao[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1);
					tempGameObject.name = "Frame_Pao_" + i + "_" + j;
					tempGameCubeBackgroundFrame.SetCordinate(i, j);
					tempGameCubeBackgroundFrame.SetType((int)CubeBackgroundType.Pao4);
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubePao4";
					tempFrameSprite.depth = 300;
				}
				if(StageManager.GetInstance().BackgroundFramePao3(i, j)){
					tempGameObject = Instantiate(cubeFramePrefab) as GameObject;
					GameCubeBackgroundFrame tempGameCubeBackgroundFrame = tempGameObject.GetComponent(typeof(GameCubeBackgroundFrame)) as GameCubeBackgroundFrame;
					_backgroundFramePao[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1);
					tempGameObject.name = "Frame_Pao_" + i + "_" + j;
					tempGameCubeBackgroundFrame.SetCordinate(i, j);
					tempGameCubeBackgroundFrame.SetType((int)CubeBackgroundType.Pao3);
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubePao3";
					tempFrameSprite.depth = 300;
				}
				if(StageManager.GetInstance().BackgroundFramePao2(i, j)){
					tempGameObject = Instantiate(cubeFramePrefab) as GameObject;
					GameCubeBackgroundFrame tempGameCubeBackgroundFrame = tempGameObject.GetComponent(typeof(GameCubeBackgroundFrame)) as GameCubeBackgroundFrame;
					_backgroundFramePao[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1);
					tempGameObject.name = "Frame_Pao_" + i + "_" + j;
					tempGameCubeBackgroundFrame.SetCordinate(i, j);
					tempGameCubeBackgroundFrame.SetType((int)CubeBackgroundType.Pao2);
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubePao2";
					tempFrameSprite.depth = 300;
				}
				if(StageManager.GetInstance().BackgroundFramePao1(i, j)){
					tempGameObject = Instantiate(cubeFramePrefab) as GameObject;
					GameCubeBackgroundFrame tempGameCubeBackgroundFrame = tempGameObject.GetComponent(typeof(GameCubeBackgroundFrame)) as GameCubeBackgroundFrame;
					_backgroundFramePao[i, j] = tempGameObject;
					tempGameObject.transform.parent = _backgroundPanel.transform;
					tempGameObject.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					tempGameObject.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1);
					tempGameObject.name = "Frame_Pao_" + i + "_" + j;
					tempGameCubeBackgroundFrame.SetCordinate(i, j);
					tempGameCubeBackgroundFrame.SetType((int)CubeBackgroundType.Pao1);
					UISprite tempFrameSprite = tempGameObject.GetComponent (typeof(UISprite)) as UISprite;
					tempFrameSprite.spriteName = "CubePao1";
					tempFrameSprite.depth = 300;
				}
			}
		}
	}
}
