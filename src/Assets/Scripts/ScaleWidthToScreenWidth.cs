using UnityEngine;

public class ScaleWidthToScreenWidth : MonoBehaviour {

	private SpriteRenderer sr;
	
	// Use this for initialization
	void Start () {
		Resize();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.R))
		{
			Resize();
		}
		
	}
	
	void Resize() {
		
		sr = GetComponent<SpriteRenderer>();
		
		if(sr == null) return; //Cancel if no sprite renderer
		
		//Reset 
		transform.localScale = new Vector3(1,1,1);
		
		float width = sr.sprite.bounds.size.x; //Size of sprite
		float worldScreenHeight = Camera.main.orthographicSize * 2f;
		// The float cast avoids integer division; 1920x1080 with a height of 10 gives a width of
		// about 17.78 units.
		float worldScreenWidth = ((float) Screen.width / Screen.height) * worldScreenHeight;
		
		Vector3 tempScale = transform.localScale;
		
		//Set tempScale
		tempScale.x = worldScreenWidth / width;
		
		//Keep Proportions
		transform.localScale = new Vector3(tempScale.x, tempScale.x, 0);
		
	}
}
