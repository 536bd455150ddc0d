// Stands in for NGUI's TweenPosition: moves the local position from `from` to `to` over duration seconds.
using System;
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;

    bool playing;
    float elapsed;

    public void PlayForward()
    {
        playing = true;
        elapsed = 0f;
        transform.localPosition = from;
    }

    void Update()
    {
        if (!playing)
            return;
        elapsed += Time.deltaTime;
        float progress = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
        transform.localPosition = progress >= 1f ? to : from + (to - from) * progress;
        if (progress >= 1f)
            playing = false;
    }
}
