/*
 * Plays and stops kitchen machine sounds by numeric ID, with one AudioSource per machine assigned
 * in the Inspector. PlayMachineSound and StopMachineSound route IDs 1 to 9 to the named methods,
 * which can also be called directly; any other ID does nothing. Every method acts only while the
 * PlayerPrefs key "Sound" holds 0.
 */
using UnityEngine;

public class MachineControllerSound : MonoBehaviour {

	public AudioSource _FryPan_Sound;
	public AudioSource _Oven_Sound;
	public AudioSource _Choppingboard_Sound;
	public AudioSource _Boil_Pot_Sound;
	public AudioSource _Mixer_Sound;
	public AudioSource _workingBoard_Sound;
	public AudioSource _bowl_Sound;
	public AudioSource _Waffle_Sound;
	public AudioSource _Toaster_Sound;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// ID to source: 1 fry pan, 2 oven, 3 chopping board, 4 boil pot, 5 mixer, 6 working board, 7
	/// bowl, 8 waffle, 9 toaster.
	/// </summary>
	public void PlayMachineSound( int ID )
		{
		if (ID == 1) {
			PlayFryPan ();
		} 
		else if (ID == 2) {
			PlayOven ();
		} 
		else if (ID == 3) {
			Choppingboard ();
		} 
		else if (ID == 4) {
			BoilPot ();
		} 
		else if (ID == 5) {
			MixerSound ();
		} 
		else if (ID == 6) {
			WorkingboardSound ();
		} 
		else if (ID == 7) {
			BowlMixSound ();
		}
		else if (ID == 8) {
			WaffleSound ();
		}
		else if (ID == 9) {
			ToasterSound ();
		}
	}
	/// <summary>
	/// Uses the same numbering as PlayMachineSound, so passing the same ID stops the matching
	/// source.
	/// </summary>
	public void StopMachineSound( int ID )
	{
		if (ID == 1) {
			StopFryPan ();
		} 
		else if (ID == 2) {
			StopOven ();
		} 
		else if (ID == 3) {
			StopChoppingboard ();
		} 
		else if (ID == 4) {
			StopBoilPot ();
		} 
		else if (ID == 5) {
			StopMixerSound ();
		}
		else if (ID == 6) {
			StopWorkingboardSound ();
		}
		else if (ID == 7) {
			StopBowlMixSound ();
		}
		else if (ID == 8) {
			StopWaffleSound ();
		}
		else if (ID == 9) {
			StopToasterSound ();
		}

	}
	public void PlayFryPan()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so sound plays until "Sound" is stored
		// as nonzero. AudioSource.Play restarts the clip if it is already playing.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_FryPan_Sound.Play ();
		}
	}
	public void PlayOven()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_Oven_Sound.Play ();
		}
	}
	public void Choppingboard()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_Choppingboard_Sound.Play ();
		}
	}
	public void BoilPot()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_Boil_Pot_Sound.Play ();
		}
	}
	public void MixerSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_Mixer_Sound.Play ();
		}
	}
	public void WorkingboardSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_workingBoard_Sound.Play ();
		}
	}
	public void BowlMixSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_bowl_Sound.Play ();
		}
	}
	public void WaffleSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_Waffle_Sound.Play ();
		}
	}
	public void ToasterSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_Toaster_Sound.Play ();
		}
	}
	public void StopFryPan()
	{
		// Stopping is gated by the same check, so once "Sound" becomes nonzero, a source that is
		// already playing is not stopped by this method.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_FryPan_Sound.Stop ();
		}
	}
	public void StopOven()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_Oven_Sound.Stop ();
		}
	}
	public void StopChoppingboard()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_Choppingboard_Sound.Stop ();
		}
	}
	public void StopBoilPot()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_Boil_Pot_Sound.Stop ();
		}
	}
	public void StopMixerSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_Mixer_Sound.Stop ();
		}
	}
	public void StopWorkingboardSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_workingBoard_Sound.Stop ();
		}
	}
	public void StopBowlMixSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_bowl_Sound.Stop ();
		}
	}
	public void StopWaffleSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_Waffle_Sound.Stop ();
		}
	}
	public void StopToasterSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_Toaster_Sound.Stop ();
		}
	}
}
