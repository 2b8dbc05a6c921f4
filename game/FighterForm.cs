using UnityEngine;

/// <summary>
/// Sword is a child object reused each swing; enabling it restarts SwordScript's timer.
/// </summary>
public class FighterForm : Form{
	//speed at which the sword swings
	public float swingAngle;
	//thing to be instantiated on form change
	public GameObject alterEgo;

	//change to mage form
	public override void Henge(){
		// The new form's object replaces this one; this component and its object are gone after
		// the frame.
		Instantiate( alterEgo, transform.position, Quaternion.identity);
		Destroy (gameObject);
	}

	//fire attack
	public override void Fire(){
		//sword already exists but is turned off/on
		//set position to direction it is facing
		Transform sword = magickAttack;
		sword.gameObject.SetActive (true);
		if (facing == Vector2.right){
			// Right swings with the opposite sign to the other facings, so the arc runs the other way.
			sword.eulerAngles = new Vector3(0,0,270);
			SwordScript other = sword.GetComponent<SwordScript>();
			// The sign is forced every swing, so swingSpeed keeps its size and only flips
			// direction.
			if(other.swingSpeed > 0){
				other.swingSpeed *=-1;
			}
		}
		if (facing == Vector2.right*-1){
			sword.eulerAngles = new Vector3(0,0,90);
			SwordScript other = sword.GetComponent<SwordScript>();
			if(other.swingSpeed < 0){
				other.swingSpeed *=-1;
			}
		}
		
		if (facing == Vector2.up){
			sword.eulerAngles = new Vector3(0,0,0);
			SwordScript other = sword.GetComponent<SwordScript>();
			if(other.swingSpeed < 0){
				other.swingSpeed *=-1;
			}
		}
		
		if (facing == Vector2.up*-1){
			sword.eulerAngles = new Vector3(0,0,180);
			SwordScript other = sword.GetComponent<SwordScript>();
			if(other.swingSpeed < 0){
				other.swingSpeed *=-1;
			}
		}
		//resets attack timer
		spellTime = Time.time;
	}
}
