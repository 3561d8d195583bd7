/*
 * Chooses and places the sprites that draw a GameCube. SetCubeType stores a type code and dresses
 * the child "Background" UISprite, and any power-up flag overrides the code. The other methods
 * turn the cube into a mushroom or cloud wall, manage an overlay child named "MuskSprite" (musk
 * variants as muskType 1–4, spread ice as muskType 5), and hand that overlay to a neighbouring
 * cube. muskType is the shared state: the Enable methods set it, DisableMusk and
 * DisableMuskSpreadIce reset it to 0, and UpdateSpreadIceAnim reads it on each call to fade the
 * spread-ice overlay in or out. The GameEngine singleton supplies the tile size and receives
 * notices of type changes, overlay moves and destruction.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
    /// <summary>
    /// Stores the type code, then picks the Background sprite. Power-up flags take priority and
    /// return early in a fixed order: destroy-type or destroy-all, then row, column, bomb and
    /// bomb5. Otherwise the switch on _type picks the sprite. Only the non-power path reaches the
    /// scale and position step at the end, so a power sprite keeps whatever scale it already had.
    /// </summary>
    public void SetCubeType(int type, bool selected = false)
    {
        // _type is written before any early return, so a power cube still records the code it was
        // given even though its sprite ignores it.
        _type = type;

        // Requires a direct child named "Background" with a UISprite. Transform.Find returns null
        // when no such child exists, and the .gameObject access would then throw.
        var background = (UISprite)transform.Find("Background").gameObject.GetComponent(typeof (UISprite));

        // Checked first, so a cube carrying both this flag and, for example, _powerDestroyRow
        // shows CubePowerSuper.
        if (_powerDestroyThisType || _powerDestroyAll)
        {
            background.spriteName = "CubePowerSuper";
            background.depth = 15;

            return;
        }

        // The row and column branches below take the same steps and differ only in the sprite
        // name.
        if (_powerDestroyRow)
        {
            background.spriteName = "CubePowerRow";
            background.depth = 15;
            // Random.Range with ints excludes the upper bound, so this yields 1 or 2 and the
            // half-turn happens on about half of the calls. Rotate is relative to the current
            // rotation, so repeated calls on the same cube can add or cancel a half-turn.
            if (Random.Range(1, 3) == 1)
            {
                background.transform.Rotate(new Vector3(0f, 0f, 1f), 180f);
            }

            return;
        }

        if (_powerDestroyColum)
        {
            background.spriteName = "CubePowerColum";
            background.depth = 15;
            // Same coin flip as the row branch: a result of 1 gives a half-turn, 2 leaves the
            // sprite as it is.
            if (Random.Range(1, 3) == 1)
            {
                background.transform.Rotate(new Vector3(0f, 0f, 1f), 180f);
            }

            return;
        }

        // Checked before _powerBomb5, so with both flags set the cube shows CubePowerBomb3.
        if (_powerBomb)
        {
            background.spriteName = "CubePowerBomb3";
            background.depth = 15;

            return;
        }

        if (_powerBomb5)
        {
            background.spriteName = "CubePowerBomb5";
            background.depth = 15;

            return;
        }


        // Rolled only while the index is still negative, so it is chosen once and kept across
        // later calls. Random.Range(1, 6) returns 1 to 5. The value is not read in this method.
        if (_cubeRandomIndex < 0)
        {
            _cubeRandomIndex = Random.Range(1, 6);
        }

        // C# matches case labels by value, so the scattered order of the cases below has no
        // effect. Almost every branch sets depth 15. Codes 1–7 skip MakePixelPerfect, and 64 sets
        // only the sprite name.
        switch (_type)
        {
            // Codes 1–7 map one-to-one to Cube1…Cube7. Unlike the other codes they do not call
            // MakePixelPerfect, so their size comes from the localScale set after the switch.
            case 1:
                background.spriteName = "Cube1";
                background.depth = 15;
                break;
            case 2:
                background.spriteName = "Cube2";
                background.depth = 15;
                break;
            case 3:
                background.spriteName = "Cube3";
                background.depth = 15;
                break;
            case 4:
                background.spriteName = "Cube4";
                background.depth = 15;
                break;
            case 5:
                background.spriteName = "Cube5";
                background.depth = 15;
                break;
            case 6:
                background.spriteName = "Cube6";
                background.depth = 15;
                break;
            case 7:
                background.spriteName = "Cube7";
                background.depth = 15;
                break;
            // Code 27 is the only branch of this switch that also sets OutputNum to 1.
            case 27:
                background.spriteName = "CubeBug";
                background.depth = 15;
                background.MakePixelPerfect();
                OutputNum = 1;
                break;
            case 65:
                background.spriteName = "FruitPig";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            // Codes 24, 25 and 26 map to CubeEnemy1, 2 and 3; the cases are listed here in
            // reverse.
            case 26:
                background.spriteName = "CubeEnemy3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 25:
                background.spriteName = "CubeEnemy2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 24:
                background.spriteName = "CubeEnemy1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            // Codes 32–35 map in order to cubeEgg1–4.
            case 32:
                background.spriteName = "cubeEgg1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 33:
                background.spriteName = "cubeEgg2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 34:
                background.spriteName = "cubeEgg3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 35:
                background.spriteName = "cubeEgg4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            // The bomb codes 111, 136, 161 and 186 are 25 apart and map to CubeBomb1, 2, 3 and 5
            // in that order.
            case 111:
                background.spriteName = "CubeBomb1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 136:
                background.spriteName = "CubeBomb2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 161:
                background.spriteName = "CubeBomb3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 186:
                background.spriteName = "CubeBomb5";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            // Codes 60–63 map in order to cubePumpkin1–4.
            case 60:
                background.spriteName = "cubePumpkin1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 61:
                background.spriteName = "cubePumpkin2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 62:
                background.spriteName = "cubePumpkin3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 63:
                background.spriteName = "cubePumpkin4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            // Codes 87–89 map in order to CubeHoneyPot1–3.
            case 87:
                background.spriteName = "CubeHoneyPot1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 88:
                background.spriteName = "CubeHoneyPot2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 89:
                background.spriteName = "CubeHoneyPot3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            // 96 is the code ChangeToCloudWall passes to ChangeCubeType; 97 and 98 follow with
            // CloudWall2 and CloudWall3.
            case 96:
                background.spriteName = "CloudWall1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 97:
                background.spriteName = "CloudWall2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 98:
                background.spriteName = "CloudWall3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            // 8 is the code ChangeToMushroom passes to ChangeCubeType; codes 8–12 map in order to
            // CubeMushroom1–5.
            case 8:
                background.spriteName = "CubeMushroom1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 9:
                background.spriteName = "CubeMushroom2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 10:
                background.spriteName = "CubeMushroom3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 11:
                background.spriteName = "CubeMushroom4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 12:
                background.spriteName = "CubeMushroom5";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            // 765 is one of the three codes that the block after the switch enlarges to twice the
            // tile size and shifts by half a tile. Codes 766–768 below use the same sprite at
            // alpha 0, so only a 765 cell draws it visibly.
            case 765:
                background.spriteName = "CubeBowling";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            // Alpha 0 keeps the sprite assigned but invisible; 766 and 768 do the same.
            case 767:
                background.spriteName = "CubeBowling";
                background.depth = 15;
                background.MakePixelPerfect();
                background.alpha = 0;
                break;
            case 766:
                background.spriteName = "CubeBowling";
                background.depth = 15;
                background.MakePixelPerfect();
                background.alpha = 0;
                break;
            case 768:
                background.spriteName = "CubeBowling";
                background.depth = 15;
                background.MakePixelPerfect();
                background.alpha = 0;
                break;
            // Same pattern as 765: 769 is drawn and then enlarged after the switch, while 770–772
            // get CubePanBase at alpha 0.
            case 769:
                background.spriteName = "CubePanBase";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 770:
                background.spriteName = "CubePanBase";
                background.depth = 15;
                background.MakePixelPerfect();
                background.alpha = 0;
                break;
            case 771:
                background.spriteName = "CubePanBase";
                background.depth = 15;
                background.MakePixelPerfect();
                background.alpha = 0;
                break;
            case 772:
                background.spriteName = "CubePanBase";
                background.depth = 15;
                background.MakePixelPerfect();
                background.alpha = 0;
                break;
            // Same pattern again: 773 is drawn and enlarged, while 774–776 get CubeBear at alpha
            // 0. The cases appear as 775, 774, 776, which does not affect matching.
            case 773:
                background.spriteName = "CubeBear";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 775:
                background.spriteName = "CubeBear";
                background.depth = 15;
                background.MakePixelPerfect();
                background.alpha = 0;
                break;
            case 774:
                background.spriteName = "CubeBear";
                background.depth = 15;
                background.MakePixelPerfect();
                background.alpha = 0;
                break;
            case 776:
                background.spriteName = "CubeBear";
                background.depth = 15;
                background.MakePixelPerfect();
                background.alpha = 0;
                break;
            // 764 maps to CubeEggyPot, and 760–762 below map to CubeEggy-1 to -3. 763 has no case,
            // so it falls to default.
            case 764:
                background.spriteName = "CubeEggyPot";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 760:
                background.spriteName = "CubeEggy-1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 761:
                background.spriteName = "CubeEggy-2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 762:
                background.spriteName = "CubeEggy-3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            // Two stacked labels share one branch, so 759 and 790 both show CubeWindmill-empty.
            case 759:
            case 790:
                background.spriteName = "CubeWindmill-empty";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            // 788 maps to CubeHat_universal, separate from the numbered hats 753–758 below, which
            // map in order to CubeHat_1–6.
            case 788:
                background.spriteName = "CubeHat_universal";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
                
            case 753:
                background.spriteName = "CubeHat_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 754:
                background.spriteName = "CubeHat_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 755:
                background.spriteName = "CubeHat_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 756:
                background.spriteName = "CubeHat_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 757:
                background.spriteName = "CubeHat_5";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 758:
                background.spriteName = "CubeHat_6";
                background.depth = 15;
                background.MakePixelPerfect();
                break;


            // 750 and 751 map to CubeUFO_1 and _2, 747–749 below map to CubePiggy1–3, 746 maps to
            // CubeBallSpot and 745 to CubeBall.
            case 750:
                background.spriteName = "CubeUFO_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 751:
                background.spriteName = "CubeUFO_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 747:
                background.spriteName = "CubePiggy1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 748:
                background.spriteName = "CubePiggy2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 749:
                background.spriteName = "CubePiggy3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;


            case 746:
                background.spriteName = "CubeBallSpot";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 745:
                background.spriteName = "CubeBall";
                background.depth = 15;
                background.MakePixelPerfect();
                break;


            // Codes 717–720 map in order to CubeCandyBox1–4.
            case 717:
                background.spriteName = "CubeCandyBox1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 718:
                background.spriteName = "CubeCandyBox2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 719:
                background.spriteName = "CubeCandyBox3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 720:
                background.spriteName = "CubeCandyBox4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            // Codes 721–744 fill a 6-by-4 grid of CubeCandyPot_i_j, where code = 721 + 4·(i−1) +
            // (j−1). For example, 734 − 721 = 13 = 4·3 + 1, so i = 4 and j = 2, giving
            // CubeCandyPot_4_2.
            case 721:
                background.spriteName = "CubeCandyPot_1_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 722:
                background.spriteName = "CubeCandyPot_1_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 723:
                background.spriteName = "CubeCandyPot_1_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 724:
                background.spriteName = "CubeCandyPot_1_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;


            case 725:
                background.spriteName = "CubeCandyPot_2_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 726:
                background.spriteName = "CubeCandyPot_2_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 727:
                background.spriteName = "CubeCandyPot_2_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 728:
                background.spriteName = "CubeCandyPot_2_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;


            case 729:
                background.spriteName = "CubeCandyPot_3_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 730:
                background.spriteName = "CubeCandyPot_3_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 731:
                background.spriteName = "CubeCandyPot_3_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 732:
                background.spriteName = "CubeCandyPot_3_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;


            case 733:
                background.spriteName = "CubeCandyPot_4_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 734:
                background.spriteName = "CubeCandyPot_4_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 735:
                background.spriteName = "CubeCandyPot_4_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 736:
                background.spriteName = "CubeCandyPot_4_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;


            case 737:
                background.spriteName = "CubeCandyPot_5_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 738:
                background.spriteName = "CubeCandyPot_5_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 739:
                background.spriteName = "CubeCandyPot_5_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 740:
                background.spriteName = "CubeCandyPot_5_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;


            case 741:
                background.spriteName = "CubeCandyPot_6_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 742:
                background.spriteName = "CubeCandyPot_6_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 743:
                background.spriteName = "CubeCandyPot_6_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 744:
                background.spriteName = "CubeCandyPot_6_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            // 715 maps to CubeSoap and 714 to CubeWasher.
            case 715:
                background.spriteName = "CubeSoap";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 714:
                background.spriteName = "CubeWasher";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            // Codes 780–785 map to CubeFoam_normal_1 to _6, a range separate from the 666–713 foam
            // codes.
            case 780:
                background.spriteName = "CubeFoam_normal_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 781:
                background.spriteName = "CubeFoam_normal_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 782:
                background.spriteName = "CubeFoam_normal_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 783:
                background.spriteName = "CubeFoam_normal_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 784:
                background.spriteName = "CubeFoam_normal_5";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 785:
                background.spriteName = "CubeFoam_normal_6";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            // Codes 666–701 fill a 6-by-6 grid of CubeFoam_i_j, where code = 666 + 6·(i−1) +
            // (j−1). For example, 681 − 666 = 15 = 6·2 + 3, so i = 3 and j = 4, giving
            // CubeFoam_3_4.
            case 666:
                background.spriteName = "CubeFoam_1_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 667:
                background.spriteName = "CubeFoam_1_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 668:
                background.spriteName = "CubeFoam_1_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 669:
                background.spriteName = "CubeFoam_1_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 670:
                background.spriteName = "CubeFoam_1_5";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 671:
                background.spriteName = "CubeFoam_1_6";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 672:
                background.spriteName = "CubeFoam_2_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 673:
                background.spriteName = "CubeFoam_2_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 674:
                background.spriteName = "CubeFoam_2_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 675:
                background.spriteName = "CubeFoam_2_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 676:
                background.spriteName = "CubeFoam_2_5";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 677:
                background.spriteName = "CubeFoam_2_6";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 678:
                background.spriteName = "CubeFoam_3_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 679:
                background.spriteName = "CubeFoam_3_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 680:
                background.spriteName = "CubeFoam_3_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 681:
                background.spriteName = "CubeFoam_3_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 682:
                background.spriteName = "CubeFoam_3_5";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 683:
                background.spriteName = "CubeFoam_3_6";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 684:
                background.spriteName = "CubeFoam_4_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 685:
                background.spriteName = "CubeFoam_4_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 686:
                background.spriteName = "CubeFoam_4_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 687:
                background.spriteName = "CubeFoam_4_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 688:
                background.spriteName = "CubeFoam_4_5";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 689:
                background.spriteName = "CubeFoam_4_6";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 690:
                background.spriteName = "CubeFoam_5_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 691:
                background.spriteName = "CubeFoam_5_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 692:
                background.spriteName = "CubeFoam_5_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 693:
                background.spriteName = "CubeFoam_5_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 694:
                background.spriteName = "CubeFoam_5_5";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 695:
                background.spriteName = "CubeFoam_5_6";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 696:
                background.spriteName = "CubeFoam_6_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 697:
                background.spriteName = "CubeFoam_6_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 698:
                background.spriteName = "CubeFoam_6_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 699:
                background.spriteName = "CubeFoam_6_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 700:
                background.spriteName = "CubeFoam_6_5";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 701:
                background.spriteName = "CubeFoam_6_6";
                background.depth = 15;
                background.MakePixelPerfect();
                break;



            // 702 and 703 map to CubeFoam_Fix and CubeFoam_Fix2, then 704–707 map to
            // CubeFoam_Fix_3 to _6, and 708–713 map to CubeFoam_Fix2_1 to _6. The lookup uses
            // these strings exactly as written.
            case 702:
                background.spriteName = "CubeFoam_Fix";
                background.depth = 15;
                background.MakePixelPerfect();
                break;


            case 703:
                background.spriteName = "CubeFoam_Fix2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 704:
                background.spriteName = "CubeFoam_Fix_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 705:
                background.spriteName = "CubeFoam_Fix_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 706:
                background.spriteName = "CubeFoam_Fix_5";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 707:
                background.spriteName = "CubeFoam_Fix_6";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 708:
                background.spriteName = "CubeFoam_Fix2_1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 709:
                background.spriteName = "CubeFoam_Fix2_2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 710:
                background.spriteName = "CubeFoam_Fix2_3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 711:
                background.spriteName = "CubeFoam_Fix2_4";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 712:
                background.spriteName = "CubeFoam_Fix2_5";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            case 713:
                background.spriteName = "CubeFoam_Fix2_6";
                background.depth = 15;
                background.MakePixelPerfect();
                break;

            

            // Codes 36–38 map in order to cubeFlower1–3.
            case 36:
                background.spriteName = "cubeFlower1";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 37:
                background.spriteName = "cubeFlower2";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            case 38:
                background.spriteName = "cubeFlower3";
                background.depth = 15;
                background.MakePixelPerfect();
                break;
            // 64 sets only the sprite name, so depth and pixel size stay as they were before this
            // call; only the scale set after the switch changes.
            case 64:
                background.spriteName = "CubeDiamond";
                break;
            // Any other code destroys the UISprite component, not the Background object. Unity's
            // Destroy takes effect at the end of the frame, so the code below can still reach
            // background.transform during this call.
            default:
                Destroy(background);
                break;
        }
        
        // Every non-power path reaches this line, which sets the Background to 80 by 80 local
        // units and overrides any earlier scale. The three codes below replace this scale.
        background.transform.localScale = new Vector3(80, 80, 1);
        // Only 765, 769 and 773 are enlarged. The scale becomes twice the tile size, and the
        // sprite moves half a tile along positive x and y. With tileWidth and tileHeight of 80,
        // the scale becomes 160 by 160 and a sprite at (0, 0) moves to (40, 40). The shift adds to
        // the current localPosition, so each repeat call shifts the sprite again.
        if (_type == 765 || _type == 769 ||
            _type == 773)
        {
            background.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * 2, GameEngine.GetInstance().tileHeight * 2, 1);
            background.transform.localPosition = new Vector3(background.transform.localPosition.x + GameEngine.GetInstance().tileWidth / 2.0f, background.transform.localPosition.y + GameEngine.GetInstance().tileHeight / 2.0f, background.transform.localPosition.z);
        }


    }

    /// <summary>
    /// Turns the cube into code 8 (CubeMushroom1 in SetCubeType) unless IsNonCanChangeToMushroom
    /// vetoes it; a vetoed call changes nothing and sends no notice. On success the engine receives
    /// this cell's grid coordinates, and OutputNum is set to 1.
    /// </summary>
    public void ChangeToMushroom()
    {
        if (IsNonCanChangeToMushroom())
        {
            return;
        }
        

        ChangeCubeType(8);
        GameEngine.GetInstance().NotifyCubeChangeToMushroom(_xCo, _yCo, gameObject);
        
        OutputNum = 1;
    }

    /// <summary>
    /// Follows the same sequence as ChangeToMushroom with code 96 (CloudWall1), but has no veto
    /// check. It reports through the same NotifyCubeChangeToMushroom call.
    /// </summary>
    public void ChangeToCloudWall()
    {
        ChangeCubeType(96);
        GameEngine.GetInstance().NotifyCubeChangeToMushroom(_xCo, _yCo, gameObject);
        OutputNum = 1;        
    }

    /// <summary>
    /// Frame-by-frame fade for the spread-ice overlay, driven by muskType: at 5 the overlay fades
    /// in, and at any other value it fades out and is then destroyed. Once the overlay is gone the
    /// method returns at once, so it can be called every frame whether or not an overlay exists.
    /// </summary>
    public void UpdateSpreadIceAnim()
    {
        if (_spreadIceSprite == null)
        {
            return;
        }

        if (muskType == 5)
        {
            // The rate is 2.5 alpha units per second, so from 0 the overlay is opaque after 0.4 s;
            // at 60 fps each frame adds about 0.042.
            _spreadIceSprite.alpha += 2.5f*Time.deltaTime;
            if (_spreadIceSprite.alpha > 1f)
            {
                _spreadIceSprite.alpha = 1f;
            }
        }
        else
        {
            // Fades out at the same rate. For example, from 1 with a deltaTime of 0.02, alpha
            // drops to 0.95 and reaches 0 after 0.4 s.
            _spreadIceSprite.alpha -= 2.5f * Time.deltaTime;
            if (_spreadIceSprite.alpha <= 0f)
            {
                // The field is cleared so later calls take the early return and
                // EnableMuskSpreadIce builds a fresh overlay.
                Destroy(_spreadIceSprite.gameObject);
                _spreadIceSprite = null;
            }

        }
    }

    /// <summary>
    /// Clears muskType without touching the sprite, so the overlay then fades out and is destroyed
    /// through UpdateSpreadIceAnim. The engine is told the spread ice was destroyed and is asked to
    /// start a spread-ice bullet from this cell's grid and world positions.
    /// </summary>
    public void DisableMuskSpreadIce()
    {
        muskType = 0;
        GameEngine.GetInstance().SpreadIceDestroyed = true;
        GameEngine.GetInstance().BirthASpreadIceBulletRandom(_xCo, _yCo, transform.position);
    }

    /// <summary>
    /// Creates the overlay only when the cached field is null, so a repeat call reuses it and
    /// restarts its fade from alpha 0. The child is scaled to one tile and named "MuskSprite", the
    /// same name the musk methods look up by, so DisableMusk and the Enable musk methods also find
    /// this object.
    /// </summary>
    public void EnableMuskSpreadIce()
    {
        if (_spreadIceSprite == null)
        {
            GameObject obj3 = Instantiate(FruitChainPrefab) as GameObject;
            obj3.transform.parent = transform;
            obj3.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj3.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
            obj3.name = "MuskSprite";
            _spreadIceSprite = (UISprite)obj3.GetComponent(typeof(UISprite));
        }

        _spreadIceSprite.spriteName = "CubeSpreadIce";
        _spreadIceSprite.alpha = 0;
        // muskType 5 is the value UpdateSpreadIceAnim fades in for. OutputNum is set to 1, as in
        // the type changes above.
        muskType = 5;
        OutputNum = 1;
    }

    /// <summary>
    /// Looks up the child "MuskSprite" and, if it is absent, creates one from FruitChainPrefab at
    /// the cube's centre and one tile in size. It then sets the CubeMusk1 sprite and muskType 1.
    /// Reusing an existing child lets MoveMuskToCube hand over its reparented object instead of
    /// creating a second one.
    /// </summary>
    public void EnableMusk1()
    {
        UISprite muskSprite;

        if (transform.Find("MuskSprite") == null)
        {
            GameObject muskSpriteObject = Instantiate(FruitChainPrefab) as GameObject;
            muskSpriteObject.transform.parent = transform;
            muskSpriteObject.transform.localPosition = new Vector3(0, 0, 0);
            muskSpriteObject.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight, 1);

            muskSpriteObject.name = "MuskSprite";
            muskSprite = (UISprite) muskSpriteObject.GetComponent(typeof (UISprite));
        }
        else
        {
            var muskObj = transform.Find("MuskSprite").gameObject;
            muskSprite = (UISprite) muskObj.GetComponent(typeof (UISprite));
        }

        muskSprite.spriteName = "CubeMusk1";

        muskType = 1;
    }

    /// <summary>
    /// Identical to EnableMusk1 except for the CubeMusk2 sprite and muskType 2.
    /// </summary>
    public void EnableMusk2()
    {
        UISprite muskSprite;

        if (transform.Find("MuskSprite") == null)
        {
            GameObject muskSpriteObject = Instantiate(FruitChainPrefab) as GameObject;
            muskSpriteObject.transform.parent = transform;
            muskSpriteObject.transform.localPosition = new Vector3(0, 0, 0);
            muskSpriteObject.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight, 1);

            muskSpriteObject.name = "MuskSprite";
            muskSprite = (UISprite)muskSpriteObject.GetComponent(typeof(UISprite));
        }
        else
        {
            var muskObj = transform.Find("MuskSprite").gameObject;
            muskSprite = (UISprite)muskObj.GetComponent(typeof(UISprite));
        }

        muskSprite.spriteName = "CubeMusk2";

        muskType = 2;
    }

    /// <summary>
    /// Identical to EnableMusk1 except for the CubeMusk3 sprite and muskType 3.
    /// </summary>
    public void EnableMusk3()
    {
        UISprite muskSprite;

        if (transform.Find("MuskSprite") == null)
        {
            GameObject muskSpriteObject = Instantiate(FruitChainPrefab) as GameObject;
            muskSpriteObject.transform.parent = transform;
            muskSpriteObject.transform.localPosition = new Vector3(0, 0, 0);
            muskSpriteObject.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight, 1);

            muskSpriteObject.name = "MuskSprite";
            muskSprite = (UISprite)muskSpriteObject.GetComponent(typeof(UISprite));
        }
        else
        {
            var muskObj = transform.Find("MuskSprite").gameObject;
            muskSprite = (UISprite)muskObj.GetComponent(typeof(UISprite));
        }

        muskSprite.spriteName = "CubeMusk3";

        muskType = 3;
    }

    /// <summary>
    /// Same steps with the CubeDMusk sprite and muskType 4. MoveDMuskToCube relies on this method
    /// reusing the reparented child.
    /// </summary>
    public void EnableDMusk()
    {
        UISprite muskSprite;

        if (transform.Find("MuskSprite") == null)
        {
            GameObject muskSpriteObject = Instantiate(FruitChainPrefab) as GameObject;
            muskSpriteObject.transform.parent = transform;
            muskSpriteObject.transform.localPosition = new Vector3(0, 0, 0);
            muskSpriteObject.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,
                GameEngine.GetInstance().tileHeight, 1);

            muskSpriteObject.name = "MuskSprite";
            muskSprite = (UISprite)muskSpriteObject.GetComponent(typeof(UISprite));
        }
        else
        {
            var muskObj = transform.Find("MuskSprite").gameObject;
            muskSprite = (UISprite)muskObj.GetComponent(typeof(UISprite));
        }

        muskSprite.spriteName = "CubeDMusk";

        muskType = 4;
    }

    /// <summary>
    /// Resets muskType even when no overlay child exists, then destroys the child if one is
    /// present. Unity destroys it at the end of the frame, so a Find later in the same frame can
    /// still return it.
    /// </summary>
    public void DisableMusk()
    {
        muskType = 0;

        if (transform.Find("MuskSprite") == null)
        {
            return;
        }

        Destroy(transform.Find("MuskSprite").gameObject);
    }

    /// <summary>
    /// Hands a type 1, 2 or 3 musk overlay to targetCube. It does nothing unless this cube has one
    /// of those overlays, the target is not already musked, and the "MuskSprite" child exists.
    /// </summary>
    public void MoveMuskToCube(GameCube targetCube)
    {
        if (!IsMusk1()
            && !IsMusk2()
            && !IsMusk3())
        {
            return;
        }

        if (targetCube.IsMusked())
        {
            return;
        }

        if (transform.Find("MuskSprite") == null)
        {
            return;
        }

        // Reparenting comes first. After it, this cube no longer has the child, so DisableMusk
        // below only resets muskType instead of destroying the overlay, and the target's Enable
        // call finds and reuses it. Assigning Transform.parent keeps the world position, so the
        // overlay starts out where it was, offset from the target.
        transform.Find("MuskSprite").gameObject.transform.parent = targetCube.transform;

        // The type checks run before DisableMusk resets this cube's muskType.
        if (IsMusk1())
        {
            targetCube.EnableMusk1();
        }
        if (IsMusk2())
        {
            targetCube.EnableMusk2();
        }
        if (IsMusk3())
        {
            targetCube.EnableMusk3();
        }

        DisableMusk();

        // A horizontal distance of more than 40 local units picks direction 1, and anything less
        // picks 2. A target 80 units to the side gives 80 > 40, so 1; a target in the same column
        // gives 0, so 2. The value is stored on this cube, not on targetCube.
        if (Mathf.Abs(targetCube.transform.localPosition.x - transform.localPosition.x) > 40f)
        {
            _muskMoveDirection = 1;
        }
        else
        {
            _muskMoveDirection = 2;
        }

        // Starts the target's move state, then reports this source cell's coordinates to the
        // engine.
        targetCube.StartMuskMove();
        GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
    }

    /// <summary>
    /// Only a piggy cube 3 jumps. targetCube is used only to refuse a musked target. The engine
    /// picks where to place the new piggy; if it reports success, this cube reports itself
    /// destroyed with its current and last coordinates and destroys its GameObject. If the engine
    /// returns false, nothing changes.
    /// </summary>
    public void JumpPiggyToCube(GameCube targetCube)
    {
        if (!IsPiggyCube3())
        {
            return;
        }

        if (targetCube.IsMusked())
        {
            return;
        }

        if (GameEngine.GetInstance().BirthPiggyRandom(_xCo, _yCo))
        {
            GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Performs the same handover as MoveMuskToCube for the muskType 4 overlay, but sets no move
    /// direction.
    /// </summary>
    public void MoveDMuskToCube(GameCube targetCube)
    {
        if (!IsDMusk())
        {
            return;
        }

        if (targetCube.IsMusked())
        {
            return;
        }

        if (transform.Find("MuskSprite") == null)
        {
            return;
        }

        // After this reparent, DisableMusk finds no child and only resets muskType. EnableDMusk on
        // the target then reuses the moved object, and StartDMuskMove begins its move.
        transform.Find("MuskSprite").gameObject.transform.parent = targetCube.transform;

        DisableMusk();
        targetCube.EnableDMusk();
        targetCube.StartDMuskMove();

        GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
    }

    /// <summary>
    /// Prepares this cube's musk overlay for its move: it caches the overlay's UISprite, sets move
    /// type 1 and frame 0, and records the overlay's starting local rotation. Without a
    /// "MuskSprite" child it returns before touching the engine counter, so MoveMuskNum counts only
    /// moves that actually start.
    /// </summary>
    public void StartMuskMove()
    {
        if (transform.Find("MuskSprite") == null)
        {
            return;
        }

        GameObject muskSpriteObject = transform.Find("MuskSprite").gameObject;
        _muskSprite = (UISprite) muskSpriteObject.GetComponent(typeof (UISprite));
        _muskMoveType = 1;
        _muskMoveFrameIndex = 0;
        _muskOrigRotation = _muskSprite.transform.localRotation;

        // Adds one to the GameEngine singleton's MoveMuskNum for each move that starts.
        GameEngine.GetInstance().MoveMuskNum++;
    }
}
