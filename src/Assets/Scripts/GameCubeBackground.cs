/*
 * Handles presses on a board background tile. It works out the tile's grid cell, and while
 * GameEngine's ChuiMode is on, a first press selects that cell and a repeat press charges corns
 * and reports the cell destroyed.
 */
using UnityEngine;

public class GameCubeBackground : MonoBehaviour
{
    private int _xCo;
    private int _yCo;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnPress(bool press)
    {
        // Row comes from y and column from x, one cell per 80 units, truncated. For example, local
        // position (160, 250) gives _xCo 3 and _yCo 2.
        _xCo = (int)(this.transform.localPosition.y / 80f);
        _yCo = (int)(this.transform.localPosition.x / 80f);

        if (StageManager.GetInstance().BackgroundBlockWall(_xCo, _yCo))
            return;

        if (GameEngine.GetInstance().ChuiMode)
        {
            // A first press moves the ChuiScript marker to this cell, offset 40 in x and y. A
            // second press on the same cell destroys it and ends ChuiMode. Releases do nothing.
            if (press)
            {
                if (GameEngine.GetInstance().ChuiX == _xCo && GameEngine.GetInstance().ChuiY == _yCo)
                {
                    DestroyByChui();
                    GameEngine.GetInstance().ChuiMode = false;
                    return;
                }
                ChuiScript.GetInstance().transform.localPosition = new Vector3(this.transform.localPosition.x + 40f, this.transform.localPosition.y + 40f, -2);
                GameEngine.GetInstance().ChuiX = _xCo;
                GameEngine.GetInstance().ChuiY = _yCo;
            }

            return;
        }
    }

    private void DestroyByChui()
    {
        UserManager.GetInstance().UseCorns(UserManager.GetInstance().CHUI_COST_CORNS);
        MusicManager.GetInstance().PlaySE(3, 100, 1);
        GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _xCo, _yCo, true);
    }
}
