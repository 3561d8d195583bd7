using UnityEngine;

public class DestroyMe : MonoBehaviour
{
    int _frames;

    public int seconds = 2;

    // Use this for initialization
    void Start()
    {
        _frames = 0;
    }

    // Update is called once per frame
    void Update()
    {
        _frames++;
        // Counts frames, not time: the object is destroyed on frame seconds * FPS + 1, assuming a
        // steady frame rate.
        if (_frames > seconds * ConstDefines.FPS)
        {
            Destroy(this.gameObject);
        }
    }
}
