/*
 * Animates one streak that waits a random delay, then flies into a target point while shrinking,
 * and destroys itself on frame 40. SetTarget must run before Start, because Start places and
 * rotates the streak relative to the target.
 */
using UnityEngine;

public class FishPower_4_2_1 : MonoBehaviour
{
    private Vector3 _targetPos;
    private const int START_POS_OFFSET = 120;
    private const int DELAY_FRAME_MIN = 5;
    private const int DELAY_FRAME_MAX = 15;

    private const int MAX_SIZE_X = 240;
    private const int MIN_SIZE_X = 180;

    private const int MAX_SIZE_Y = 30;
    private const int MIN_SIZE_Y = 20;

    private const int TOTAL_FRAME = 40;

    private const float SIZE_SCALE = 0.95f;

    private int _frameIndex;
    private int _delayFrame;

    private UISprite _sprite;

    void Start()
    {
        _frameIndex = 0;
        _delayFrame = Random.Range(DELAY_FRAME_MIN, DELAY_FRAME_MAX);

        int x = Random.Range(-START_POS_OFFSET, START_POS_OFFSET);
        int y = Random.Range(-START_POS_OFFSET, START_POS_OFFSET);

        // A zero x would make v.x zero and the v.y/v.x slope below undefined.
        if (x == 0)
        {
            x = 1;
        }

        transform.localPosition = new Vector3(_targetPos.x - x, _targetPos.y - y, 0);

        Vector3 v = transform.localPosition - _targetPos;

        // Atan only covers -90 to 90 degrees, so leftward vectors get 180 subtracted. This lays
        // the streak's x axis along the line from the target to its start.
        if (v.x >= 0)
        {
            transform.Rotate(new Vector3(0, 0, 1), Mathf.Atan(v.y/v.x) * 180 / 3.1415926f);
        }
        else
        {
            transform.Rotate(new Vector3(0, 0, 1), Mathf.Atan(v.y/v.x) * 180 / 3.1415926f - 180);
        }
      

        transform.localScale = new Vector3(Random.Range(MIN_SIZE_X, MAX_SIZE_X), Random.Range(MIN_SIZE_Y, MAX_SIZE_Y), 1);
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        _sprite.alpha = 0;
    }

    void Update()
    {
        _frameIndex++;

        if (_frameIndex <= _delayFrame)
        {
            return;
        }

        if (_frameIndex >= TOTAL_FRAME)
        {
            Destroy(gameObject);
            return;
        }

        _sprite.alpha = 1;



        // Moving 1/(frames left) of the remaining gap lands exactly on the target at frame 39,
        // where the divisor is 1. The frame-40 check above keeps the divisor from reaching zero.
        Vector3 v = (_targetPos - transform.localPosition) / (TOTAL_FRAME - _frameIndex);
        transform.localPosition += v;

        transform.localScale *= SIZE_SCALE;
    }

    public void SetTarget(Vector3 v)
    {
        _targetPos = v;

    }

}
