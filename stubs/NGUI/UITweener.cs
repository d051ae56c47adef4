// Stand-in for NGUI (Tasharen's UI plug-in for Unity): the base of the tweens, which move a value from its start to its end over frames.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	/// <summary>The tween whose onFinished callbacks are running.</summary>
	public static UITweener current;

	public Method method = Method.Linear;
	public float delay = 0f;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float mFactor;
	private bool mStarted;
	private float mDelayLeft;

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	/// <summary>The component on the object (added if missing), set to play from its start over the duration.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}

	public void PlayForward()
	{
		enabled = true;
	}

	/// <summary>Applies the tween at the given point of its run (0 start, 1 end), shaped by the method.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		const float halfPi = Mathf.PI * 0.5f;
		switch (method)
		{
			case Method.EaseIn: f = 1f - Mathf.Sin(halfPi * (1f - f)); break;
			case Method.EaseOut: f = Mathf.Sin(halfPi * f); break;
			case Method.EaseInOut: f = f - Mathf.Sin(2f * Mathf.PI * f) / (2f * Mathf.PI); break;
		}
		OnUpdate(f, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	void Update()
	{
		float dt = Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > 0f)
				return;
			dt = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + dt / duration) : 1f;
		if (mFactor < 1f)
		{
			Sample(mFactor, false);
			return;
		}

		Sample(1f, true);
		enabled = false;
		UITweener before = current;
		current = this;
		try
		{
			EventDelegate.Execute(onFinished);
		}
		finally
		{
			current = before;
		}
	}
}
