/*
 * Rewinds this object's tweens, then either hides the object or shows it and plays them; Reset
 * fills the array from attached UITweeners.
 */
using UnityEngine;

public class TweenEvent : MonoBehaviour {

	[SerializeField]
	private UITweener[] uiTween;

	void Reset()
	{
		uiTween = GetComponents<UITweener>();
	}

	public void Tween_Reset()
	{
		foreach(UITweener uit in uiTween)
		{
			uit.enabled = true;
			uit.ResetToBeginning();
		}
		gameObject.SetActive(false);
	}

	public void Tween_Play()
	{
		foreach(UITweener uit in uiTween)
		{
			uit.enabled=true;
			uit.ResetToBeginning();
		}
		gameObject.SetActive(true);

		foreach(UITweener uit in uiTween)
		{
			uit.Play();
		}
	}
}
