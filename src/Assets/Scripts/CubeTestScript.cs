/*
 * Debug label for one cell: each frame it forces scale 18 and shows CubeReflectionTest for the
 * cell given by SetCoordinates, which starts at 0,0.
 */
using UnityEngine;

public class CubeTestScript : MonoBehaviour
{
    int xCo = 0;
    int yCo = 0;

    UILabel _label;

    void Start ()
    {
        _label = GetComponent(typeof(UILabel)) as UILabel;
    }


    void Update ()
    {
        _label.transform.localScale = new Vector3(18, 18, 1);

        _label.text = "(" + xCo.ToString() + "," + yCo.ToString() + ")" + GameEngine.GetInstance().GetCubeType(xCo, yCo) + ":" + GameEngine.GetInstance().CubeReflectionTest(xCo, yCo);



        _label.text = GameEngine.GetInstance().CubeReflectionTest(xCo, yCo);

        _label.alpha = 1;


    }

    public void SetCoordinates(int x, int y)
    {
        xCo = x;
        yCo = y;
    }

}
