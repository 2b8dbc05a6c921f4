using UnityEngine;

public class PlayScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//if play button is pushed
	void OnMouseDown(){
		print ("Here");
		// Level1 must be in the build settings or loading fails.
		Application.LoadLevel("Level1");
		//start game by going to the first level
	}
}
