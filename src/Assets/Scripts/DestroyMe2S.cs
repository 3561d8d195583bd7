using UnityEngine;

public class DestroyMe2S : MonoBehaviour
{

    int _frames;

    const int LIFE_TIME_BY_FRAME_COUNT = 50;

    // Use this for initialization
    void Start()
    {
        _frames = 0;
    }

    // Update is called once per frame
    void Update()
    {
        _frames++;
        // Destroyed on the 51st update, whatever the frame rate.
        if (_frames > LIFE_TIME_BY_FRAME_COUNT)
        {
            Destroy(this.gameObject);
        }
    }
}
