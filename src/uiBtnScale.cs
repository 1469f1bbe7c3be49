/*
 * Shrinks a target transform to 90% in x and y while it is pressed and restores its original scale
 * on release. The original scale is captured once, on the first Start or press, and the target
 * defaults to this transform.
 */
using UnityEngine;

public class uiBtnScale : MonoBehaviour 
{
    public Transform tweenTarget;
    public float duration = 1.0f;

    Vector3 pressed;
    Vector3 mScale;
    bool mStarted = false;
    float ZoomPercent = .9f;

    void Start()
    {
        if (!mStarted)
        {
            if (tweenTarget == null) 
            {
                tweenTarget = transform;
            }
            
            mScale = tweenTarget.localScale;
            pressed = new Vector3(mScale.x * ZoomPercent, mScale.y * ZoomPercent, mScale.z);

            mStarted = true;
        }
    }

    void OnPress(bool isDown)
    {
        if (!mStarted)
        {
            Start();
        }

        if (isDown)
        {
            // Lerp clamps its factor to 1, so with the default duration of 1 the scale jumps
            // straight to the target; a smaller value moves it only part of the way per press.
            tweenTarget.localScale = Vector3.Lerp(tweenTarget.localScale, pressed, duration);
        }
        else
        {
            tweenTarget.localScale = Vector3.Lerp(tweenTarget.localScale, mScale, duration);
        }
    }
}
