/*
 * Animates one particle that waits a random 5-14 frame delay, glides from a random offset around a
 * target point into that point, and is destroyed on frame 40. SetTarget must be called before
 * Start, which positions the particle around the target.
 */
using UnityEngine;

public class FishPower_4_2_2 : MonoBehaviour
{
    private Vector3 _targetPos;
    private const int START_POS_OFFSET = 120;
    private const int DELAY_FRAME_MIN = 5;
    private const int DELAY_FRAME_MAX = 15;

    private const int MAX_SIZE = 25;
    private const int MIN_SIZE = 12;

    private const int TOTAL_FRAME = 40;

    private int _frameIndex;
    private int _delayFrame;

    private UISprite _sprite;

    void Start()
    {
        _frameIndex = 0;
        _delayFrame = Random.Range(DELAY_FRAME_MIN, DELAY_FRAME_MAX);

        transform.localPosition = new Vector3(_targetPos.x + Random.Range(-START_POS_OFFSET, START_POS_OFFSET), _targetPos.y + Random.Range(-START_POS_OFFSET, START_POS_OFFSET), 0);
        int i = Random.Range(MIN_SIZE, MAX_SIZE);
        transform.localScale = new Vector3(i, i, 1);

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
        
        // Each step covers 1/(frames left) of the gap, so the particle reaches the target at frame
        // 39, where the divisor is 1.
        Vector3 v = (_targetPos - transform.localPosition) / (TOTAL_FRAME - _frameIndex);
        transform.localPosition += v;
    }

    public void SetTarget(Vector3 v)
    {
        _targetPos = v;

    }
}
