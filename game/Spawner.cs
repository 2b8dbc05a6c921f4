using UnityEngine;

public class Spawner : MonoBehaviour {
	private int count;
	public Object enemy;
	public float timeStep;
	private float lastCreate;
	// Use this for initialization
	void Start () {
		count = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// lastCreate starts at 0, so the first enemy appears once Time.time passes timeStep; count
		// is never read.
		if (Time.time > lastCreate + timeStep) {
			count++;
			Instantiate(enemy,gameObject.transform.position,Quaternion.identity);
			lastCreate = Time.time;
		}
	}
}
