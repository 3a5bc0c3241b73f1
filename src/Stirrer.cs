/*
 * Spins a physics body about its z axis and pins it to its start position on every physics step.
 * Each Mode change eases the speed over one second from its value at the change toward zero, a
 * fixed low speed or HighSpeed.
 */
using UnityEngine;

public class Stirrer : MonoBehaviour
{
    private const float LowSpeed = 120f;
    private const float SpeedChangeSpeed = 1f;

    private StirrerMode mode;
    private Vector3 origPosition;

    private float speed;
    private float speedChangeAmount;
    private float prevSpeed;

    public float HighSpeed { get; set; }

    public StirrerMode Mode {
        get { return mode; }
        // Setting Mode, even to the same value, restarts the one-second ease from the current
        // speed, for example from 120 up to 1600.
        set {
            mode = value;
            speedChangeAmount = 0f;
            prevSpeed = speed;
        }
    }

    private void Awake () {
        // Default top speed, which callers can replace through the public setter.
        HighSpeed = 1600f;
        origPosition = transform.position;
    }
	
	private void FixedUpdate () {
        switch (Mode) {
            case StirrerMode.Stop:
                speed = Mathf.SmoothStep(prevSpeed, 0f, speedChangeAmount);
                break;
            case StirrerMode.LowSpeed:
                speed = Mathf.SmoothStep(prevSpeed, LowSpeed, speedChangeAmount);
                break;
            case StirrerMode.HighSpeed:
                speed = Mathf.SmoothStep(prevSpeed, HighSpeed, speedChangeAmount);
                break;
        }

        // The amount grows after the speed is computed, so the first step after a Mode change
        // still uses prevSpeed.
        speedChangeAmount += Time.fixedDeltaTime * SpeedChangeSpeed;
        speedChangeAmount = Mathf.Clamp01(speedChangeAmount);

        // Speed is in degrees per second, so at 1600 and a 0.02 s step the body turns 32 degrees
        // per step.
        Quaternion deltaRotation = Quaternion.Euler(0f, 0f, Time.fixedDeltaTime * speed);
        GetComponent<Rigidbody>().MoveRotation(GetComponent<Rigidbody>().rotation * deltaRotation);
        // Moving back to the start position on every step stops collisions with balls from pushing
        // the body away.
        GetComponent<Rigidbody>().MovePosition(origPosition);
    }

    public void ResetTransform () {
        transform.rotation = Quaternion.identity;
        transform.position = Vector3.zero;
    }
}
