using UnityEngine;

public class ScaleHeightToScreenHeight : MonoBehaviour {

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
		
		float height = sr.sprite.bounds.size.y; //Size of sprite
		// orthographicSize is half the visible world height, so doubling gives the full height;
		// e.g. size 5 gives 10 units.
		float worldScreenHeight = Camera.main.orthographicSize * 2f;
		
		Vector3 tempScale = transform.localScale;
		
		//Set tempScale
		tempScale.y = worldScreenHeight / height;
		
		//Keep Proportions
		transform.localScale = tempScale;
		// x and y both use the height ratio so the sprite keeps its proportions; a 2-unit sprite
		// on 10 units scales to 5.
		transform.localScale = new Vector3(tempScale.y, tempScale.y, 0f);

	}
}
