/*
 * Turns the object as a touch is dragged: MouseX yaws it by horizontal drag, and MouseY sets a
 * pitch clamped to minimumY..maximumY; the other setting does nothing.
 */
using UnityEngine;

public class joystick : MonoBehaviour
{
	public enum RotationAxes
	{
		MouseXAndY,
		MouseX,
		MouseY
	}

	public int hiz;

	public RotationAxes axes;

	private float rotationY;

	public float minimumX = -360f;

	public float maximumX = 360f;

	public float minimumY = -60f;

	public float maximumY = 60f;

	private void Update()
	{
		if (Input.touchCount > 0)
		{
			// Every moving touch contributes, so the drags of several fingers add up.
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Moved)
				{
					if (this.axes == RotationAxes.MouseX)
					{
						base.transform.Rotate(0f, touch.deltaPosition.x * Time.deltaTime * this.hiz, 0f);
					}
					else if (this.axes == RotationAxes.MouseY)
					{
						this.rotationY += touch.deltaPosition.y * Time.deltaTime * this.hiz;
						this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
						base.transform.localEulerAngles = new Vector3(-this.rotationY, base.transform.localEulerAngles.y, 0f);
					}
				}
			}
		}
	}
}
