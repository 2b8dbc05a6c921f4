using UnityEngine;


public class HeroControllerC : MonoBehaviour {
	private Form form;

	// Use this for initialization
	void Start () {
		// This cache goes stale after Henge destroys the object; the controller on the new object
		// runs Start again.
		form = GetComponent<Form> ();
		//get animator
		form.anim = transform.GetComponent<Animator>();
		//get sprite renderer
		form.sr = GetComponent<SpriteRenderer> ();
		//set standing sprite to initial direction
		form.standing = form.downSprite;
	}

	//update all the oneoff command
	void Update () {
		//get the current form
		Form form = gameObject.GetComponent<Form>();
		//if user presses fire and is not on cooldown time
		if (Input.GetButtonDown ("Fire1") && Time.time > form.spellTime + form.spellCool) {
			form.Fire ();
		}
		// Form change shares the fire cooldown, so switching right after firing is blocked.
		if (Input.GetButtonDown ("Fire2") && Time.time > form.spellTime + form.spellCool) {
			form.Henge();

			//change form of enemies too
			GameObject[] others = GameObject.FindGameObjectsWithTag("enemy");
			// Every enemy with a Bot switches form together with the hero.
			foreach(GameObject o in others){
				Bot other = o.GetComponent<Bot>();
				if(other != null){
					other.ChangeForm();
				}

			}
		}
		
		
	}

	//update key press options
	void FixedUpdate () {
		//get inputs
		float x = Input.GetAxis ("Horizontal");
		float y = Input.GetAxis ("Vertical");

		//translate
		rigidbody2D.velocity = new Vector2 (x * form.walkSpeed, y * form.walkSpeed);

		//if moving play on move animation
		if (x != 0 || y != 0) {
			form.anim.enabled = true;
		} else {
			//else play idle
			form.anim.enabled = false;
			//and set appropriate rest sprite
			form.sr.sprite = form.standing;
		}

		//set current orientation of player
		if(y > 0){
			form.newFacing = Vector2.up;
			form.standing = form.upSprite;
		}else
			if (y < 0) {
			form.newFacing = Vector2.up*-1;
			form.standing = form.downSprite;
		}else
			if (x > 0) {
			form.newFacing = Vector2.right;	
			form.standing = form.rightSprite;
		}else
			if (x < 0) {
			form.newFacing = Vector2.right*-1;	
			form.standing = form.leftSprite;
		}
		//set the direction player is facing
		form.facing = form.newFacing;
		//set animator direction
		form.anim.SetFloat ("Horizontal", x);
		form.anim.SetFloat ("Vertical", y);
	}
}
