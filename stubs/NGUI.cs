// Stand-in for NGUI's tweens (TweenPosition, TweenRotation) on one small tweener base: only the
// members that the game's scripts and the example use.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	float factor;
	float direction = 1;

	/// <summary>Moves toward the end (forward) or the start (reverse), and stops on arrival.</summary>
	void Update()
	{
		factor += direction * Time.deltaTime / duration;
		factor = factor < 0 ? 0 : factor > 1 ? 1 : factor;
		Sample(factor);
		if (factor == (direction > 0 ? 1 : 0))
			enabled = false;
	}

	protected abstract void Sample(float f);

	public void PlayForward()
	{
		direction = 1;
		enabled = true;
	}

	public void PlayReverse()
	{
		direction = -1;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = direction > 0 ? 0 : 1;
		Sample(factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f)
	{
		transform.localPosition = from + (to - from) * f;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f)
	{
		transform.localEulerAngles = from + (to - from) * f;
	}
}
