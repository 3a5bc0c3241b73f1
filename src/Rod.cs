/*
 * Raises a physics rod up to 0.475 units above its start and lowers it again, eased with
 * SmoothStep on each physics step. Pusher reads the rod's world y to ride on top of it.
 */
using UnityEngine;

public class Rod : MonoBehaviour
{
    private const float Bottom = 0f;
    private const float Top = 0.475f;

    /// <summary>
    /// A full extend takes 2 s at 0.5 per second, while a full retract takes about 0.83 s at 1.2
    /// per second.
    /// </summary>
    private const float ExtendSpeed = 0.5f;
    private const float RetractSpeed = 1.2f;

    private RodMode mode = RodMode.Retract;
    private Vector3 origPosition;
    private float height;
    private float amount;

    public RodMode Mode {
        get { return mode; }
        set { mode = value; }
    }

    private void Awake () {
        origPosition = transform.position;
    }
	
	private void FixedUpdate () {
        switch (Mode) {
            case RodMode.Extend:
                amount += Time.fixedDeltaTime * ExtendSpeed;
                break;
            case RodMode.Retract:
                amount -= Time.fixedDeltaTime * RetractSpeed;
                break;
        }

        amount = Mathf.Clamp01(amount);
        height = Mathf.SmoothStep(Bottom, Top, amount);
        GetComponent<Rigidbody>().MovePosition(origPosition + new Vector3(0, height, 0));
    }

    /// <summary>
    /// Sets both the Rigidbody and the transform, so the rod jumps back at once instead of easing,
    /// and the next step starts from an amount of 0.
    /// </summary>
    public void Reset () {
        mode = RodMode.Retract;
        height = 0f;
        amount = 0f;
        GetComponent<Rigidbody>().position = origPosition;
        transform.position = origPosition;
    }
}
