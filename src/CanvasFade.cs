/*
 * Fades a CanvasGroup in from transparent each time the object is enabled, using iTween to call
 * ChangeValue with values running from 0 to 1.
 */
using UnityEngine;


public class CanvasFade : MonoBehaviour
{
	public bool EnableCustomSpeed;
	public float CustomSpeed;

	private void OnEnable()
	{
		if(EnableCustomSpeed)
        {
			GetComponent<CanvasGroup>().alpha = 0;
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", CustomSpeed,
				"onupdate", "ChangeValue", "onupdatetarget", gameObject));
		}
        else
        {
			// Without a custom speed, the UISettings asset decides whether to fade and for how
			// long; when fading is off, alpha is left unchanged.
			UISettings_SO _data = Resources.Load<UISettings_SO>("ScriptableObjects/UISettings");
			if (_data.CanvasFadeOnStart)
			{
				GetComponent<CanvasGroup>().alpha = 0;
				iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", _data.CanvasFadeTime,
					"onupdate", "ChangeValue", "onupdatetarget", gameObject));
			}
        }
	}

	public void ChangeValue(float Value)
	{
		GetComponent<CanvasGroup>().alpha = Value;
	}
}
