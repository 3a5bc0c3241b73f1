/*
 * Fades an AudioSource on the same object toward a target volume each frame. FadeIn aims at the
 * volume it had in Awake, and FadeOut aims at zero. A stopped source is restarted from volume 0
 * whenever the target is above zero. Playback stops once a fade reaches zero. Stop halts playback
 * at once and clears the target, so Update will not restart it.
 */
using UnityEngine;

public class FadableAudioSource : MonoBehaviour
{
	float audioSourceTargetVolume = 0;
	float origAudioSourceVolume = 0;

	private void Awake()
	{
		var audioSource = GetComponent<AudioSource>();
		origAudioSourceVolume = audioSource.volume;
	}

	float fadeDuration = 1;

	private void Update()
	{
		var audioSource = GetComponent<AudioSource>();

		if (!audioSource.isPlaying)
		{
			if (audioSourceTargetVolume > 0)
			{
				audioSource.volume = 0;
				audioSource.Play();
			}
		}
		else
		{
			var volumeDiff = audioSourceTargetVolume - audioSource.volume;
			if (Mathf.Abs(volumeDiff) > 0)
			{
				// Moves 1/fadeDuration of full volume per second toward the target, stopping at it;
				// with fadeDuration 2, silence to full takes 2 seconds.
				var nextVolume = Mathf.Clamp01(audioSource.volume + Mathf.Clamp((volumeDiff / Mathf.Abs(volumeDiff)) /
					fadeDuration * Time.deltaTime, -Mathf.Abs(volumeDiff), Mathf.Abs(volumeDiff)));
				audioSource.volume = nextVolume;

				if (audioSource.volume <= 0)
				{
					audioSource.Stop();
				}
			}
		}
	}
	/// <summary>
	/// The duration set here also applies to any fade already under way.
	/// </summary>
	public void FadeIn(float fadeDuration = 1)
	{
		this.fadeDuration = fadeDuration;

		audioSourceTargetVolume = origAudioSourceVolume;
	}

	public void FadeOut(float fadeDuration = 1)
	{
		this.fadeDuration = fadeDuration;

		audioSourceTargetVolume = 0;
	}

	public void Stop()
	{
		audioSourceTargetVolume = 0;
		var audioSource = GetComponent<AudioSource>();

		audioSource.Stop();
	}
}
