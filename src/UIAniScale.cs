using UnityEngine;

/// <summary>
/// Based on the NGUI tweener, and it also closes the UIWindows on the same object once it has
/// finished shrinking.
/// </summary>
public abstract class UIAniScale : IgnoreTimeScale
{
    #region Function
    public enum Method
    {
        /// Linear interpolation: y = x
        Linear,

        /// Quick initial progress, slowing down towards the end.
        EaseIn,

        /// Slow start, but towards the end the progress is quick.
        EaseOut,

        /// Combination of EaseIn and EaseOut -- slow start and end, quick in the middle.
        EaseInOut,
    }
    public enum Style
    {
        /// The tween will play once and disable itself
        Once,

        /// The tween will loop back and forth - animating from A to B, then from B to A
        Loop,

        /// The tween will loop continually starting from A every time
        PingPong,
    }
    #endregion

    // Tweening method used
    public Method method = Method.Linear;

    // Style used
    public Style style = Style.Once;

    // Continual easing begins with slow change then speeds up towards the end
    public bool steeperCurves = false;

    // Group tweens (used to activate only specific tweens based on their tweenGroup at given time)
    public int tweenGroup = 0;

    // Length of the animation in seconds
    public float duration = 0.3f;

    // Event delegate that's called when the animation is finished and 'style' is set to "Once"
    public GameObject eventReceiver;
    private bool IsFindWindows = false;
    private UIWindows win;

    // Name of the function to call on the target when animation (single one) finishes
    public string callWhenFinished;

    float mAmountPerDelta = 1f;
    float mDuration = 0f;
    float mFactor = 0f;
    public float amountPerDelta
    {
        get
        {
            // The rate is worked out again whenever duration changes, and this resets the sign to
            // forward.
            if (mDuration != duration)
            {
                mDuration = duration;
                // A zero or negative duration uses 1000 per second, so the tween finishes about
                // one frame later.
                mAmountPerDelta = Mathf.Abs((duration > 0f) ? 1f / duration : 1000f);
            }
            return mAmountPerDelta;
        }
    }

    /// <summary>
    /// Tween's current direction.
    /// </summary>
    public AnimationOrTween.Direction direction { get { return (AnimationOrTween.Direction)(mAmountPerDelta < 0f ? -1 : 1); } }

    private void Init()
    {
        if (!IsFindWindows)
        {
            win = gameObject.GetComponent<UIWindows>();
            IsFindWindows = true;
        }
    }

    void Start() { Update(); }
    protected abstract void OnUpdate(float factor);

    void Update()
    {
        float delta = UpdateRealTimeDelta();
        mFactor += amountPerDelta* delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f)
            {
                // Loop drops the whole part, so 1.25 becomes 0.25.
                mFactor -= Mathf.Floor(mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                // PingPong reflects the overshoot and turns back: 1.2 becomes 0.8 and the tween
                // runs in reverse.
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        float val = Mathf.Clamp01(mFactor);

        if (method == Method.EaseIn)
        {
            val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
            if (steeperCurves) val *= val;
        }
        else if (method == Method.EaseOut)
        {
            val = Mathf.Sin(0.5f * Mathf.PI * val);

            if (steeperCurves)
            {
                val = 1f - val;
                val = 1f - val * val;
            }
        }
        else if (method == Method.EaseInOut)
        {
            const float pi2 = Mathf.PI * 2f;
            // Subtracting sin(2πx)/2π gives a smooth S curve that stays at 0 at x=0 and at 1 at
            // x=1.
            val = val - Mathf.Sin(val * pi2) / pi2;

            if (steeperCurves)
            {
                // Folds the curve around 0.5 and squares each half so both ends become steeper.
                val = val * 2 - 1;
                float sign = Mathf.Sign(val);
                val = 1f - Mathf.Abs(val);
                val = 1f - val * val;
                val = sign * val * 0.5f + 0.5f;
            }
        }
        OnUpdate(val);
        if (style == Style.Once)
        {
            if (mFactor > 1f || mFactor < 0f)
            {
                mFactor = Mathf.Clamp01(mFactor);
                GameObject evtr = eventReceiver;

                if (evtr == null)
                {
                    evtr = gameObject;
                }
                
                Init();

                // A scale at or below 0.001 means the window has closed, so it is deactivated;
                // otherwise the panel is switched off and on to refresh it.
                if (win != null && evtr.transform.localScale.x <= 0.001f)
                {
                    /// <summary>
                    /// 为了判断完成关闭的时候，scale为0后，不是悬浮窗的窗口还在现实
                    /// </summary>
                    win.gameObject.SetActive(false);
                    win.panel.enabled = false;
                }
                else if (win != null)
                {
                    win.panel.enabled = false;
                    win.panel.enabled = true;
                }
                // Stops only when the tween has reached the end it was heading for.
                if (mFactor == 1f && mAmountPerDelta > 0f || mFactor == 0f && mAmountPerDelta < 0f)
                {
                    enabled = false;
                }
                if (!string.IsNullOrEmpty(callWhenFinished))
                {
                    evtr.SendMessage(callWhenFinished, this);
                }
            }
        }
    }

    /// <summary>
    /// Manually activate the tweening process, reversing it if necessary.
    /// </summary>
    public void Play(bool forward)
    {
        // Play keeps the speed and only sets the direction.
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        enabled = true;
    }

    [System.Obsolete("Use Tweener.Play instead")]
    public void Animate(bool forward) { Play(forward); }

    /// <summary>
    /// Manually reset the tweener's state to the beginning.
    /// If the tween is playing forward, this means the tween's start.
    /// If the tween is playing in reverse, this means the tween's end.
    /// </summary>

    public void Reset()
    {
        mFactor = (mAmountPerDelta < 0f) ? 1f : 0f;
    }

    /// <summary>
    /// Manually start the tweening process, reversing its direction.
    /// </summary>

    public void Toggle()
    {
        // Reverses when partway through or at the end; from the start it plays forward.
        if (mFactor > 0f)
        {
            mAmountPerDelta = -amountPerDelta;
        }
        else
        {
            mAmountPerDelta = Mathf.Abs(amountPerDelta);
        }
        enabled = true;
    }

    static public T Begin<T>(GameObject go, float duration) where T : UIAniScale
    {
        T comp = go.GetComponent<T>();

        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }

        comp.duration = duration;
        // Begin always restarts from the start and plays forward once.
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}
