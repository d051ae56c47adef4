// Stand-in for NGUI (Tasharen's UI plug-in for Unity): fades the alpha of the object's widget, or of its SpriteRenderer's colour.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private UIWidget mWidget;
	private SpriteRenderer mSprite;
	private bool mCached;

	private void Cache()
	{
		if (mCached)
			return;
		mCached = true;
		mWidget = GetComponent<UIWidget>();
		if (mWidget == null)
			mSprite = GetComponent<SpriteRenderer>();
		if (mWidget == null && mSprite == null)
			mWidget = GetComponentInChildren<UIWidget>();
	}

	/// <summary>The alpha of the target; 1 when the object has neither a widget nor a SpriteRenderer.</summary>
	public float value
	{
		get
		{
			Cache();
			if (mWidget != null)
				return mWidget.alpha;
			if (mSprite != null)
				return mSprite.color.a;
			return 1f;
		}
		set
		{
			Cache();
			if (mWidget != null)
			{
				mWidget.alpha = value;
			}
			else if (mSprite != null)
			{
				Color c = mSprite.color;
				c.a = value;
				mSprite.color = c;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (to - from) * factor;
	}

	/// <summary>Fades from the current alpha to the given one.</summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
