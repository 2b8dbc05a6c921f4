using UnityEngine;


/// <summary>
/// State machine: patrol picks a path, going walks it, fight rechecks range, fighting attacks, wait
/// pauses before patrolling again.
/// </summary>
public class Bot : MonoBehaviour {

	//states to be iterated through
	private enum state {patrol, going, fight, fighting, wait};
	//instance
	private state myState;
	//damage done by touch
	public int hugDmg = 5;

	//range of patrol
	private float range=3;
	//range before it becomes aware of the player
	private float targetRange = 3;
	//how fast it moves
	private float speed = 1;
	//tracks current step
	private int currentStep; //when 0 set new path
	//maximum number of steps
	private int MaxSteps = 60;
	//current target of player
	private Vector2 target = Vector2.zero;
	//current direction it is heading
	private Vector2 going = Vector2.zero;
	//its current form
	private Form form;

	// Use this for initialization
	void Start () {
		myState = state.patrol;
		currentStep = 0;
		// Requires a Form on the same object; Henge later destroys that object.
		form = GetComponent<Form>();
	}
	//call change 
	public void ChangeForm(){
		form.Henge ();
	}
	// Update is called once per frame
	void Update () {
		//switch statement
		switch(myState){
		//patrol state
		case state.patrol:
			Patrol();
			break;
		//moving state
		case state.going:
			Go ();
			break;
		//waiting for new order
		case state.wait:
			Wait ();
			break;
		//acquire target
		case state.fight:
			Fight ();
			break;
		//attacking player
		case state.fighting:
			Fighting ();
			break;
		}
	}

	void FindEnemy(){
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// Points from player to bot, not bot to player, so the signs are reversed in Fighting.
		target = gameObject.transform.position - player.transform.position;
	}

	//does nothing
	private void Wait(){
		currentStep ++;
		// Counts frames, not seconds, so the pause length depends on frame rate; with 60 it ends
		// on frame 61.
		if (currentStep > MaxSteps) {
			currentStep = 0;
			myState = state.patrol;
		}
	}

	private void Fight(){
		FindEnemy();
		//secondary target check
		if (CheckForAgro ()) {
			myState = state.fighting;
			currentStep = 0;
		} else {
			myState = state.patrol;
			currentStep = 0;	
		}
	}


	//move toward player and attack
	private void Fighting(){
		//primary target check
		if (CheckForAgro ()) {

			//moves facing based on where the magick should go
			if(Mathf.Abs(target.x)<=Mathf.Abs(target.y)){
				if(target.y<=0){
					rigidbody2D.velocity = new Vector2(0,1);
					form.facing = rigidbody2D.velocity;

				}else{
					rigidbody2D.velocity = new Vector2(0,-1);
					form.facing = rigidbody2D.velocity;
				}
			}else{
				if(target.x>0){
					rigidbody2D.velocity = new Vector2(-1,0);
					form.facing = rigidbody2D.velocity;
				}else
				{
					rigidbody2D.velocity = new Vector2(1,0);
					form.facing = rigidbody2D.velocity;
				}
			}


			// Same cooldown rule as the hero: fires only once spellCool seconds have passed since
			// spellTime.
			if (Time.time > form.spellCool + form.spellTime) {
				form.Fire ();
				//reset  last fire time
				form.spellTime = Time.time;
				// Target is refreshed only after firing, so between shots the range check uses a
				// stale offset and the bot may keep fighting.
				FindEnemy();
			}
		} else {
			myState = state.wait;
			currentStep = 0;
		}
	}

	//determines if player is close enough to be aggravating
	private bool CheckForAgro(){
		// Strict comparison: a player exactly 3 units away is not noticed.
		return target.magnitude < targetRange;
	}

	//move in current direction
	private void Go(){
		//continue moving till can't 
		rigidbody2D.velocity = going * speed;
		currentStep ++;
		//end of movement path
		if (currentStep > MaxSteps)
			myState = state.patrol;
		//change to combat mode
		FindEnemy();
		if(CheckForAgro()){
			myState = state.fight;
		}
	}

	//move in discrete steps within a range
	private void Patrol(){
		FindEnemy ();
		//get random velocity
		float p1 = (Random.value*2-1) * range;
		// Each component lies in [-range, range), so speed up to about 4.2 with range 3.
		float p2 = (Random.value*2-1) * range; 
		//pick path
		going = new Vector2 (p1, p2);
		//start moving
		myState = state.going;
		currentStep = 0;
	}

	//collision with player
	void OnCollisionEnter2D(Collision2D c){
		if (c.gameObject != null) {
			if (c.gameObject.tag == "Player") {
				//do nothing for now
			}
		}
	}
}
