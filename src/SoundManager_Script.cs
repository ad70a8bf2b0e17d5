/*
 * Keeps one sound manager alive across scenes and plays clips through child AudioSources picked by
 * index. Child 0 carries music and gameplay clips, child 2 button clicks, and child 3 fail or
 * complete clips. The slider handlers set the listener and music volumes and save them to
 * PlayerPrefs, while the set_ methods apply a value without saving it.
 */
using UnityEngine;
using UnityEngine.UI;




public class SoundManager_Script : MonoBehaviour {

	public static SoundManager_Script _instance;

	public Slider volumeSilder;
	public Slider musicSilder;

	public AudioClip mmSound;
	public AudioClip gpSound;
	public AudioClip buttonClick;
	public AudioClip levelFail;
	public AudioClip levelComplete;

	public AudioClip femaleSound1;
	public AudioClip femaleSound2;
	public AudioClip maleSound1;
	public AudioClip maleSound2;
	public AudioClip maleSound3;


	/// <summary>
	/// The first instance becomes _instance, and any later one destroys its own object.
	/// </summary>
	void Awake () {
		if(_instance == null)
			_instance = this;
		else if(_instance != this)
			Destroy(gameObject);

		DontDestroyOnLoad(gameObject);

	}
	public void changeVolume () {

		AudioListener.volume = volumeSilder.value;
		PlayerPrefs.SetFloat ("savedVolume", volumeSilder.value);

	}
	public void changeMusic_Vol () {

		transform.GetChild (0).GetComponent<AudioSource> ().volume = musicSilder.value;
		PlayerPrefs.SetFloat ("savedMusicVolume", musicSilder.value);

	}
	public void set_AudioListinerVolume(float temp){

		AudioListener.volume = temp;
		// Also moves the slider so the UI matches the applied volume.
		volumeSilder.value = temp;

	}

	public void set_AudioListinerMusic(float temp){

		transform.GetChild (0).GetComponent<AudioSource> ().volume = temp;
		musicSilder.value = temp;

	}

	/// <summary>
	/// Replaces whatever clip child 0 had. gp_Sound_Stop and gp_Sound_Resume act on this same
	/// source, and since Stop was used, Resume plays the clip from its start.
	/// </summary>
	public void playMusic_Sound(AudioClip temp)
	{

		transform.GetChild (0).GetComponent<AudioSource> ().clip = temp;
		transform.GetChild (0).GetComponent<AudioSource> ().Play ();

	}
	public void gp_Sound_Stop()
	{
		
		transform.GetChild (0).GetComponent<AudioSource> ().Stop ();

	}
	public void gp_Sound_Resume()
	{

		transform.GetChild (0).GetComponent<AudioSource> ().Play ();

	}
	public void buttonClickSound()
	{
		transform.GetChild (2).GetComponent<AudioSource> ().clip = buttonClick;
		transform.GetChild (2).GetComponent<AudioSource> ().Play ();
	}

	public void levelFail_Or_CompleteSound(AudioClip temp)
	{


		transform.GetChild (3).GetComponent<AudioSource> ().clip = temp;
		transform.GetChild (3).GetComponent<AudioSource> ().Play ();


	}
	public void Stop_levelFail_Or_CompleteSound()
	{
		transform.GetChild (3).GetComponent<AudioSource> ().Stop ();


	}
	public void otherGP_Sound(AudioClip temp, bool t1)
	{

		transform.GetChild (0).GetComponent<AudioSource> ().clip = temp;
		transform.GetChild (0).GetComponent<AudioSource> ().Play ();
		// Loop is set after Play and stays on child 0 for later clips from playMusic_Sound until
		// changed again.
		transform.GetChild (0).GetComponent<AudioSource> ().loop = t1;
	}


}
