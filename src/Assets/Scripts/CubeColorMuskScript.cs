/*
 * Stores a grid coordinate handed in through SetXY; on start it enters the hidden state and caches
 * the UISprite on its object.
 */
using UnityEngine;

public class CubeColorMuskScript : MonoBehaviour {

    UISprite _sprite;
    UISprite tempSprite;
    int _xCo;
    int _yCo;

    int _state;
    const int STATE_HIDE = 0;
    const int STATE_SHOW = 1;

    const float ALPHA_SPEED = 5.0f;

    public void SetXY(int xCo, int yCo)
    {
        _xCo = xCo;
        _yCo = yCo;
    }

    // Use this for initialization
    void Start () {
        _state = STATE_HIDE;
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
