using UnityEngine;
using System.Collections;

public class SplashManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(loadScene ());
	}

	IEnumerator loadScene()
	{
		// Shows the splash for 3.5 seconds, then loads build index 1.
		yield return new WaitForSeconds (3.5f);
		Application.LoadLevel (1);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
