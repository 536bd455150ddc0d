/*
 * Counts down a time limit on levels 15–20, ticking once a second while
 * LevelManagerScript.PauseGamePlay is false, and calls UIButtonsTap.LevelFailActive on reaching
 * zero. The remaining time shows as mm:ss on the first child's Text, and the starting limit shows
 * on TargetTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTimer : MonoBehaviour {

	private double TotalTimeInSeconds;
	public GameObject TransBG;
	public GameObject LevelFail;
	UIButtonsTap _uiButtonScript;
	public GameObject TargetTime;
	int sec;
	int min;
	void Start () {		
		_uiButtonScript = FindObjectOfType<UIButtonsTap>();
		// Limits per level in seconds. Other levels keep 0 and show 00:00, and Timer skips them.
		if (LevelManagerScript.CurrentLevel ==  15) {
			TotalTimeInSeconds = 180;
		} else if (LevelManagerScript.CurrentLevel ==  16) {
			TotalTimeInSeconds = 200;				
		} else if (LevelManagerScript.CurrentLevel ==  17) {
			TotalTimeInSeconds = 220;
		}else if (LevelManagerScript.CurrentLevel ==  18) {
			TotalTimeInSeconds = 180;
		}
		else if (LevelManagerScript.CurrentLevel ==  19) {
			TotalTimeInSeconds = 200;
		}
		else if (LevelManagerScript.CurrentLevel ==  20) {
			TotalTimeInSeconds = 220;
		}
		
		// For example, 200 s gives 3 min and 20 s, shown as 03:20.
		sec = (int)(TotalTimeInSeconds % 60);
		min = (int)(TotalTimeInSeconds / 60);
		string timer = string.Format ("{0:00}:{1:00}", min, sec);
		transform.GetChild (0).GetComponent<Text> ().text = timer;
		TargetTime.GetComponent<Text> ().text = timer;
		// First tick comes 1 s after Start, then one every second.
		InvokeRepeating ("Timer", 1.0f, 1.0f);
		}
	void Update () {		
	}
	void Timer()
	{
		if (!LevelManagerScript.PauseGamePlay && LevelManagerScript.CurrentLevel >= 15) {
			TotalTimeInSeconds -= 1;
			sec = (int)(TotalTimeInSeconds % 60);
			min = (int)(TotalTimeInSeconds / 60);
			string timer = string.Format ("{0:00}:{1:00}", min, sec);
			transform.GetChild (0).GetComponent<Text> ().text = timer;
			// Cancelling stops further ticks, so LevelFailActive is called only once.
			if (TotalTimeInSeconds <= 0) {
				CancelInvoke ("Timer");	
				_uiButtonScript.LevelFailActive ();			
			}
		}
	}
}
