using UnityEngine;

[System.Serializable]
public class HeroController : MonoBehaviour {
	
	public AudioSource springclip;
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		Debug.Log("öööö");
	}
	
	/// <summary>
	/// Runs on the physics step, so the force is added at a steady rate whatever the frame rate.
	/// </summary>
	public virtual void FixedUpdate(){
		// detect input
		var hor = Input.GetAxis("Horizontal");
		Debug.Log("öööö");
	
		// apply force using Unity physics.
		// for walking use an Animation on the character instead
		rigidbody2D.AddForce(Vector2.right * hor * 1000 );
	
		
	}
	
	public virtual void Main () {
	}
}
