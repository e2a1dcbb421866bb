/*
 * Plays a character's action and interface sounds through one AudioSource. Every Play method
 * assigns one of the inspector-set clips to that source and hands it to SoundUtil, either Play or
 * PlayLoop. EndAudio stops the source through SoundUtil.Stop. Because the source is shared, each
 * call replaces the clip set by the one before.
 */
using UnityEngine;

public class PeopleSound : MonoBehaviour {

	/// <summary>
	/// Found in Awake. An AudioSource must sit on the same GameObject, or the Play methods fail
	/// when they set its clip.
	/// </summary>
	private AudioSource audioSouce;
	public AudioClip caijiClip;
	public AudioClip caijiKnifeClip;
	public AudioClip caijiAxClip;
	public AudioClip caijiWadiClip;

	public AudioClip sleepClip;
	public AudioClip walkWaterClip;
	public AudioClip walkGrassClip;
	public AudioClip eatClip;
	public AudioClip drinkClip;

	public AudioClip hurtClip;
	public AudioClip duanzaoClip;

	public AudioClip openPackageClip;
	public AudioClip openDituClip;

	public AudioClip comeJiemianClip;
	public AudioClip comBtnClickClip;
	public AudioClip comCancelClip;


	void Awake () {
		audioSouce = GetComponent <AudioSource> ();
	}

	public void PlayJiemianBoard () {
		audioSouce.clip = this.comeJiemianClip;
		SoundUtil.Play (audioSouce);
	}
	
	public void PlayBtnClickBoard () {
		audioSouce.clip = this.comBtnClickClip;
		SoundUtil.Play (audioSouce);
	}

	public void PlayCancelBoard () {
		audioSouce.clip = this.comCancelClip;
		SoundUtil.Play (audioSouce);
	}

	public void PlayOpenDitu () {
		audioSouce.clip = this.openDituClip;
		SoundUtil.Play (audioSouce);
	}

	public void PlayOpenPackage () {
		audioSouce.clip = this.openPackageClip;
		SoundUtil.Play (audioSouce);
	}

	/// <summary>
	/// The walking, eating, drinking, gathering and sleeping sounds go through SoundUtil.PlayLoop.
	/// The interface, hurt and no-loop gathering sounds go through SoundUtil.Play.
	/// </summary>
	public void PlayEatAudio () {
		audioSouce.clip = this.eatClip;
		SoundUtil.PlayLoop (audioSouce);
	}

	public void PlayDrinkAudio () {
		audioSouce.clip = this.drinkClip;
		SoundUtil.PlayLoop (audioSouce);
	}

	public void PlayWalkWaterAudio () {
		audioSouce.clip = this.walkWaterClip;
		SoundUtil.PlayLoop (audioSouce);
	}

	public void PlayWalkGrassAudio () {
		audioSouce.clip = this.walkGrassClip;
		SoundUtil.PlayLoop (audioSouce);
	}

	/// <summary>
	/// Uses the same clip as PlayCaijiAudio, but starts it through SoundUtil.Play instead of
	/// PlayLoop.
	/// </summary>
	public void PlayCaijiAudioNoLoop () {
		audioSouce.clip = this.caijiClip;
		SoundUtil.Play (audioSouce);
	}

	public void PlayCaijiAudio () {
		audioSouce.clip = this.caijiClip;
		SoundUtil.PlayLoop (audioSouce);
	}
	public void PlayCaijiKnifeAudio () {
		audioSouce.clip = this.caijiKnifeClip;
		SoundUtil.PlayLoop (audioSouce);
	}

	public void PlayCaijiAxAudio () {
		audioSouce.clip = this.caijiAxClip;
		SoundUtil.PlayLoop (audioSouce);
	}

	public void PlayCaijiDuanzaoAudio () {
		audioSouce.clip = this.duanzaoClip;
		SoundUtil.PlayLoop (audioSouce);
	}

	public void PlayCaijiWadiAudio () {
		audioSouce.clip = this.caijiWadiClip;
		SoundUtil.PlayLoop (audioSouce);
	}

	public void PlaySleepAudio () {
		audioSouce.clip = this.sleepClip;
		SoundUtil.PlayLoop (audioSouce);
	}

	public void PlayHurtAudio () {
		audioSouce.clip = this.hurtClip;
		SoundUtil.Play (audioSouce);
	}

	/// <summary>
	/// Stops whatever clip the shared source holds, whichever Play method set it.
	/// </summary>
	public void EndAudio () {
		SoundUtil.Stop (audioSouce);
	}
}
