// Plain stand-in for the parts of NGUI (the UI plug-in) that the game's scripts call; not NGUI
// itself. Nothing renders: the widgets only hold what they would show.
using System;
using UnityEngine;

public class UISlider : MonoBehaviour
{
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Math.Clamp(value, 0f, 1f); }
    }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = new Color(1f, 1f, 1f);
}

public class UITexture : MonoBehaviour
{
    public Texture2D mainTexture;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
}

/// <summary>
/// Moves its transform from `from` to `to` over the duration when played forward, and back when
/// played in reverse.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    float mFactor;
    int mDirection;

    public void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
    }

    public void Reset()
    {
        mFactor = 0f;
        transform.localPosition = from;
    }

    void Update()
    {
        if (mDirection == 0)
        {
            return;
        }
        mFactor = Math.Clamp(mFactor + mDirection * Time.deltaTime / duration, 0f, 1f);
        transform.localPosition = Vector3.Lerp(from, to, mFactor);
        if (mFactor == 0f || mFactor == 1f)
        {
            mDirection = 0;
        }
    }
}
