// The host's part, as Unity does it: builds the game's levels, reads each frame's input from
// standard input and prints what happens.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {
	public static void Main (string[] args) {
		Levels ();
		// Levels must run first, since LoadLevel looks the name up in Application.levels; an
		// unknown name only logs and leaves no object live.
		Application.LoadLevel (args.Length > 0 ? args[0] : "Menu");
		string line;
		// Input ends when ReadLine gives null at end of stream; each line, even an empty one, runs
		// one frame.
		while ((line = Console.ReadLine ()) != null)
			Frame (line);
	}

	//registers each level with the code that builds it
	public static void Levels () {
		Application.levels["Menu"] = () => {
			var play = new GameObject ("Play");
			play.AddComponent<PlayScript> ();
			play.AddComponent<CircleCollider2D> ();
		};
		Application.levels["Level1"] = () => {
			// Only the clone is live, since Character makes its prefabs assets; it keeps the name
			// HeroMage(Clone) and starts at the origin.
			Object.Instantiate (Character ("Hero", "Player"), new Vector3 (0, 0), Quaternion.identity);
			var enemy = Character ("Enemy", "enemy");
			Enemy (enemy, "EnemyInLine", 2.5f, -0.3f);
			Enemy (enemy, "EnemyNear", -1.5f, 1.5f);
			Enemy (enemy, "EnemyFar", -8, 8);
			var spawner = new GameObject ("Spawner").AddComponent<Spawner> ();
			spawner.transform.position = new Vector3 (6, -6);
			spawner.enemy = enemy;
			spawner.timeStep = 3;
			new GameObject ("HpBar").AddComponent<Hp> ();
		};
		Application.levels["ForceHero"] = () => {
			var hero = new GameObject ("Hero");
			hero.AddComponent<Rigidbody2D> ();
			hero.AddComponent<HeroController> ().springclip = hero.AddComponent<AudioSource> ();
			new GameObject ("Camera").AddComponent<CameraFollow> ().target = hero;
		};
	}

	static void Enemy (GameObject prefab, string name, float x, float y) {
		// Renaming replaces the (Clone) name that Instantiate gives, so the frame output and the
		// tests can find each enemy by name.
		Object.Instantiate (prefab, new Vector3 (x, y), Quaternion.identity).name = name;
	}

	//a mage prefab and its fighter prefab, each the other's alterEgo
	static GameObject Character (string who, string tag) {
		var mage = Body (who + "Mage", tag).AddComponent<MageForm> ();
		var fighter = Body (who + "Fighter", tag).AddComponent<FighterForm> ();
		// Mage and fighter are separate roots, so Instantiate, which remaps references only within
		// the copied hierarchy, leaves a clone's alterEgo pointing at the other prefab.
		mage.alterEgo = fighter.gameObject;
		fighter.alterEgo = mage.gameObject;
		var bolt = new GameObject (who + "Bolt");
		bolt.AddComponent<BoltScript> ();
		bolt.AddComponent<CircleCollider2D> ().radius = 0.25f;
		mage.magickAttack = bolt.Asset ().transform;
		var sword = new GameObject (who + "Sword");
		sword.AddComponent<SwordScript> ();
		var reach = sword.AddComponent<CircleCollider2D> ();
		reach.radius = 1.5f;
		reach.isTrigger = true;
		// As the fighter's child, the sword is copied with it and moves with it, and Physics
		// counts it as the fighter's own body, so it never touches its wielder; while inactive it
		// gets no messages.
		sword.transform.SetParent (fighter.transform);
		sword.SetActive (false);
		fighter.magickAttack = sword.transform;
		foreach (Form form in new Form[] { mage, fighter }) {
			if (tag == "Player") {
				form.gameObject.AddComponent<HeroControllerC> ();
				form.gameObject.AddComponent<Animator> ();
				form.gameObject.AddComponent<SpriteRenderer> ();
				form.upSprite = new Sprite { name = "up" };
				form.downSprite = new Sprite { name = "down" };
				form.leftSprite = new Sprite { name = "left" };
				form.rightSprite = new Sprite { name = "right" };
			} else
				form.gameObject.AddComponent<Bot> ();
			// This comes after SetParent, so Asset also takes the sword out of the live list with
			// the fighter.
			form.gameObject.Asset ();
		}
		return mage.gameObject;
	}

	static GameObject Body (string name, string tag) {
		var g = new GameObject (name);
		g.tag = tag;
		g.AddComponent<Rigidbody2D> ();
		g.AddComponent<CircleCollider2D> ();
		return g;
	}

	//one line of input is one frame
	public static void Frame (string line) {
		// Axes not named on this line read 0; buttons are cleared by Application.Frame after the
		// frame.
		Input.axes.Clear ();
		if (line.StartsWith ("click "))
			Object.live.FirstOrDefault (g => g.name == line.Substring (6))?.SendMessage ("OnMouseDown");
		else
			foreach (var word in line.Split (' ', StringSplitOptions.RemoveEmptyEntries)) {
				var axis = word.Split ('=');
				if (axis.Length == 2 && (axis[0] == "Horizontal" || axis[0] == "Vertical") && float.TryParse (axis[1], out var value))
					Input.axes[axis[0]] = value;
				else if (word == "Fire1" || word == "Fire2")
					Input.buttons.Add (word);
				else
					Console.Error.WriteLine ("unknown input: " + word);
			}
		// This is read before the frame advances the time, so the first line prints 0.00 and the
		// second 0.02.
		var time = Time.time;
		Application.Frame ();
		// Objects destroyed in this frame are already gone, and inactive ones, such as a sword
		// clone between swings, are left out.
		Console.WriteLine (time.ToString ("0.00") + string.Concat (Object.live.Where (g => g.activeSelf).Select (g => " " + g.name + " (" + g.transform.position.x.ToString ("0.0") + ", " + g.transform.position.y.ToString ("0.0") + ")")));
	}
}
