/*
 * Sits on the animation slider and tells AnimationController when it is pressed and released. It
 * keeps AnimationControllerHoverToggle true from pointer down until the left button is released,
 * even after the pointer leaves the slider.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AnimationHoverHandle : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{

	public AnimationController ControllerAnim;

	public bool isOn;
	public bool Cliked;

	public void OnPointerEnter(PointerEventData _event)
	{
		isOn = true;
	}

	public void OnPointerDown(PointerEventData _event)
	{
		ControllerAnim.ClickBarAnimation();
		Cliked = true;
	}

	public void OnPointerExit(PointerEventData _event)
	{
		isOn = false;
	}

	public void OnPointerUp(PointerEventData _event)
	{
		ControllerAnim.CheckIfContinueAnim();
	}

	void Start()
	{

	}
	
	void Update()
	{
		// Cleared on any left-button release, not only one over the slider.
		if(Input.GetMouseButtonUp(0))
		{
			Cliked = false;
		}

		if (isOn && Cliked)
		{
			ControllerAnim.AnimationControllerHoverToggle = true;
		}
		else if (!isOn && Cliked)
		{
			ControllerAnim.AnimationControllerHoverToggle = true;
		}
		else
		{
			ControllerAnim.AnimationControllerHoverToggle = false;
		}
	}
}
