/*
 * Spins this object from mouse drags and keeps a smoothed drag speed, so the model coasts and
 * slows down after the button is released. Update reads the mouse and picks the speed for this
 * frame. RotateObject then applies that speed as a turn around the object's up axis and a tilt
 * around its right axis.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

public class DragMouseRotate : MonoBehaviour {

	// Public variables
	public float rotationSpeed = 10;
	public float lerpSpeed = 1;

	// Private variables
	private Vector3 theSpeed;
	private Vector3 avgSpeed;
	public bool isDragging = false;
	private Vector3 targetSpeedX = new Vector3 ();

	public bool LockRot = false;
	public float ToUnlockTime = 0f;
	public float TimerToRotate = 0f;
	void OnMouseDown() {
		isDragging = true;
	}

	void Update()
	{	
		

		TimerToRotate += 1 * Time.deltaTime;

		// Any pointer over UI resets the timer, so dragging takes effect only after the pointer
		// has been off the UI for longer than ToUnlockTime.
		if(EventSystem.current.IsPointerOverGameObject() == true)
		{
			TimerToRotate = 0;
			return;
		}

		if (Input.GetMouseButton (0) && TimerToRotate > ToUnlockTime)
		{
			theSpeed = new Vector3 ( Input.GetAxis ("Mouse X"), Input.GetAxis("Mouse Y"), 0 );
			// Record speed only when dragging
			avgSpeed = Vector3.Lerp (avgSpeed, theSpeed, Time.deltaTime * 5);
		
		}
		else {

				// isDragging is set only by OnMouseDown, which fires on a press over this object's
				// collider. On the first frame after such a drag, the averaged speed replaces the
				// last raw reading, so the release carries momentum.
				if (isDragging) {
					theSpeed = avgSpeed;
					isDragging = false;
				}

				float t = Time.deltaTime * lerpSpeed;
				// Eases the speed toward zero each frame: with lerpSpeed 1 at 60 fps, t is about
				// 0.0167, so about 1.7% of the speed is removed per frame.
				theSpeed = Vector3.Lerp (theSpeed, new Vector3 (0, 0, 0), t);
			
		}




		Vector3 distance = transform.position - Camera.main.transform.position;
		float d = Math.Abs (distance.magnitude);


		Vector3 forward = Camera.main.transform.forward;
		Vector3 xAxis = Vector3.Cross(forward,Vector3.down);
		Vector3 yAxis = Vector3.Cross (forward, xAxis);

		RotateObject();
	}

	private void RotateObject()
	{
		// Speed is scaled by deltaTime and rotationSpeed, so a mouse axis value of 1 at
		// rotationSpeed 10 turns the object 10 degrees per second.
		transform.Rotate(transform.up, (theSpeed.x) * Time.deltaTime * rotationSpeed, Space.World);
		transform.Rotate(transform.right, (theSpeed.y) * Time.deltaTime * rotationSpeed, Space.World);
	}
}
