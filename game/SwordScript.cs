using UnityEngine;

public class SwordScript : MonoBehaviour {

	public Transform  wielder;
	private float swingStart;
	//how fast it rotates
	public float swingSpeed = 10;
	//how long it is visible
	public float swingDuration = .2F;

	void OnEnable () {
		swingStart = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		//move constantly
		transform.position = wielder.position;
		// Rotation is per frame, not scaled by time, so the arc size depends on frame rate.
		transform.Rotate(new Vector3 (0, 0, swingSpeed));

		//when done swing hide
		if (Time.time > swingStart + swingDuration) {
			// Hiding instead of destroying lets FighterForm reuse the sword; the next enable
			// resets swingStart.
			gameObject.SetActive(false);
		}
	}

	//if it hits an enemy
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "enemy"){
			Destroy (other.gameObject);
		}
	}
}
