using UnityEngine;

public class MageForm : Form {
	public GameObject alterEgo;

	//change form to fighter
	public override void Henge(){
		// The new object takes the mage's place; its sword must be told whom to follow.
		GameObject fighter = (GameObject) Instantiate (alterEgo, transform.position, Quaternion.identity);
		FighterForm other = fighter.GetComponent<FighterForm> ();

		if (other == null) {
			Debug.Log("ff null");		
		}

		// When other is null the log above is followed by an exception here, as it is still
		// dereferenced.
		SwordScript sword = other.magickAttack.GetComponent<SwordScript> ();
		if (sword != null) {
			sword.wielder = fighter.transform;
		} else {
			Debug.Log ("Null wielder tai jotain");		
		}

		Destroy (gameObject);
	}

	//fire magick projectiles
	public override void Fire(){
		//default position to move in 
		Transform bolt = (Transform)Instantiate (magickAttack, transform.position + new Vector3 (facing.x, facing.y), Quaternion.identity);
		BoltScript boltScript = bolt.GetComponent<BoltScript> ();
		//set direction(can be changed
		boltScript.SetDirection(facing);
		//reset timer to track cooldown
		spellTime = Time.time;
	}
}
