using System;
using UnityEngine;
public class MenuRandomSoundEffect : MonoBehaviour
{
	public AudioClip[] mSoundEffects;

	private void SoundEffectPlay_1()
	{
		// PlayOneShot needs an AudioSource on this object; this clip is element 0.
		base.audio.PlayOneShot(this.mSoundEffects[0]);
	}

	private void SoundEffectPlay_2()
	{
		base.audio.PlayOneShot(this.mSoundEffects[1]);
	}

	private void SoundEffectPlay_3()
	{
		base.audio.PlayOneShot(this.mSoundEffects[2]);
	}

	private void RandomSoundEffectPlay()
	{
		// Roughly a one-in-three chance every 32 frames. The integer Range(1, 4) yields 1 to 3,
		// and only 3 passes the > 2 test; a second roll then picks the clip.
		if (Time.frameCount % 32 == 0 && UnityEngine.Random.Range(1, 4) > 2)
		{
			switch (UnityEngine.Random.Range(1, 4))
			{
			case 1:
				this.SoundEffectPlay_1();
				break;
			case 2:
				this.SoundEffectPlay_2();
				break;
			case 3:
				this.SoundEffectPlay_3();
				break;
			}
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		this.RandomSoundEffectPlay();
	}
}
