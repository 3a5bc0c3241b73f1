/*
 * Orbits the camera around a center point chosen by Target, driven by touch. One finger rotates
 * the view; two moving fingers pinch to change distance and slide vertically to change height.
 * Input only moves target values, clamped to fixed ranges. Each LateUpdate eases the actual
 * center, field of view, angles, distance and height a fixed fraction toward those targets and
 * rebuilds the transform. Reset snaps everything back to the defaults.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManualCamera : MonoBehaviour
{
	const ManualCameraTarget DefaultTarget = ManualCameraTarget.Center;
	const float DefaultFov = 105;
	/// <summary>
	/// Snap speeds are the fraction of the remaining gap closed per frame, so easing depends on
	/// frame rate; at .05, 5% of the gap closes each frame.
	/// </summary>
	const float CenterSnapSpeed = .05f;
	const float FovSnapSpeed = .05f;
	const float DistanceSpeed = .8f;
	const float MinDistance = .6f;
	const float MaxDistance = 1;
	const float DistanceSnapSpeed = .2f;
	const float HorizontalRotateSpeed = 300;
	const float VerticalRotateSpeed = 300;
	const float MinVerticalAngle = -20;
	const float MaxVerticalAngle = 70;
	const float MinHorizontalAngle = 135;
	const float MaxHorizontalAngle = 225;
	const float HorizontalAngleSnapSpeed = .2f;
	const float VerticalAngleSnapSpeed = .2f;
	const float HeightSpeed = 1;
	const float MinHeight = -.2f;
	const float MaxHeight = .2f;
	const float HeightSnapSpeed = .2f;
	const float DefaultDistance = 1;
	const float DefaultHorizontalAngle = 180;
	const float DefaultVerticalAngle = 12;
	const float DefaultHeight = 0;

	readonly Vector3 DefaultCenter = new Vector3(0, 0, 0);
	Vector3 center = new Vector3(0, 0, 0);
	
	[SerializeField] ManualCameraTarget target;
	public ManualCameraTarget Target
	{
		get { return target; }
		set { target = value; }
	}


	float targetDistance = DefaultDistance;
	float distance = DefaultDistance;

	float targetHorizontalAngle = DefaultHorizontalAngle;
	float targetVerticalAngle = DefaultVerticalAngle;
	float horizontalAngle = DefaultHorizontalAngle;
	float verticalAngle = DefaultVerticalAngle;

	float targetHeight = DefaultHeight;
	float height = DefaultHeight;

	// Start is called before the first frame update
	void Start()
	{

	}

	bool isSwiping;
	Vector2 prevSwipeCenter = Vector2.zero;

	bool isPinching;
	float prevPinchDistance;

	bool isTwoFingersSwiping;
	Vector2 prevTwoFingersSwipeCenter = Vector2.zero;

	void LateUpdate()
	{
		Vector3 targetCenter = Vector3.zero;
		// A Target value outside the switch keeps a zero center and a 60-degree field of view.
		float targetFov = 60;

		switch (target)
		{
			case ManualCameraTarget.Center:
				targetCenter = DefaultCenter;
				targetFov = DefaultFov;
				break;
			case ManualCameraTarget.MainBallsMachine:
				targetCenter = new Vector3(.35f, 0, 0);
				targetFov = 60;
				break;
			case ManualCameraTarget.ThunderballMachine:
				targetCenter = new Vector3(-.35f, 0, 0);
				targetFov = 60;
				break;
		}
		
		center = center + (targetCenter - center) * CenterSnapSpeed;
		var cam = GetComponent<Camera>();
		cam.fieldOfView = cam.fieldOfView + (targetFov - cam.fieldOfView) * FovSnapSpeed;

		if (Input.touchCount == 1)
		{
			var touch = Input.touches[0];
			if (touch.phase == TouchPhase.Moved)
			{
				// The first moved frame only records a start point, so the view does not jump from
				// an old position.
				if (!isSwiping)
				{
					prevSwipeCenter = touch.position;
					isSwiping = true;
				}
				else
				{
					var swipeCenter = touch.position;
					var diff = prevSwipeCenter - swipeCenter;
					// A swipe across the full screen width turns the target by 300 degrees before
					// clamping. Dragging right raises the horizontal angle, and dragging up lowers
					// the vertical one.
					targetHorizontalAngle = targetHorizontalAngle - diff.x / Screen.width * HorizontalRotateSpeed;
					targetHorizontalAngle = ClampAngle(targetHorizontalAngle, MinHorizontalAngle, MaxHorizontalAngle);
					targetVerticalAngle = targetVerticalAngle + diff.y / Screen.height * VerticalRotateSpeed;
					targetVerticalAngle = ClampAngle(targetVerticalAngle, MinVerticalAngle, MaxVerticalAngle);
					prevSwipeCenter = swipeCenter;
				}
			}
		}
		else
		{
			isSwiping = false;
		}

		if (Input.touchCount == 2)
		{
			var touch1 = Input.touches[0];
			var touch2 = Input.touches[1];
			if (touch1.phase == TouchPhase.Moved && touch2.phase == TouchPhase.Moved)
			{
				if (!isPinching)
				{
					prevPinchDistance = Vector2.Distance(touch1.position, touch2.position);
					isPinching = true;
				}
				else
				{
					var pinchDist = Vector2.Distance(touch1.position, touch2.position);
					// This is the relative change in finger spread. Spreading from 200 to 220
					// pixels gives .1, which pulls the target distance in by .08.
					var pinchOffset = pinchDist / prevPinchDistance - 1;
					targetDistance = targetDistance - pinchOffset * DistanceSpeed;
					targetDistance = Mathf.Clamp(targetDistance, MinDistance, MaxDistance);
					prevPinchDistance = pinchDist;
				}

				if (!isTwoFingersSwiping)
				{
					List<Vector2> prevPoints = new List<Vector2>();
					foreach (Touch touch in Input.touches)
					{
						prevPoints.Add(touch.position);
					}
					
					
					prevTwoFingersSwipeCenter = GetCenter(prevPoints);
					isTwoFingersSwiping = true;
				}
				else
				{
					List<Vector2> curPoints = new List<Vector2>();
					foreach (Touch touch in Input.touches)
					{
						curPoints.Add(touch.position);
					}
					
					
					var curTwoFingersSwipeCenter = GetCenter(curPoints);
					var diffY = prevTwoFingersSwipeCenter.y - curTwoFingersSwipeCenter.y;
					// Dragging both fingers down raises the height; a full screen height moves it
					// by 1 before clamping to ±.2.
					targetHeight = targetHeight + diffY / Screen.height * HeightSpeed;
					targetHeight = Mathf.Clamp(targetHeight, MinHeight, MaxHeight);
					prevTwoFingersSwipeCenter = curTwoFingersSwipeCenter;
				}
			}
		}
		else
		{
			isPinching = false;
			isTwoFingersSwiping = false;
		}

		horizontalAngle = horizontalAngle + (targetHorizontalAngle - horizontalAngle) * HorizontalAngleSnapSpeed;
		verticalAngle = verticalAngle + (targetVerticalAngle - verticalAngle) * VerticalAngleSnapSpeed;
		height = height + (targetHeight - height) * HeightSnapSpeed;
		// The eased height overwrites the center's y each frame.
		center.y = height;
		
		var rot = Quaternion.Euler(verticalAngle, horizontalAngle, 0);
		distance = distance + (targetDistance - distance) * DistanceSnapSpeed;
		var pos = new Vector3(0, 0, -distance);
		// The camera sits distance behind the center along its own forward axis, so it always
		// faces the center; angles 180 and 0 place it at z = +distance.
		pos = rot * pos + center;

		transform.rotation = rot;
		transform.position = pos;
	}

	/// <summary>
	/// Wraps an angle back by one turn when it passes ±360, then clamps it to the range.
	/// </summary>
	static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}

	/// <summary>
	/// Returns the mean position; it is only called with the two current touches.
	/// </summary>
	static Vector2 GetCenter(List<Vector2> points)
	{
		Vector2 center = Vector2.zero;
		foreach (Vector2 point in points)
		{
			center += point;
		}
		return center / points.Count;
	}

	/// <summary>
	/// Sets both the eased and target values to the defaults, so no easing follows; touch gesture
	/// state is left as it is.
	/// </summary>
	public void Reset()
	{
		center = DefaultCenter;
		target = DefaultTarget;
		var cam = GetComponent<Camera>();
		cam.fieldOfView = DefaultFov;
		targetDistance = DefaultDistance;
		distance = DefaultDistance;
		targetHorizontalAngle = DefaultHorizontalAngle;
		targetVerticalAngle = DefaultVerticalAngle;
		horizontalAngle = DefaultHorizontalAngle;
		verticalAngle = DefaultVerticalAngle;
		targetHeight = DefaultHeight;
		height = DefaultHeight;
	}
}
