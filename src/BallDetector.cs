/*
 * Keeps a list of the Ball objects now inside this trigger volume: each is added when it enters,
 * removed when it leaves, and never listed twice.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallDetector : MonoBehaviour
{
	public List<Ball> Balls { get; private set; }

	void Awake()
	{
		Balls = new List<Ball>();
	}

	void OnTriggerEnter(Collider other)
	{
		var ball = other.gameObject.GetComponent<Ball>();
		// Colliders whose object carries no Ball are ignored.
		if (ball == null)
		{
			return;
		}

		if (Balls.Contains(ball))
		{
			return;
		}

		Balls.Add(ball);
	}

	void OnTriggerExit(Collider other)
	{
		var ball = other.gameObject.GetComponent<Ball>();
		if (ball == null)
		{
			return;
		}

		if (!Balls.Contains(ball))
		{
			return;
		}

		Balls.Remove(ball);
	}
}
