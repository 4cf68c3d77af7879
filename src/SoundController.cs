using UnityEngine;

/// <summary>
/// Music on the AudioSource while music is on, and one-shot effects over it while sound is on.
/// Made in the Splash scene and kept across scene loads.
/// </summary>
public class SoundController : MonoBehaviour {

	public AudioClip menuMusic;
	public AudioClip ingameMusic;
	public AudioClip policeSiren;
	public AudioClip buttonClick;
	public AudioClip timeCounter;
	public AudioClip finalTimeCounter;
	public AudioClip wrongParking;
	public AudioClip rightParking;
	public AudioClip levelComplete;
	public AudioClip starCollect;
	public AudioClip gameOver;

	AudioSource audioSource;

	void Awake ()
	{
		audioSource = GetComponent<AudioSource> ();
		DontDestroyOnLoad (gameObject);
	}

	// A clip that is already playing keeps playing.
	void MusicPlay (AudioClip clip)
	{
		if (!Constants.isMusicOn () || (audioSource.clip == clip && audioSource.isPlaying))
			return;
		audioSource.clip = clip;
		audioSource.loop = true;
		audioSource.Play ();
	}

	void EffectPlay (AudioClip clip)
	{
		if (Constants.isSoundOn ())
			audioSource.PlayOneShot (clip);
	}

	public void MenuMusicPlay () { MusicPlay (menuMusic); }

	public void IngameMusicPlay () { MusicPlay (ingameMusic); }

	public void IngamePoliceSiren () { MusicPlay (policeSiren); }

	public void StopMusicCheck ()
	{
		if (audioSource.isPlaying)
			audioSource.Stop ();
	}

	public void ButtonSoundPlay () { EffectPlay (buttonClick); }

	public void TimeCounter () { EffectPlay (timeCounter); }

	public void FinalTimerCounter () { EffectPlay (finalTimeCounter); }

	public void WrongParking () { EffectPlay (wrongParking); }

	public void RightParking () { EffectPlay (rightParking); }

	public void LevelCompleteSound () { EffectPlay (levelComplete); }

	public void StarsSoundPlay () { EffectPlay (starCollect); }

	// Takes the music's place; PlayerController then turns the loop off.
	public void GameOverSound ()
	{
		if (Constants.isSoundOn ()) {
			audioSource.clip = gameOver;
			audioSource.Play ();
		}
	}
}
