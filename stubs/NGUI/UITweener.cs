// Replacement for NGUI's UITweener: a tween run on the unscaled clock that calls its receivers by name when done.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay = 0f;
    public List<GameObject> finishTargets = new List<GameObject>();
    public List<string> finishMethods = new List<string>();

    float mFactor;
    int mDir = 1;
    float mWait;

    public void AddOnFinished(GameObject target, string method)
    {
        finishTargets.Add(target);
        finishMethods.Add(method);
    }

    protected abstract void OnUpdate(float factor);

    void OnEnable() { mWait = delay; }

    void Update()
    {
        float dt = Time.unscaledDeltaTime;
        if (mWait > 0f)
        {
            mWait -= dt;
            if (mWait > 0f) return;
            dt = -mWait;
            mWait = 0f;
        }
        mFactor += (duration > 0f ? dt / duration : 1f) * mDir;
        bool done = mDir > 0 ? mFactor >= 0.99999f : mFactor <= 0.00001f;
        if (done) mFactor = mDir > 0 ? 1f : 0f;
        // The factor goes on linearly and the tween stops at its end, while NGUI shapes it by
        // method and animation curve and can loop or ping-pong.
        OnUpdate(mFactor);
        if (!done) return;
        enabled = false;
        GameObject me = gameObject;
        GameObject[] targets = finishTargets.ToArray();
        string[] methods = finishMethods.ToArray();
        for (int i = 0; i < targets.Length && i < methods.Length; i++)
            if (targets[i] != null && !string.IsNullOrEmpty(methods[i]))
                targets[i].SendMessage(methods[i], me, SendMessageOptions.DontRequireReceiver);
    }

    public void Play(bool forward)
    {
        mDir = forward ? 1 : -1;
        enabled = true;
    }

    public void PlayReverse() { Play(false); }

    public void Toggle() { Play(mDir < 0); }

    public void ResetToBeginning()
    {
        mFactor = mDir > 0 ? 0f : 1f;
        mWait = delay;
        OnUpdate(mFactor);
    }
}
