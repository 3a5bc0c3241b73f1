/*
 * Slides a physics door down by up to 0.08 units while Mode is Open and back up while it is Close,
 * eased with SmoothStep on each physics step.
 */
using UnityEngine;

public class RackDoor : MonoBehaviour
{
    private const float Top = 0f;
    private const float Bottom = -0.08f;

    /// <summary>
    /// Progress changes by 3.5 per second, so a full open or close takes about 0.29 s.
    /// </summary>
    private const float Speed = 3.5f;

    private RackDoorMode mode = RackDoorMode.Close;
    private Vector3 origPosition;
    private float height;
    private float amount;

    public RackDoorMode Mode {
        get { return mode; }
        set { mode = value; }
    }

    private void Awake () {
        origPosition = transform.position;
    }
	
	private void FixedUpdate () {
        switch (Mode) {
            case RackDoorMode.Open:
                amount += Time.fixedDeltaTime * Speed;
                break;
            case RackDoorMode.Close:
                amount -= Time.fixedDeltaTime * Speed;
                break;
        }

        amount = Mathf.Clamp01(amount);
        height = Mathf.SmoothStep(Top, Bottom, amount);
        // The offset is applied only on y, relative to the position captured in Awake.
        GetComponent<Rigidbody>().MovePosition(origPosition + new Vector3(0, height, 0));
    }
}
