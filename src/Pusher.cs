/*
 * Moves a physics body up and down on top of a Rod and tilts it about its z axis on every physics
 * step. Mode drives the push progress and PushDirection drives the tilt progress; both are clamped
 * to 0..1 and eased with SmoothStep before being applied through the Rigidbody.
 */
using UnityEngine;

public class Pusher : MonoBehaviour
{
    public Rod Rod;

    private const float Bottom = 0f;
    private const float Top = 0.052f;

    private const float PushSpeed = 2f;

    /// <summary>
    /// Starts retracted, so the body sits at the bottom until Mode is set to Push.
    /// </summary>
    private PusherMode mode = PusherMode.Retract;
    private float height;
    private float pushAmount;

    public PusherMode Mode {
        get { return mode; }
        set { mode = value; }
    }

    private const float MaxRotateAngle = 90f;
    private const float RotationSpeed = 1f;

    public PusherPushDirection InitPushDirection;

    private PusherPushDirection pushDirection;

    public PusherPushDirection PushDirection {
        get { return pushDirection; }
        set { pushDirection = value; }
    }

    private Vector3 origPosition;
    private Quaternion origRotation;

    private float rotateAngle;
    private float rotateAmount;

    private void Awake () {
        PushDirection = InitPushDirection;
        origPosition = transform.position;
        origRotation = transform.rotation;
    }
	
	private void FixedUpdate () {
        switch (Mode) {
            case PusherMode.Push:
                // At a speed of 2 per second, a full push from 0 to 1 takes 0.5 s.
                pushAmount += Time.fixedDeltaTime * PushSpeed;
                break;
            case PusherMode.Retract:
                pushAmount -= Time.fixedDeltaTime * PushSpeed;
                break;
        }

        pushAmount = Mathf.Clamp01(pushAmount);
        height = Mathf.SmoothStep(Bottom, Top, pushAmount);
        // Only y changes: it is the start y plus the rod's world y plus the push height, while x
        // and z stay at the start position.
        GetComponent<Rigidbody>().MovePosition(origPosition + new Vector3(0, Rod.transform.position.y + height, 0));

        switch (PushDirection) {
            case PusherPushDirection.Left:
                rotateAmount += Time.fixedDeltaTime * RotationSpeed;
                break;
            case PusherPushDirection.Right:
                rotateAmount -= Time.fixedDeltaTime * RotationSpeed;
                break;
        }

        // At a speed of 1 per second, a full swing from one side to the other takes 1 s.
        rotateAmount = Mathf.Clamp01(rotateAmount);
        // An amount of 0 gives +90 degrees, 0.5 gives 0 and 1 gives -90, so Left tilts toward -90.
        rotateAngle = Mathf.SmoothStep(MaxRotateAngle, -MaxRotateAngle, rotateAmount);
        GetComponent<Rigidbody>().MoveRotation(origRotation * Quaternion.Euler(0, 0, rotateAngle));
    }

    /// <summary>
    /// Restores only the vertical state; tilt progress and PushDirection keep their values.
    /// </summary>
    public void Reset () {
        mode = PusherMode.Retract;
        height = 0f;
        pushAmount = 0f;
        GetComponent<Rigidbody>().position = origPosition;
        transform.position = origPosition;
    }
}
