/*
 * Drives one draw machine through timed coroutines that switch its rod, rack door, stirrer and
 * pusher modes and play matching sounds. StartMix drops the balls in and leaves the stirrer at
 * high speed. StartDraw then slows the stirrer until the detector holds exactly one ball, lifts it
 * out and reports it to DrawManager, repeating for the requested count. It finally stops the
 * stirrer and reports the draw's end. Both starters set Stirrer.HighSpeed before launching their
 * coroutine.
 */
using System.Collections;
using UnityEngine;

public class Machine : MonoBehaviour
{
	public void StartMix(float stirrerSpeed)
	{
		this.Stirrer.HighSpeed = stirrerSpeed;
		StartCoroutine(MixSequence());
	}

	public void StartDraw(int drawBallCount, float stirrerSpeed)
	{
		this.drawBallCount = drawBallCount;
		this.Stirrer.HighSpeed = stirrerSpeed;
		StartCoroutine(DrawSequence());
	}

	int drawBallCount;
	public Rod Rod;
	public RackDoor RackDoor;
	public Stirrer Stirrer;
	public Pusher Pusher;

	public BallDetector BallDetector;
	public DrawManager DrawManager;

	public AudioSource PusherUpAudioSource;
	public AudioSource DoorOpenAudioSource;
	public AudioSource BallsFallAudioSource;
	public AudioSource DoorCloseAudioSource;

	public FadableAudioSource BallsRollingAudioSource;

	void Awake()
	{
	}

	private IEnumerator MixSequence()
	{
		if (Rod.Mode != RodMode.Extend)
		{
			Rod.Mode = RodMode.Extend;
			PusherUpAudioSource.Play();
		}
		Stirrer.Mode = StirrerMode.LowSpeed;

		yield return new WaitForSeconds(1);

		RackDoor.Mode = RackDoorMode.Open;
		DoorOpenAudioSource.Play();

		yield return new WaitForSeconds(.3f);

		BallsFallAudioSource.Play();

		yield return new WaitForSeconds(1);

		Pusher.Mode = PusherMode.Push;

		yield return new WaitForSeconds(2);

		RackDoor.Mode = RackDoorMode.Close;
		DoorCloseAudioSource.Play();

		Stirrer.Mode = StirrerMode.HighSpeed;
		BallsRollingAudioSource.FadeIn();
	}

	private IEnumerator DrawSequence()
	{
		for (int i = 0; i < drawBallCount; i++)
		{
			// Later balls get three seconds of high-speed mixing first; the first ball relies on
			// the stirring left by StartMix.
			if (i > 0)
			{
				Stirrer.Mode = StirrerMode.HighSpeed;
				BallsRollingAudioSource.FadeIn();

				yield return new WaitForSeconds(3);
			}

			Pusher.Mode = PusherMode.Retract;
			Rod.Mode = RodMode.Retract;
			Stirrer.Mode = StirrerMode.LowSpeed;
			BallsRollingAudioSource.FadeOut();

			float timeWaited = 0;
			while (true)
			{
				// The count must still be one after half a second, so a ball only rolling through
				// the detector is not taken.
				if (BallDetector.Balls.Count == 1)
				{
					yield return new WaitForSeconds(.5f);

					if (BallDetector.Balls.Count == 1)
					{
						break;
					}
				}
				else
				{
					timeWaited += Time.deltaTime;
					// After six seconds without exactly one ball, a one-second burst at high speed
					// stirs the balls before waiting resumes.
					if (timeWaited >= 6)
					{
						Stirrer.Mode = StirrerMode.HighSpeed;
						BallsRollingAudioSource.FadeIn();

						yield return new WaitForSeconds(1);

						Stirrer.Mode = StirrerMode.LowSpeed;
						BallsRollingAudioSource.FadeOut();

						timeWaited = 0;
					}

					yield return null;
				}
			}

			Rod.Mode = RodMode.Extend;
			PusherUpAudioSource.Play();

			yield return new WaitForSeconds(2);
			Pusher.Mode = PusherMode.Push;

			DrawManager.OnMachineBallDrawn(this, BallDetector.Balls[0]);
		}

		Stirrer.Mode = StirrerMode.Stop;

		yield return new WaitForSeconds(4);

		DrawManager.OnMachineDrawEnded(this);
	}

	public void Reset()
	{
		Pusher.Reset();
		Rod.Reset();
	}
}
