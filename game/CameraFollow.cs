using UnityEngine;

[System.Serializable]
public class CameraFollow : MonoBehaviour {
	
	// manipulate the camera position based on a 'target's' position
	public GameObject target;
		// originals are the values the module was created within
	public float originalx, originaly, originalz;
	
	// Use this for initialization
	public virtual void Start () {
		// The camera's first offset is measured from here, so the first Update moves only by how
		// far the target has moved since Start.
		originalx = target.transform.position.x;
		originaly = target.transform.position.y;
		originalz = target.transform.position.z;
		}
	
	// Update is called once per frame
	public virtual void Update () {
		// find out where the target is
		var newx = target.transform.position.x;
		var newy = target.transform.position.y;
		var newz = target.transform.position.z;
		
		// move to the location to calculate the difference
		gameObject.transform.Translate(new Vector3(newx -originalx, newy -originaly, 
			newz -originalz));
		
		// update originals to the current position for the next Update()
		originalx = newx;
		// Without this the delta would grow every frame and the camera would run away from the
		// target.
		originaly = newy;
		originalz = newz;
	}
	
	public virtual void Main () {
	}
}
