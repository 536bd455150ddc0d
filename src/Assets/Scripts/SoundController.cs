/*
 * Plays background music and one-shot effects through inspector-assigned AudioSources, each gated
 * by a PlayerPrefs flag: "Music" for the background track and "Sound" for every effect. Awake
 * starts the music and marks the object DontDestroyOnLoad, so one instance carries into later
 * scenes, where other scripts find it. A flag value of 0 means enabled and any other value
 * suppresses playback.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public AudioSource _bgMusic;
	public AudioSource _btnTapSound;
	public AudioSource _splashTapSound;
	public AudioSource _selectionTapSound;
	public AudioSource _popupOpen;
	public AudioSource _popupClose;
	public AudioSource _starsSound;
	public AudioSource _pauseSound;
	public AudioSource _buyItem;



	void Awake()
	{
		PlayBgMusic ();

		DontDestroyOnLoad (gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void PlayBgMusic()
	{
		// GetInt returns 0 for a key that was never saved, so music plays until "Music" is set
		// nonzero.
		if (PlayerPrefs.GetInt ("Music") == 0) {
						_bgMusic.Play ();
				} 
	}

	public void StopBgMusic ()
	{
				// Pauses without checking the flag.
				_bgMusic.Pause ();
	}

	public void ButtonTapSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
						_btnTapSound.Play ();
				}
	}

	public void SplashTapSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
						_splashTapSound.Play ();
				}
	}

	public void SelectionTapSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
						_selectionTapSound.Play ();
				}
	}

	public void PopupOpenSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
						_popupOpen.Play ();
				}
	}

	public void PopupCloseSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
						_popupClose.Play ();
				}
	}

	public void StarsSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
						_starsSound.Play ();
				}
	}

	public void PauseSound()
	{
				if (PlayerPrefs.GetInt ("Sound") == 0) {
						_pauseSound.Play ();
				}
	}

	public void BuyItemSound()
	{
				if (PlayerPrefs.GetInt ("Sound") == 0) {
						_buyItem.Play ();
				}
	}
}
