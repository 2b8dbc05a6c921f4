using UnityEngine;

/// <summary>
/// Moves only after SetDirection gives a nonzero direction; until then the bolt stays put.
/// </summary>
public class BoltScript : MonoBehaviour {
	private int GTAMode =0;
	//speed of attack
	public float speed = 10f;
	//direction attack is moving
	private Vector2 direction = Vector2.zero;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (direction != Vector2.zero) {
			transform.Translate (new Vector3 (direction.x, direction.y) * speed * Time.deltaTime, Space.World);
		}
	}

	void OnCollisionEnter2D(Collision2D c){
		GameObject other = c.gameObject;
		// With GTAMode above zero the bolt deletes whatever it touches and keeps flying; it is
		// zero and private here.
		if (GTAMode > 0) {
			Destroy (other);
		}
		else{
			//if checks ensure wont stop projectile when collide with nonenemies and nonenemies
			//wont be effected by attacks
			if (other.tag == "enemy") {
				Destroy (other);			
				Destroy (gameObject);
			}
		}
	}

	//changes direction that magick is moving
	public void SetDirection(Vector2 d){
		direction = d;
		// Sprite is assumed to point right by default; only exact unit vectors rotate, so
		// diagonals keep the default angle.
		if (d == Vector2.up)
			transform.Rotate (new Vector3 (0,0,90));
		if (d == Vector2.right*-1)
			transform.Rotate (new Vector3 (0,0,180));
		if (d == Vector2.up*-1)
			transform.Rotate (new Vector3 (0,0,270));
	}

	//destroy bolts on collision
	void OnCollisionEnter(Collision c){
		Destroy (gameObject);
	}
}
