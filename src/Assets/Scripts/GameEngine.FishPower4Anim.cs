/*
 * Plays a timed visual sequence for a four-cell fish power, then marks the gatherable cubes that
 * border that four-cell line. The coroutine reads the cell coordinates from the shared fpx/fpy
 * fields. It spawns effect prefabs under _powerPanel at GetCubePosition of those cells, spread
 * across WaitForSeconds pauses that add up to 0.9 seconds. It then looks up the cells around the
 * line through GetCubeScriptWithTarget and StageManager and raises OutputNum on each match. The
 * fpx/fpy fields must hold the line before the coroutine starts, and fishPowerDisplayCount stays
 * raised for the whole run.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;


public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Must be run through StartCoroutine, since calling an IEnumerator method directly executes
    /// none of its body. The waits are 0.1 + 0.08 + 0.08 + 0.1 + 0.08 + 0.08 + 0.08 + 0.1 + 0.2 =
    /// 0.9 seconds of scaled time. Every object is parented to _powerPanel, and the method keeps no
    /// reference to any of them once it returns.
    /// </summary>
    private IEnumerator InvokeFishPower4AtCo() {

        // The shared fields are copied into locals once, at the start. A write to fpx1..fpy5 made
        // during any of the later waits therefore cannot move the effects or the neighbour scan of
        // a run that is already under way.
        int x1 = fpx1;
        int x2 = fpx2;
        int x3 = fpx3;
        int x4 = fpx4;
		int x5 = fpx5;
		int y1 = fpy1;
		int y2 = fpy2;
		int y3 = fpy3;
		int y4 = fpy4;
		int y5 = fpy5;

        // Marks this sequence as showing. The matching decrement is the last statement, after the
        // final wait, so the counter returns to its earlier value only when the coroutine runs to
        // completion.
        fishPowerDisplayCount++;

		/////////////// [GameObject fp_1 [Explode Fish Pos1,Pos2,Pos3,Pos4]] ///////////////
		GameObject fp_4 = Instantiate (fishPowerPrefab_4_1);
		// The parent is set before localPosition, so the value from GetCubePosition is read in the
		// panel's space. Setting the position first would treat it as a world position, and
		// reparenting keeps world position. One fishPowerPrefab_4_1 is placed on each of the four
		// cells, in order 1 to 4.
		fp_4.transform.parent = _powerPanel.transform;
		fp_4.transform.localPosition = GetCubePosition (x1,y1);

		GameObject fp_5 = Instantiate (fishPowerPrefab_4_1);
		fp_5.transform.parent = _powerPanel.transform;
		fp_5.transform.localPosition = GetCubePosition (x2,y2);

		GameObject fp_6 = Instantiate (fishPowerPrefab_4_1);
		fp_6.transform.parent = _powerPanel.transform;
		fp_6.transform.localPosition = GetCubePosition (x3,y3);

		GameObject fp_7 = Instantiate (fishPowerPrefab_4_1);
		fp_7.transform.parent = _powerPanel.transform;
		fp_7.transform.localPosition = GetCubePosition (x4,y4);

		// The four bursts stay alone for 0.1 seconds before the effects centred on the first cell
		// begin.
		yield return new WaitForSeconds (0.1f);

		/////////////// [GameObject fp_1 [Explode Fish Pos1,Pos2,Pos3,Pos4]] ///////////////
		/////////////// [GameObject fp_2 [Mag]] ///////////////
		GameObject fp_9 = Instantiate (fishPowerPrefab_4_2);
		// From here until the neighbour scan, every effect is centred on the first cell (x1, y1),
		// not on the middle of the line, whichever of the four cells that happens to be.
		fp_9.transform.parent = _powerPanel.transform;
		fp_9.transform.localPosition = GetCubePosition (x1,y1);
		/////////////// [GameObject fp_2 [Mag]] ///////////////

		/////////////// [GameObject fp_3 [Light Ball]] ///////////////
		/////////////// [Frame Index 0] ///////////////
		GameObject fp_10 = Instantiate (fishPowerPrefab_4_2);
		// A second fishPowerPrefab_4_2 is placed on the same spot in the same frame, with the same
		// setup as the first.
		fp_10.transform.parent = _powerPanel.transform;
		fp_10.transform.localPosition = GetCubePosition (x1,y1);

		/////////////// [Frame Index 1-29] ///////////////
		/////////////// [5 for Base Light] ///////////////
		for(int i=0;i<5;i++){
			// There are three rounds, each 0.08 seconds apart. Each round adds 5
			// fishPowerPrefab_4_2_2 and 5 fishPowerPrefab_4_2_1, for 30 objects in total. These
			// get no localPosition here, only a target, which is the panel-space position of the
			// first cell.
			GameObject gameobj = Instantiate (fishPowerPrefab_4_2_2);
			gameobj.transform.parent = _powerPanel.transform;
			(gameobj.GetComponent (typeof(FishPower_4_2_2)) as FishPower_4_2_2).SetTarget(GetCubePosition (x1,y1));
		}

		/////////////// [5 for Small Circle Ball] ///////////////
		for(int i=0;i<5;i++){
			// The prefab must carry FishPower_4_2_1. The as-cast yields null when the component is
			// missing, and the SetTarget call on it then throws. That ends the coroutine before
			// fishPowerDisplayCount is decremented.
			GameObject gameobj = Instantiate (fishPowerPrefab_4_2_1);
			gameobj.transform.parent = _powerPanel.transform;
			(gameobj.GetComponent (typeof(FishPower_4_2_1)) as FishPower_4_2_1).SetTarget(GetCubePosition (x1,y1));
		}
		// This wait separates one round of ten objects from the next.
		yield return new WaitForSeconds (0.08f);

		/////////////// [Frame Index 2-30] ///////////////
		/////////////// [5 for Base Light] ///////////////
		for(int i=0;i<5;i++){
			// The second round repeats the first exactly, with the same counts and the same
			// target.
			GameObject gameobj = Instantiate (fishPowerPrefab_4_2_2);
			gameobj.transform.parent = _powerPanel.transform;
			(gameobj.GetComponent (typeof(FishPower_4_2_2)) as FishPower_4_2_2).SetTarget(GetCubePosition (x1,y1));
		}

		/////////////// [5 for Small Circle Ball] ///////////////
		for(int i=0;i<5;i++){
			GameObject gameobj = Instantiate (fishPowerPrefab_4_2_1);
			gameobj.transform.parent = _powerPanel.transform;
			(gameobj.GetComponent (typeof(FishPower_4_2_1)) as FishPower_4_2_1).SetTarget(GetCubePosition (x1,y1));
		}
		yield return new WaitForSeconds (0.08f);

		/////////////// [Frame Index 3-31] ///////////////
		/////////////// [5 for Base Light] ///////////////
		for(int i=0;i<5;i++){
			// This is the third and last round; after it there are 15 objects of each prefab.
			GameObject gameobj = Instantiate (fishPowerPrefab_4_2_2);
			gameobj.transform.parent = _powerPanel.transform;
			(gameobj.GetComponent (typeof(FishPower_4_2_2)) as FishPower_4_2_2).SetTarget(GetCubePosition (x1,y1));
		}

		/////////////// [5 for Small Circle Ball] ///////////////
		for(int i=0;i<5;i++){
			GameObject gameobj = Instantiate (fishPowerPrefab_4_2_1);
			gameobj.transform.parent = _powerPanel.transform;
			(gameobj.GetComponent (typeof(FishPower_4_2_1)) as FishPower_4_2_1).SetTarget(GetCubePosition (x1,y1));
		}

		// A longer 0.1 second pause closes the particle rounds before the rotated sprite copies
		// start.
		yield return new WaitForSeconds (0.1f);

		/////////////// [GameObject fp_4 [Light Swap]] ///////////////
		/////////////// [Frame Index 0] ///////////////
		GameObject fp_11 = Instantiate (fishPowerPrefab_4_3);
		// This single fishPowerPrefab_4_3 is created in the same frame as all twelve
		// fishPowerPrefab_4_5 objects below, because no yield comes between them.
		fp_11.transform.parent = _powerPanel.transform;
		fp_11.transform.localPosition = GetCubePosition (x1,y1);
		/////////////// [GameObject fp_4 [Light Swap]] ///////////////




		/////////////// [GameObject fp_6 [Sprite Light]] ///////////////
		/////////////// [Frame Index 0,270] ///////////////
		GameObject fp_13 = Instantiate (fishPowerPrefab_4_5);
		// Twelve fishPowerPrefab_4_5 objects follow, all on the first cell and configured the same
		// except for SetStartRotation. The rotations are 1, 90, 180, 270, 30, 60, 120, 150, 210,
		// 240, 300 and 330. Apart from the first value of 1, that is every step of 30 below 360.
		fp_13.transform.parent = _powerPanel.transform;
		fp_13.transform.localPosition = GetCubePosition (x1,y1);
		// GetComponent with typeof plus an as-cast returns null rather than throwing when
		// FishPower_4_5 is absent. A missing component would therefore first surface at the
		// SetStartSize call.
		FishPower_4_5 fp_13_fish = (fp_13.GetComponent (typeof(FishPower_4_5)) as FishPower_4_5);
		// All setters run in the same frame as Instantiate, with no yield in between, so every
		// copy receives its full configuration at once.
		fp_13_fish.SetStartSize (60,5);
		fp_13_fish.SetAlphaStep(0.04f);
		fp_13_fish.SetPhaseFrame (15, 20);
		// Each copy uses start size (60,5), alpha step 0.04, phase frames (15,20) and end size
		// (180,260). These four calls are repeated in each of the twelve blocks, so changing the
		// look means editing every block.
		fp_13_fish.SetEndSize (180,260);
		////////// fp_7 //////////
		fp_13_fish.SetStartRotation (1);

		/////////////// [GameObject fp_11 [Sprite Light]] ///////////////
		/////////////// [Frame Index 0,270] ///////////////
		GameObject fp_25 = Instantiate (fishPowerPrefab_4_5);
		fp_25.transform.parent = _powerPanel.transform;
		fp_25.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_5 fp_25_fish = (fp_25.GetComponent (typeof(FishPower_4_5)) as FishPower_4_5);
		fp_25_fish.SetStartSize (60,5);
		fp_25_fish.SetAlphaStep(0.04f);
		fp_25_fish.SetPhaseFrame (15, 20);
		fp_25_fish.SetEndSize (180,260);
		////////// fp_7 //////////
		fp_25_fish.SetStartRotation (90); 

		/////////////// [GameObject fp_13 [Sprite Light]] ///////////////
		/////////////// [Frame Index 0,270] ///////////////
		GameObject fp_32 = Instantiate (fishPowerPrefab_4_5);
		fp_32.transform.parent = _powerPanel.transform;
		// The copies at 180 and 270 complete the four quarter turns (1, 90, 180, 270) before the
		// in-between angles are added.
		fp_32.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_5 fp_32_fish = (fp_32.GetComponent (typeof(FishPower_4_5)) as FishPower_4_5);
		fp_32_fish.SetStartSize (60,5);
		fp_32_fish.SetAlphaStep(0.04f);
		fp_32_fish.SetPhaseFrame (15, 20);
		fp_32_fish.SetEndSize (180,260);
		////////// fp_7 //////////
		fp_32_fish.SetStartRotation (180); 

		/////////////// [GameObject fp_15 [Sprite Light]] ///////////////
		/////////////// [Frame Index 0,270] ///////////////
		GameObject fp_39 = Instantiate (fishPowerPrefab_4_5);
		fp_39.transform.parent = _powerPanel.transform;
		fp_39.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_5 fp_39_fish = (fp_39.GetComponent (typeof(FishPower_4_5)) as FishPower_4_5);
		fp_39_fish.SetStartSize (60,5);
		fp_39_fish.SetAlphaStep(0.04f);
		fp_39_fish.SetPhaseFrame (15, 20);
		fp_39_fish.SetEndSize (180,260);
		////////// fp_7 //////////
		fp_39_fish.SetStartRotation (270); 

		/////////////// [GameObject fp_17 [Sprite Light]] ///////////////
		/////////////// [Frame Index 0,270] ///////////////
		GameObject fp_46 = Instantiate (fishPowerPrefab_4_5);
		fp_46.transform.parent = _powerPanel.transform;
		// From here on, the rotations fill the gaps between the quarter turns: 30, 60, 120, 150,
		// 210, 240, 300 and 330.
		fp_46.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_5 fp_46_fish = (fp_46.GetComponent (typeof(FishPower_4_5)) as FishPower_4_5);
		fp_46_fish.SetStartSize (60,5);
		fp_46_fish.SetAlphaStep(0.04f);
		fp_46_fish.SetPhaseFrame (15, 20);
		fp_46_fish.SetEndSize (180,260);
		////////// fp_7 //////////
		fp_46_fish.SetStartRotation (30); 

		/////////////// [GameObject fp_19 [Sprite Light]] ///////////////
		/////////////// [Frame Index 0,270] ///////////////
		GameObject fp_53 = Instantiate (fishPowerPrefab_4_5);
		fp_53.transform.parent = _powerPanel.transform;
		fp_53.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_5 fp_53_fish = (fp_53.GetComponent (typeof(FishPower_4_5)) as FishPower_4_5);
		fp_53_fish.SetStartSize (60,5);
		fp_53_fish.SetAlphaStep(0.04f);
		fp_53_fish.SetPhaseFrame (15, 20);
		fp_53_fish.SetEndSize (180,260);
		////////// fp_7 //////////
		fp_53_fish.SetStartRotation (60); 

		/////////////// [GameObject fp_21 [Sprite Light]] ///////////////
		/////////////// [Frame Index 0,270] ///////////////
		GameObject fp_60 = Instantiate (fishPowerPrefab_4_5);
		fp_60.transform.parent = _powerPanel.transform;
		fp_60.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_5 fp_60_fish = (fp_60.GetComponent (typeof(FishPower_4_5)) as FishPower_4_5);
		fp_60_fish.SetStartSize (60,5);
		fp_60_fish.SetAlphaStep(0.04f);
		fp_60_fish.SetPhaseFrame (15, 20);
		fp_60_fish.SetEndSize (180,260);
		////////// fp_7 //////////
		fp_60_fish.SetStartRotation (120); 

		/////////////// [GameObject fp_23 [Sprite Light]] ///////////////
		/////////////// [Frame Index 0,270] ///////////////
		GameObject fp_67 = Instantiate (fishPowerPrefab_4_5);
		fp_67.transform.parent = _powerPanel.transform;
		fp_67.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_5 fp_67_fish = (fp_67.GetComponent (typeof(FishPower_4_5)) as FishPower_4_5);
		fp_67_fish.SetStartSize (60,5);
		fp_67_fish.SetAlphaStep(0.04f);
		fp_67_fish.SetPhaseFrame (15, 20);
		fp_67_fish.SetEndSize (180,260);
		////////// fp_7 //////////
		fp_67_fish.SetStartRotation (150); 

		/////////////// [GameObject fp_25 [Sprite Light]] ///////////////
		/////////////// [Frame Index 0,270] ///////////////
		GameObject fp_74 = Instantiate (fishPowerPrefab_4_5);
		fp_74.transform.parent = _powerPanel.transform;
		fp_74.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_5 fp_74_fish = (fp_74.GetComponent (typeof(FishPower_4_5)) as FishPower_4_5);
		fp_74_fish.SetStartSize (60,5);
		fp_74_fish.SetAlphaStep(0.04f);
		fp_74_fish.SetPhaseFrame (15, 20);
		fp_74_fish.SetEndSize (180,260);
		////////// fp_7 //////////
		fp_74_fish.SetStartRotation (210); 

		/////////////// [GameObject fp_27 [Sprite Light]] ///////////////
		/////////////// [Frame Index 0,270] ///////////////
		GameObject fp_81 = Instantiate (fishPowerPrefab_4_5);
		fp_81.transform.parent = _powerPanel.transform;
		fp_81.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_5 fp_81_fish = (fp_81.GetComponent (typeof(FishPower_4_5)) as FishPower_4_5);
		fp_81_fish.SetStartSize (60,5);
		fp_81_fish.SetAlphaStep(0.04f);
		fp_81_fish.SetPhaseFrame (15, 20);
		fp_81_fish.SetEndSize (180,260);
		////////// fp_7 //////////
		fp_81_fish.SetStartRotation (240); 

		/////////////// [GameObject fp_29 [Sprite Light]] ///////////////
		/////////////// [Frame Index 0,270] ///////////////
		GameObject fp_88 = Instantiate (fishPowerPrefab_4_5);
		fp_88.transform.parent = _powerPanel.transform;
		fp_88.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_5 fp_88_fish = (fp_88.GetComponent (typeof(FishPower_4_5)) as FishPower_4_5);
		fp_88_fish.SetStartSize (60,5);
		fp_88_fish.SetAlphaStep(0.04f);
		fp_88_fish.SetPhaseFrame (15, 20);
		fp_88_fish.SetEndSize (180,260);
		////////// fp_7 //////////
		fp_88_fish.SetStartRotation (300); 

		/////////////// [Sprite Light] ///////////////
		/////////////// [Frame Index 0,270] ///////////////
		GameObject fp_91 = Instantiate (fishPowerPrefab_4_5);
		fp_91.transform.parent = _powerPanel.transform;
		fp_91.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_5 fp_91_fish = (fp_91.GetComponent (typeof(FishPower_4_5)) as FishPower_4_5);
		fp_91_fish.SetStartSize (60,5);
		fp_91_fish.SetAlphaStep(0.04f);
		fp_91_fish.SetPhaseFrame (15, 20);
		fp_91_fish.SetEndSize (180,260);
		// This is the last of the twelve copies; with it, each 30 step except 0, which is given as
		// 1, has exactly one copy.
		fp_91_fish.SetStartRotation (330); 

		/////////////// [GameObject fp_31 [Arrow Swap]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_95 = Instantiate (fishPowerPrefab_4_4);
		// Two fishPowerPrefab_4_4 layers using sprite fishPower_4_4 open the light layers. They
		// get frame counts (12,15) and no SetPhase2ScaleFactor call, so for them the component
		// keeps whatever value it already holds.
		fp_95.transform.parent = _powerPanel.transform;
		fp_95.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_95_fish = (fp_95.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		// SetSize (20,80) here and (30,120) in the next block. Later layers grow wave by wave, up
		// to (280,360) in the last one.
		fp_95_fish.SetSize (20,80);
		fp_95_fish.SetRotate (0);
		fp_95_fish.SetSpriteName ("fishPower_4_4");
		fp_95_fish.SetFrameCount (12,15);

		/////////////// [GameObject fp_31 [Arrow Swap]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_98 = Instantiate (fishPowerPrefab_4_4);
		fp_98.transform.parent = _powerPanel.transform;
		fp_98.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_98_fish = (fp_98.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_98_fish.SetSize (30,120);
		fp_98_fish.SetRotate (0);
		fp_98_fish.SetSpriteName ("fishPower_4_4");
		fp_98_fish.SetFrameCount (12,15);

		// This is the first of the 0.08 second waits that stagger the light layers into four waves
		// of 2, 2, 4 and 11 objects.
		yield return new WaitForSeconds (0.08f);

		/////////////// [GameObject fp_33 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_101 = Instantiate (fishPowerPrefab_4_4);
		fp_101.transform.parent = _powerPanel.transform;
		fp_101.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_101_fish = (fp_101.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		// The second wave switches to sprite fishPower_4_3_33, frame counts (12,20) and a scale
		// factor of 1.01. Every later layer keeps the frame counts and scale factor; only the
		// sprite name changes.
		fp_101_fish.SetSize (90,120);
		fp_101_fish.SetRotate (0);
		fp_101_fish.SetSpriteName ("fishPower_4_3_33");
		fp_101_fish.SetFrameCount (12,20);
		fp_101_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_35 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_104 = Instantiate (fishPowerPrefab_4_4);
		fp_104.transform.parent = _powerPanel.transform;
		fp_104.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_104_fish = (fp_104.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_104_fish.SetSize (120,150);
		// This second layer of the wave differs from the one before only in rotation (90 instead
		// of 0) and size ((120,150) instead of (90,120)).
		fp_104_fish.SetRotate (90);
		fp_104_fish.SetSpriteName ("fishPower_4_3_33");
		fp_104_fish.SetFrameCount (12,20);
		fp_104_fish.SetPhase2ScaleFactor (1.01f);

		yield return new WaitForSeconds (0.08f);

		/////////////// [GameObject fp_37 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_107 = Instantiate (fishPowerPrefab_4_4);
		fp_107.transform.parent = _powerPanel.transform;
		fp_107.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_107_fish = (fp_107.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_107_fish.SetSize (150,160);
		fp_107_fish.SetRotate (0);
		// The third wave has four layers. The first uses sprite fishPower_4_3_35 at rotation 0
		// with size (150,160); the other three use fishPower_4_3_34 at 60, 90 and 150 with size
		// (160,180).
		fp_107_fish.SetSpriteName ("fishPower_4_3_35");
		fp_107_fish.SetFrameCount (12,20);
		fp_107_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_39 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_110 = Instantiate (fishPowerPrefab_4_4);
		fp_110.transform.parent = _powerPanel.transform;
		fp_110.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_110_fish = (fp_110.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_110_fish.SetSize (160,180);
		fp_110_fish.SetRotate (60);
		fp_110_fish.SetSpriteName ("fishPower_4_3_34");
		fp_110_fish.SetFrameCount (12,20);
		fp_110_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_41 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_113 = Instantiate (fishPowerPrefab_4_4);
		fp_113.transform.parent = _powerPanel.transform;
		fp_113.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_113_fish = (fp_113.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_113_fish.SetSize (160,180);
		fp_113_fish.SetRotate (90);
		fp_113_fish.SetSpriteName ("fishPower_4_3_34");
		fp_113_fish.SetFrameCount (12,20);
		fp_113_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_43 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_116 = Instantiate (fishPowerPrefab_4_4);
		fp_116.transform.parent = _powerPanel.transform;
		fp_116.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_116_fish = (fp_116.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_116_fish.SetSize (160,180);
		fp_116_fish.SetRotate (150);
		fp_116_fish.SetSpriteName ("fishPower_4_3_34");
		fp_116_fish.SetFrameCount (12,20);
		fp_116_fish.SetPhase2ScaleFactor (1.01f);

		// This is the last light wait. All 11 layers of the final wave, each with sprite
		// fishPower_4_3_34, are created together in the next frame.
		yield return new WaitForSeconds (0.08f);

		/////////////// [GameObject fp_45 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_119 = Instantiate (fishPowerPrefab_4_4);
		fp_119.transform.parent = _powerPanel.transform;
		fp_119.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_119_fish = (fp_119.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		// Sizes step up inside this wave: (180,250) at rotations 0, 60, 90, 120 and 180, then
		// (250,300) at 0, 30, 60 and 80, then (280,360) at 120 and 0.
		fp_119_fish.SetSize (180,250);
		fp_119_fish.SetRotate (0);
		fp_119_fish.SetSpriteName ("fishPower_4_3_34");
		fp_119_fish.SetFrameCount (12,20);
		fp_119_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_47 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_122 = Instantiate (fishPowerPrefab_4_4);
		fp_122.transform.parent = _powerPanel.transform;
		fp_122.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_122_fish = (fp_122.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_122_fish.SetSize (180,250);
		fp_122_fish.SetRotate (60);
		fp_122_fish.SetSpriteName ("fishPower_4_3_34");
		fp_122_fish.SetFrameCount (12,20);
		fp_122_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_49 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_125 = Instantiate (fishPowerPrefab_4_4);
		fp_125.transform.parent = _powerPanel.transform;
		fp_125.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_125_fish = (fp_125.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_125_fish.SetSize (180,250);
		fp_125_fish.SetRotate (90);
		fp_125_fish.SetSpriteName ("fishPower_4_3_34");
		fp_125_fish.SetFrameCount (12,20);
		fp_125_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_51 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_128 = Instantiate (fishPowerPrefab_4_4);
		fp_128.transform.parent = _powerPanel.transform;
		fp_128.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_128_fish = (fp_128.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_128_fish.SetSize (180,250);
		fp_128_fish.SetRotate (120);
		fp_128_fish.SetSpriteName ("fishPower_4_3_34");
		fp_128_fish.SetFrameCount (12,20);
		fp_128_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [Light] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_129 = Instantiate (fishPowerPrefab_4_4);
		fp_129.transform.parent = _powerPanel.transform;
		fp_129.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_129_fish = (fp_129.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_129_fish.SetSize (180,250);
		fp_129_fish.SetRotate (180);
		fp_129_fish.SetSpriteName ("fishPower_4_3_34");
		fp_129_fish.SetFrameCount (12,20);
		fp_129_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_53 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_131 = Instantiate (fishPowerPrefab_4_4);
		fp_131.transform.parent = _powerPanel.transform;
		fp_131.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_131_fish = (fp_131.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_131_fish.SetSize (250,300);
		fp_131_fish.SetRotate (0);
		fp_131_fish.SetSpriteName ("fishPower_4_3_34");
		fp_131_fish.SetFrameCount (12,20);
		fp_131_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_55 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_134 = Instantiate (fishPowerPrefab_4_4);
		fp_134.transform.parent = _powerPanel.transform;
		fp_134.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_134_fish = (fp_134.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_134_fish.SetSize (250,300);
		fp_134_fish.SetRotate (30);
		fp_134_fish.SetSpriteName ("fishPower_4_3_34");
		fp_134_fish.SetFrameCount (12,20);
		fp_134_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_57 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_137 = Instantiate (fishPowerPrefab_4_4);
		fp_137.transform.parent = _powerPanel.transform;
		fp_137.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_137_fish = (fp_137.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_137_fish.SetSize (250,300);
		fp_137_fish.SetRotate (60);
		fp_137_fish.SetSpriteName ("fishPower_4_3_34");
		fp_137_fish.SetFrameCount (12,20);
		fp_137_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_59 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_140 = Instantiate (fishPowerPrefab_4_4);
		fp_140.transform.parent = _powerPanel.transform;
		fp_140.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_140_fish = (fp_140.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_140_fish.SetSize (250,300);
		fp_140_fish.SetRotate (80);
		fp_140_fish.SetSpriteName ("fishPower_4_3_34");
		fp_140_fish.SetFrameCount (12,20);
		fp_140_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_61 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_143 = Instantiate (fishPowerPrefab_4_4);
		fp_143.transform.parent = _powerPanel.transform;
		fp_143.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_143_fish = (fp_143.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_143_fish.SetSize (280,360);
		fp_143_fish.SetRotate (120);
		fp_143_fish.SetSpriteName ("fishPower_4_3_34");
		fp_143_fish.SetFrameCount (12,20);
		fp_143_fish.SetPhase2ScaleFactor (1.01f);

		/////////////// [GameObject fp_63 [Light]] ///////////////
		/////////////// [Frame Index 0,140] ///////////////
		GameObject fp_146 = Instantiate (fishPowerPrefab_4_4);
		fp_146.transform.parent = _powerPanel.transform;
		fp_146.transform.localPosition = GetCubePosition (x1,y1);
		FishPower_4_4 fp_146_fish = (fp_146.GetComponent (typeof(FishPower_4_4)) as FishPower_4_4);
		fp_146_fish.SetSize (280,360);
		fp_146_fish.SetRotate (0);
		fp_146_fish.SetSpriteName ("fishPower_4_3_34");
		fp_146_fish.SetFrameCount (12,20);
		fp_146_fish.SetPhase2ScaleFactor (1.01f);

		// The neighbour scan runs only after this 0.1 second wait, so its bursts appear after
		// every light layer has already been spawned.
		yield return new WaitForSeconds (0.1f);
		/////////////// [GameObject fp_64 [Channal]] ///////////////
		/////////////// [Find Run] ///////////////
		if (x1 == x2) {
			// upY and downY become the smallest and largest of y1..y4. For cells in column 2 at y
			// 3, 4, 5 and 6, upY is 3 and downY is 6.
			int upY = y1;
			int downY = y1;

			if (upY > y2)
				upY = y2;
			if (upY > y3)
				upY = y3;
			if (upY > y4)
				upY = y4;

			if (downY < y2)
				downY = y2;
			if (downY < y3)
				downY = y3;
			if (downY < y4)
				downY = y4;

			/////////////// [Find Run 1,2] ///////////////
			{
				// Fourteen cells around the vertical run are checked. These are the cell just past
				// each end in column x1, then six cells in each side column. The side columns are
				// built from upY-1..upY+2 and downY..downY+1, which join without gap or overlap
				// only when downY is upY+3. For the example run, the checked cells are (2,2),
				// (2,7), and rows 2 to 7 of columns 1 and 3.
				GameCube gameCube = GetCubeScriptWithTarget (x1, upY - 1);
				// A cell counts only when GetCubeScriptWithTarget returns a cube, since null is
				// skipped, and StageManager reports its type as in gather. Each hit gets a
				// fishPowerPrefab_4_1 burst on its cell.
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_147 = Instantiate (fishPowerPrefab_4_1);
					fp_147.transform.parent = _powerPanel.transform;
					fp_147.transform.localPosition = GetCubePosition (x1, upY - 1);
					// OutputNum is raised once per matching cell in each run, with no check for an
					// earlier raise. Two runs that reach the same cube therefore raise it twice.
					gameCube.OutputNum++;
				}
			}

			{
				GameCube gameCube = GetCubeScriptWithTarget (x1, downY + 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_148 = Instantiate (fishPowerPrefab_4_1);
					fp_148.transform.parent = _powerPanel.transform;
					fp_148.transform.localPosition = GetCubePosition (x1, downY + 1);
					gameCube.OutputNum++;
				}
			}

			/////////////// [Find Run 3,4] ///////////////
			{
				// Left column x1-1, from upY-1 to upY+2: rows 2 to 5 in the example.
				GameCube gameCube = GetCubeScriptWithTarget (x1 - 1, upY - 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_149 = Instantiate (fishPowerPrefab_4_1);
					fp_149.transform.parent = _powerPanel.transform;
					fp_149.transform.localPosition = GetCubePosition (x1 - 1, upY - 1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (x1 - 1, upY);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_150 = Instantiate (fishPowerPrefab_4_1);
					fp_150.transform.parent = _powerPanel.transform;
					fp_150.transform.localPosition = GetCubePosition (x1 - 1, upY);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (x1 - 1, upY + 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_151 = Instantiate (fishPowerPrefab_4_1);
					fp_151.transform.parent = _powerPanel.transform;
					fp_151.transform.localPosition = GetCubePosition (x1 - 1, upY + 1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (x1 - 1, upY + 2);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_152 = Instantiate (fishPowerPrefab_4_1);
					fp_152.transform.parent = _powerPanel.transform;
					fp_152.transform.localPosition = GetCubePosition (x1 - 1, upY + 2);
					gameCube.OutputNum++;
				}
			}

			/////////////// [Find Run 5,7] ///////////////
			{
				// The left column continues at downY and downY+1, rows 6 and 7 in the example,
				// completing rows 2 to 7.
				GameCube gameCube = GetCubeScriptWithTarget (x1 - 1, downY);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_153 = Instantiate (fishPowerPrefab_4_1);
					fp_153.transform.parent = _powerPanel.transform;
					fp_153.transform.localPosition = GetCubePosition (x1 - 1, downY);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (x1 - 1, downY + 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_154 = Instantiate (fishPowerPrefab_4_1);
					fp_154.transform.parent = _powerPanel.transform;
					fp_154.transform.localPosition = GetCubePosition (x1 - 1, downY + 1);
					gameCube.OutputNum++;
				}
			}

			/////////////// [Find Run 8,10] ///////////////
			{
				// Right column x1+1 mirrors the left one: upY-1..upY+2 here, then downY..downY+1
				// below.
				GameCube gameCube = GetCubeScriptWithTarget (x1 + 1, upY - 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_155 = Instantiate (fishPowerPrefab_4_1);
					fp_155.transform.parent = _powerPanel.transform;
					fp_155.transform.localPosition = GetCubePosition (x1 + 1, upY - 1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (x1 + 1, upY);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_156 = Instantiate (fishPowerPrefab_4_1);
					fp_156.transform.parent = _powerPanel.transform;
					fp_156.transform.localPosition = GetCubePosition (x1 + 1, upY);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (x1 + 1, upY + 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_157 = Instantiate (fishPowerPrefab_4_1);
					fp_157.transform.parent = _powerPanel.transform;
					fp_157.transform.localPosition = GetCubePosition (x1 + 1, upY + 1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (x1 + 1, upY + 2);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_158 = Instantiate (fishPowerPrefab_4_1);
					fp_158.transform.parent = _powerPanel.transform;
					fp_158.transform.localPosition = GetCubePosition (x1 + 1, upY + 2);
					gameCube.OutputNum++;
				}
			}

			/////////////// [Find Run 11,13] ///////////////
			{
				// Rows downY and downY+1 of the right column close the 14-cell scan for the
				// vertical case.
				GameCube gameCube = GetCubeScriptWithTarget (x1 + 1, downY);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_159 = Instantiate (fishPowerPrefab_4_1);
					fp_159.transform.parent = _powerPanel.transform;
					fp_159.transform.localPosition = GetCubePosition (x1 + 1, downY);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (x1 + 1, downY + 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_160 = Instantiate (fishPowerPrefab_4_1);
					fp_160.transform.parent = _powerPanel.transform;
					fp_160.transform.localPosition = GetCubePosition (x1 + 1, downY + 1);
					gameCube.OutputNum++;
				}
			}
		} else {
			// leftX and rightX become the smallest and largest of x1..x4, and every check below
			// uses row y1. For cells in row 5 at x 4, 5, 6 and 7, leftX is 4 and rightX is 7.
			int leftX = x1;
			int rightX = x1;

			if (leftX > x2)
				leftX = x2;
			if (leftX > x3)
				leftX = x3;
			if (leftX > x4)
				leftX = x4;

			if (rightX < x2)
				rightX = x2;
			if (rightX < x3)
				rightX = x3;
			if (rightX < x4)
				rightX = x4;

			/////////////// [GameObject fp_64 [Channal]] ///////////////
			/////////////// [Find Run 1,2] ///////////////
			{
				// This is the same 14-cell pattern turned sideways. It checks the cells just
				// beyond leftX and rightX in row y1, then rows y1-1 and y1+1 from leftX-1 to
				// rightX+1. For the example, that is (3,5), (8,5), and columns 3 to 8 of rows 4
				// and 6.
				GameCube gameCube = GetCubeScriptWithTarget (leftX - 1, y1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_161 = Instantiate (fishPowerPrefab_4_1);
					fp_161.transform.parent = _powerPanel.transform;
					fp_161.transform.localPosition = GetCubePosition (leftX - 1, y1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (rightX + 1, y1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_162 = Instantiate (fishPowerPrefab_4_1);
					fp_162.transform.parent = _powerPanel.transform;
					fp_162.transform.localPosition = GetCubePosition (rightX + 1, y1);
					gameCube.OutputNum++;
				}
			}

			/////////////// [Find Run 3,4] ///////////////
			{
				// Row y1-1 from leftX-1 to leftX+2: columns 3 to 6 in the example.
				GameCube gameCube = GetCubeScriptWithTarget (leftX - 1, y1 - 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_163 = Instantiate (fishPowerPrefab_4_1);
					fp_163.transform.parent = _powerPanel.transform;
					fp_163.transform.localPosition = GetCubePosition (leftX - 1, y1 - 1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (leftX, y1 - 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_164 = Instantiate (fishPowerPrefab_4_1);
					fp_164.transform.parent = _powerPanel.transform;
					fp_164.transform.localPosition = GetCubePosition (leftX, y1 - 1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (leftX + 1, y1 - 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_165 = Instantiate (fishPowerPrefab_4_1);
					fp_165.transform.parent = _powerPanel.transform;
					fp_165.transform.localPosition = GetCubePosition (leftX + 1, y1 - 1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (leftX + 2, y1 - 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_166 = Instantiate (fishPowerPrefab_4_1);
					fp_166.transform.parent = _powerPanel.transform;
					fp_166.transform.localPosition = GetCubePosition (leftX + 2, y1 - 1);
					gameCube.OutputNum++;
				}
			}

			/////////////// [Find Run 5,7] ///////////////
			{
				// rightX and rightX+1 finish row y1-1 with columns 7 and 8. As in the vertical
				// case, the two parts join up only when rightX is leftX+3.
				GameCube gameCube = GetCubeScriptWithTarget (rightX, y1 - 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_167 = Instantiate (fishPowerPrefab_4_1);
					fp_167.transform.parent = _powerPanel.transform;
					fp_167.transform.localPosition = GetCubePosition (rightX, y1 - 1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (rightX + 1, y1 - 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_168 = Instantiate (fishPowerPrefab_4_1);
					fp_168.transform.parent = _powerPanel.transform;
					fp_168.transform.localPosition = GetCubePosition (rightX + 1, y1 - 1);
					gameCube.OutputNum++;
				}
			}

			/////////////// [Find Run 8,10] ///////////////
			{
				// Row y1+1 repeats the same six column offsets as row y1-1.
				GameCube gameCube = GetCubeScriptWithTarget (leftX - 1, y1 + 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_169 = Instantiate (fishPowerPrefab_4_1);
					fp_169.transform.parent = _powerPanel.transform;
					fp_169.transform.localPosition = GetCubePosition (leftX - 1, y1 + 1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (leftX, y1 + 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_170 = Instantiate (fishPowerPrefab_4_1);
					fp_170.transform.parent = _powerPanel.transform;
					fp_170.transform.localPosition = GetCubePosition (leftX, y1 + 1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (leftX + 1, y1 + 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_171 = Instantiate (fishPowerPrefab_4_1);
					fp_171.transform.parent = _powerPanel.transform;
					fp_171.transform.localPosition = GetCubePosition (leftX + 1, y1 + 1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (leftX + 2, y1 + 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_172 = Instantiate (fishPowerPrefab_4_1);
					fp_172.transform.parent = _powerPanel.transform;
					fp_172.transform.localPosition = GetCubePosition (leftX + 2, y1 + 1);
					gameCube.OutputNum++;
				}
			}

			/////////////// [Find Run 11,13] ///////////////
			{
				// These are the last two cells of the horizontal scan, rightX and rightX+1 in row
				// y1+1.
				GameCube gameCube = GetCubeScriptWithTarget (rightX, y1 + 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_173 = Instantiate (fishPowerPrefab_4_1);
					fp_173.transform.parent = _powerPanel.transform;
					fp_173.transform.localPosition = GetCubePosition (rightX, y1 + 1);
					gameCube.OutputNum++;
				}
			}
			{
				GameCube gameCube = GetCubeScriptWithTarget (rightX + 1, y1 + 1);
				if (gameCube != null && StageManager.GetInstance ().CubeTypeInGather (gameCube.GetCubeType())) {
					GameObject fp_174 = Instantiate (fishPowerPrefab_4_1);
					fp_174.transform.parent = _powerPanel.transform;
					fp_174.transform.localPosition = GetCubePosition (rightX + 1, y1 + 1);
					gameCube.OutputNum++;
				}
			}
		}

		// The OutputNum changes are already applied at this point; only the display count is held
		// for another 0.2 seconds.
		yield return new WaitForSeconds (0.2f);
		// This decrement pairs with the increment at the start, returning fishPowerDisplayCount to
		// its value from before this run.
		fishPowerDisplayCount--;
	}
}
