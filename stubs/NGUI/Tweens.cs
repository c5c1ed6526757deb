// Stand-in for NGUI's tweens (Tasharen's NGUI UI kit): UITweener and the TweenPosition / TweenScale the
// game uses, and UIPlayTween. A tween moves its value from `from` to `to` over `duration` seconds of game
// time while enabled (an enabled tween plays forward from the start, as in Unity); at the end it holds the
// end value, disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor = 0f;
	float mDirection = 1f;

	void Update()
	{
		mFactor += duration <= 0f ? mDirection : mDirection * Time.deltaTime / duration;
		if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else OnUpdate(mFactor, false);
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Plays from where the tween is toward `to` (forward) or `from` (reverse).</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Puts the tween back at its start for the current direction and shows that value.</summary>
	public void ResetToBeginning()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

/// <summary>Moves the object's local position.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

/// <summary>Scales the object.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}

/// <summary>In NGUI, plays the tweens of its object when the object is clicked, unless disabled (which is how
/// the game stops a click from playing them). No click message reaches it here (the host's click runs a
/// button's onClick), so it has only its enabled flag.</summary>
public class UIPlayTween : MonoBehaviour
{
}
