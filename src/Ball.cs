/*
 * Holds a ball's number and, on Awake, copies three inspector tuning values onto the Rigidbody on
 * the same object.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
	void Awake()
	{
		var rb = GetComponent<Rigidbody>();
		rb.sleepThreshold = SleepThreshold;
		rb.maxAngularVelocity = MaxAngularVelocity;
		rb.maxDepenetrationVelocity = MaxDepenetrationVelocity;
	}

	public int Number;
    public float SleepThreshold;
    public float MaxAngularVelocity;
    public float MaxDepenetrationVelocity;
}
