using UnityEngine;

public class Hp : MonoBehaviour {
	private int maxHp = 100;
	private int curHp = 100;
	private float barLen = 1f;

	void Start () {
		//set initial pixel length
		barLen = Screen.width / 2;
	}
	
	void Update () {
	}

	//change hp count through damage
	public void Damage(int dmg){
		//do loss of hp
		curHp -= dmg;
		//floor is 0
		if(curHp < 0){
			curHp = 0;
		}
		//num of px to show based on number of px in screen to total health
		barLen = (Screen.width / 2) * ((float)(curHp) / maxHp);
	}

	//change  in hp through healing 
	public void Heal(int heal){
		//from above comments
		curHp += heal;
		if (curHp >  maxHp) {
			curHp = maxHp;		
		}
		// Uses the screen width now, so a resized window changes the bar only after the next
		// damage or heal.
		barLen = (Screen.width / 2) * ((float)(curHp) / maxHp);
	}

	//make bar
	void OnGUI () {
		//make base box
		Rect hpBox = new Rect(10,10,barLen,20);
		//make text inside box
		GUI.Box (hpBox, curHp + " / " + maxHp);
	}
}
