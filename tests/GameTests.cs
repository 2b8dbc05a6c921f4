/*
 * Plays the example's levels through Program.Frame, feeding the same lines the host reads, and
 * checks where objects end up, what they hold and what gets printed. The engine keeps its state in
 * statics, so the constructor registers the levels and resets the clock, every test loads its own
 * level, which clears the live objects, and the assembly attribute stops tests from running in
 * parallel. Output captures standard output, which carries both Debug.Log and the frame lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

//the game's jobs, played through the levels the example builds
public class GameTests {
	public GameTests () {
		Program.Levels ();
		// Time.time is static and would otherwise run on from earlier tests.
		Time.time = 0;
	}

	static void Frames (int count, string input = "") {
		for (int i = 0; i < count; i++)
			Program.Frame (input);
	}

	static GameObject[] Live (string name) {
		return Object.live.Where (g => g.name == name).ToArray ();
	}

	static GameObject Hero () {
		return GameObject.FindGameObjectWithTag ("Player");
	}

	static StringWriter Output () {
		var output = new StringWriter ();
		Console.SetOut (output);
		return output;
	}

	[Fact]
	public void PlayButtonLoadsLevel1 () {
		Application.LoadLevel ("Menu");
		var output = Output ();
		Program.Frame ("click Play");
		Assert.Contains ("Here", output.ToString ());
		Assert.Empty (Live ("Play"));
		Assert.NotNull (Hero ());
	}

	[Fact]
	public void HeroWalksAndFacesItsInput () {
		Application.LoadLevel ("Level1");
		// One empty frame comes first, so every script's Start has run before input arrives.
		Frames (1);
		var hero = Hero ().transform;
		var form = hero.GetComponent<Form> ();
		var x = hero.position.x;
		Frames (5, "Horizontal=1");
		// Five frames at 0.02 s are 0.1 s, so with a walkSpeed of 3 the hero would move 0.3.
		Assert.Equal (x + form.walkSpeed * 5 * Time.deltaTime, hero.position.x, 3);
		Assert.True (form.anim.enabled);
		Assert.Equal (1, form.anim.GetFloat ("Horizontal"));
		x = hero.position.x;
		Frames (1);
		Assert.Equal (x, hero.position.x);
		Assert.False (form.anim.enabled);
		Assert.Same (form.rightSprite, form.sr.sprite);
		Frames (1, "Vertical=1");
		Assert.Equal (Vector2.up, form.facing);
	}

	[Fact]
	public void AttackWaitsForCooldown () {
		Application.LoadLevel ("Level1");
		Frames (30);
		Frames (1, "Fire1");
		Assert.Single (Live ("HeroBolt(Clone)"));
		Frames (1, "Fire1");
		Assert.Single (Live ("HeroBolt(Clone)"));
		// With the refused frame and these 24, the third press comes 26 frames, or 0.52 s, after
		// the first shot.
		Frames (24);
		Frames (1, "Fire1");
		Assert.Equal (2, Live ("HeroBolt(Clone)").Length);
	}

	[Fact]
	public void BoltFliesItsWayAndEndsOnlyOnEnemies () {
		Application.LoadLevel ("Level1");
		// One frame of Horizontal=1 turns the hero right, toward EnemyInLine at (2.5, -0.3).
		Frames (1, "Horizontal=1");
		Frames (30);
		Frames (1, "Fire1");
		Frames (2);
		Assert.Empty (Live ("EnemyInLine"));
		Assert.Empty (Live ("HeroBolt(Clone)"));
		Frames (1, "Vertical=1");
		Frames (25);
		Frames (1, "Fire1");
		var from = Hero ().transform.position;
		var bolt = Live ("HeroBolt(Clone)").Single ().transform;
		Assert.Equal (90, bolt.eulerAngles.z);
		Frames (5);
		Assert.Equal (from.x, bolt.position.x, 3);
		// The bolt starts 1 above the hero and flies speed × 0.02 per frame; for a speed of 10
		// that is 5 × 10 × 0.02 = 1 unit more.
		Assert.Equal (from.y + 1 + 5 * bolt.GetComponent<BoltScript> ().speed * Time.deltaTime, bolt.position.y, 3);
		// the in-line enemy's bolt, fired left before it died, flew on through the hero
		Assert.Contains (Live ("EnemyBolt(Clone)"), b => b.transform.position.y < 0 && b.transform.position.x < -1);
	}

	[Fact]
	public void SwordSwingsFromRightAndCutsEnemies () {
		Application.LoadLevel ("Level1");
		Frames (30);
		Frames (1, "Fire2");
		// Fire2 makes the hero a fighter; on the next frame Fire1 swings while facing right.
		Frames (1, "Horizontal=1 Fire1");
		var hero = Hero ().transform;
		var sword = hero.GetComponent<Form> ().magickAttack;
		var swing = sword.GetComponent<SwordScript> ();
		for (int i = 1; i <= 5; i++) {
			Assert.True (sword.gameObject.activeSelf);
			// The angle starts at 270 and grows by swingSpeed each frame; with a swingSpeed of 10
			// it reads 280, then 290, and so on.
			Assert.Equal (270 + i * swing.swingSpeed, sword.eulerAngles.z, 3);
			Assert.Equal (hero.position.x, sword.position.x);
			Frames (1, "Vertical=-1");
		}
		//the enemy in line with the swing is cut, the far one stays
		var enemies = GameObject.FindGameObjectsWithTag ("enemy");
		Assert.DoesNotContain (enemies, e => e.transform.position.x > 0);
		Assert.Contains (enemies, e => e.transform.position.x < -5);
		Frames (6);
		Assert.False (sword.gameObject.activeSelf);
	}

	[Fact]
	public void FormChangeTurnsHeroAndEnemies () {
		Application.LoadLevel ("Level1");
		Frames (30);
		Frames (1, "Fire1");
		// Fire2 comes one frame after a shot, and the hero is expected to stay a mage.
		Frames (1, "Fire2");
		Assert.NotNull (Hero ().GetComponent<MageForm> ());
		Frames (25);
		var from = Hero ().transform.position;
		Frames (1, "Fire2");
		var hero = Hero ().transform;
		Assert.Equal (from.x, hero.position.x);
		Assert.Same (hero, hero.GetComponent<FighterForm> ().magickAttack.GetComponent<SwordScript> ().wielder);
		Assert.All (GameObject.FindGameObjectsWithTag ("enemy"), e => Assert.NotNull (e.GetComponent<FighterForm> ()));
		Frames (1, "Fire2");
		Assert.NotNull (Hero ().GetComponent<MageForm> ());
		Assert.All (GameObject.FindGameObjectsWithTag ("enemy"), e => Assert.NotNull (e.GetComponent<MageForm> ()));
	}

	[Fact]
	public void EnemyFightsOnlyPlayerInRangeOnCooldown () {
		Application.LoadLevel ("Level1");
		var near = Live ("EnemyNear").Single ().transform;
		var far = Live ("EnemyFar").Single ();
		var start = far.transform.position;
		//the player to the bot's right, a little above: its shots fly right at the player
		near.position = new Vector3 (-2, -0.3f);
		// EnemyInLine also sits at y -0.3, so its bolts would pass the count below; it is removed
		// at the end of the first frame.
		Object.Destroy (Live ("EnemyInLine").Single ());
		Func<int> bolts = () => Live ("EnemyBolt(Clone)").Count (b => Math.Abs (b.transform.position.y - near.position.y) < 0.01f && b.transform.position.x > near.position.x);
		Frames (30);
		Assert.Equal (1, bolts ());
		Frames (20);
		Assert.Equal (1, bolts ());
		Frames (6);
		// The second shot comes in frames 51 to 56, from 1.00 to 1.12 s after the start.
		Assert.Equal (2, bolts ());
		Assert.NotEqual (start.x, far.transform.position.x);
		// The far enemy, out of range, moves but never casts.
		Assert.Equal (0, far.GetComponent<Form> ().spellTime);
	}

	[Fact]
	public void SpawnerMakesEnemyAfterTimeStep () {
		Application.LoadLevel ("Level1");
		var spawner = Live ("Spawner").Single ().transform;
		// A timeStep of 3 at 0.02 s per frame is 150 frames, so there is no enemy yet; the next
		// two frames bring the first.
		Frames (150);
		Assert.Empty (Live ("EnemyMage(Clone)"));
		Frames (2);
		var enemy = Live ("EnemyMage(Clone)").Single ().transform;
		Assert.Equal (spawner.position.x, enemy.position.x);
		Assert.Equal (spawner.position.y, enemy.position.y);
		Frames (10);
		Assert.Single (Live ("EnemyMage(Clone)"));
	}

	[Fact]
	public void HpBarKeepsWithinBounds () {
		Application.LoadLevel ("Level1");
		var hp = Live ("HpBar").Single ().GetComponent<Hp> ();
		Frames (1);
		var output = Output ();
		// 70 of 100 points draws a box 280 wide, 4 per point; 100 more damage clamps to 0, and 150
		// healing clamps to 100.
		hp.Damage (30);
		Frames (1);
		hp.Damage (100);
		Frames (1);
		hp.Heal (150);
		Frames (1);
		Assert.Contains ("GUI.Box (10, 10, 280, 20) 70 / 100", output.ToString ());
		Assert.Contains ("GUI.Box (10, 10, 0, 20) 0 / 100", output.ToString ());
		Assert.Contains ("GUI.Box (10, 10, 400, 20) 100 / 100", output.ToString ());
	}

	[Fact]
	public void CameraFollowsItsTarget () {
		Application.LoadLevel ("ForceHero");
		var hero = Live ("Hero").Single ().transform;
		var camera = Live ("Camera").Single ().transform;
		Frames (1);
		hero.position += new Vector3 (2, 1);
		Frames (1);
		Assert.Equal (2, camera.position.x, 3);
		Assert.Equal (1, camera.position.y, 3);
		Frames (3, "Horizontal=1");
		Assert.Equal (hero.position.x, camera.position.x, 3);
	}

	[Fact]
	public void ForceHeroIsPushedByHorizontalInput () {
		Application.LoadLevel ("ForceHero");
		var body = Live ("Hero").Single ().GetComponent<Rigidbody2D> ();
		Frames (1);
		Assert.Equal (0, body.velocity.x);
		Frames (1, "Horizontal=-1");
		// AddForce adds force × 0.02 to velocity in one frame, so an input of -1 is expected to
		// push with -1000, giving -20.
		Assert.Equal (-1000 * Time.deltaTime, body.velocity.x, 3);
	}
}
