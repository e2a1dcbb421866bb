/*
 * Plays randomly chosen background clips, the first after 5 to 20 seconds and each next one the
 * clip's length plus 10 to 60 seconds after the last started.
 */
using UnityEngine;

public class ScenePlayBackSound : MonoBehaviour
{
	public static ScenePlayBackSound instance;
	private AudioSource audioSource;
	public AudioClip[] audioClips;
	private int totalClipNum;
	private int currentClipNum = 0;

	private float waitTime;

	void Awake(){
		audioSource = GetComponent <AudioSource>();
		totalClipNum = audioClips.Length;
		if (instance == null) {
			instance = this;
		}
	}

	void Start () {
		waitTime = Random.Range(5f, 20f);
	}
	

	void Update () {
		if (waitTime > 0f) {
			waitTime -= Time.deltaTime;
			if (waitTime <= 0) {
				CountSound ();
			}
		}
	}

	private void CountSound()
	{
		// Random.Range(1, n) gives 1 to n-1, so with two or more clips the index always changes.
		// For example, with 3 clips at index 2, adding 2 gives 1.
		currentClipNum += Random.Range (1, totalClipNum);
		currentClipNum = currentClipNum % totalClipNum;
		audioSource.clip = audioClips [currentClipNum];

		SoundUtil.Play (audioSource);
		waitTime = Random.Range (audioSource.clip.length + 10f, audioSource.clip.length + 60f);
	}

	public void SetVolumn(float val){
		audioSource.volume = val;
	}
}
