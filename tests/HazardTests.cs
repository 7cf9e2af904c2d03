/*
 * Places level elements and plays contacts on them through Host.Touch, Host.Collide or
 * SendMessage, then checks spikes, saws, bumpers, barrel spawners, warps, stars and belts. InLevel
 * nests each element the way a built level does, under a Content child of a levelTemplate, and
 * places it after parenting. Most tests run a frame after placing an element, so its start-up code
 * runs before the contact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The level elements the hero meets, sent their contacts as physics would.
[Collection("engine")]
public class HazardTests
{
	static GameObject InLevel(string prefab, Vector3 position)
	{
		GameObject level = Object.Instantiate(Resources.Load<GameObject>("Prefabs/levelTemplate"));
		GameObject content = new GameObject("Content");
		content.transform.parent = level.transform;
		GameObject element = Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + prefab));
		element.transform.parent = content.transform;
		element.transform.position = position;
		return element;
	}

	[Fact]
	public void SpikesRiseAndSinkWithTheirColliderAndGroundSpikesBreakOnlyOnATurnedParent()
	{
		HeroBehaviour hero = StartTests.GameScene();
		BoxCollider2D box = InLevel("Pics", new Vector3(0, 2, 0)).GetComponentInChildren<BoxCollider2D>();
		var states = new System.Collections.Generic.List<bool>();
		// Over 720 frames, records each change in the collider's enabled state; the first four
		// changes are on, off, on, off.
		for (int i = 0; i < 60 * 12; i++)
		{
			Host.Frame();
			if (states.Count == 0 || states.Last() != box.enabled) states.Add(box.enabled);
		}
		Assert.Equal(new[] { true, false, true, false }, states.Take(4));

		hero.SetStar();
		GameObject flat = InLevel("PicsGround", Vector3.zero), turned = InLevel("PicsGround", Vector3.zero);
		// Under a star, a ground spike whose parent is turned 90 degrees breaks, while the flat
		// one keeps its child.
		turned.transform.Rotate(new Vector3(0, 0, 90));
		Host.Frames(1);
		Host.Collide(hero.gameObject, flat.transform.GetChild(0).gameObject);
		Host.Collide(hero.gameObject, turned.transform.GetChild(0).gameObject);
		Host.Frames(1);
		Assert.Equal(1, flat.transform.childCount);
		Assert.Equal(0, turned.transform.childCount);
	}

	[Fact]
	public void ASawSpinsKillsAndShattersUnderAStar()
	{
		HeroBehaviour hero = StartTests.GameScene();
		GameObject saw = InLevel("Saw", new Vector3(1, 2, 0));
		Host.Frames(2);
		// Two frames of spinning leave a nonzero z angle.
		Assert.NotEqual(0f, saw.transform.eulerAngles.z);
		hero.SetStar();
		// Under a star the saw is destroyed, four particles appear and scie_casse plays; without
		// the star a touch kills.
		Host.Touch(hero.gameObject, saw);
		Host.Frames(1);
		Assert.False(saw);
		Assert.False(hero.isDead);
		Assert.Equal(4, Object.FindObjectsOfType<ParticleBehaviour>().Length);
		Assert.Contains(hero.GetComponent<AudioSource>().played, c => c.name == "scie_casse");
		hero.isStar = false;
		Host.Touch(hero.gameObject, InLevel("Saw", Vector3.zero));
		Assert.True(hero.isDead);
	}

	[Fact]
	public void BumpersJumpOrTurnTheHero()
	{
		HeroBehaviour hero = StartTests.GameScene();
		Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
		GameObject orange = InLevel("OrangeBumper", Vector3.zero);
		Host.Frames(1);
		orange.SendMessage("OnCollisionStay2D", new Collision2D(hero.GetComponent<Collider2D>()));
		// The first contact sets the y speed to 1.3 × 15 = 19.5; with the speed reset to 5, a
		// second contact leaves it at 5.
		Assert.Equal(1.3f * 15, body.velocity.y, 3);
		body.velocity = new Vector2(0, 5);
		orange.SendMessage("OnCollisionStay2D", new Collision2D(hero.GetComponent<Collider2D>()));
		Assert.Equal(5f, body.velocity.y);

		// A pink bumper facing the hero's way lets it pass; one turned against it sends it back.
		GameObject same = InLevel("PinkBumper", Vector3.zero), against = InLevel("PinkBumper", Vector3.zero);
		// A scale of -1 in x turns the second bumper against the hero's direction.
		against.transform.localScale = new Vector3(-1, 1, 1);
		Host.Frames(1);
		Host.Collide(hero.gameObject, same.transform.Find("Body/Side").gameObject);
		Assert.Equal(1, hero.direction);
		Host.Collide(hero.gameObject, against.transform.Find("Body/Side").gameObject);
		Assert.Equal(-1, hero.direction);

		body.velocity = Vector2.zero;
		GameObject up = InLevel("PinkBumperUpward", Vector3.zero);
		Host.Frames(1);
		// The upward bumper clears memoryJump and sets the y speed to 0.96 × 15 = 14.4.
		hero.memoryJump = true;
		Host.Collide(hero.gameObject, up);
		Assert.False(hero.memoryJump);
		Assert.Equal(0.96f * 15, body.velocity.y, 3);
	}

	[Fact]
	public void ASpawnerPopsOneBarrelPerRiseTurnedForItsSide()
	{
		StartTests.GameScene();
		GameObject spawner = InLevel("BarrelSpawner", new Vector3(1, 3, 0));
		PopBarrel pop = spawner.GetComponentInChildren<PopBarrel>();
		Host.Frames(1);
		// One rise of spawnBarrel spawns one barrel, parented to the spawner and rolling left.
		// Holding the flag true adds nothing more; lowering and raising it again adds a second
		// barrel.
		pop.spawnBarrel = true;
		Host.Frames(3);
		BarrelBehaviour barrel = Object.FindObjectsOfType<BarrelBehaviour>().Single();
		Assert.Same(spawner.transform, barrel.transform.parent);
		float x = barrel.transform.position.x;
		Host.Frames(5);
		Assert.True(barrel.transform.position.x < x);
		pop.spawnBarrel = false;
		Host.Frames(1);
		pop.spawnBarrel = true;
		Host.Frames(1);
		Assert.Equal(2, Object.FindObjectsOfType<BarrelBehaviour>().Length);
	}

	[Fact]
	public void AWarpReachedByClimbingSendsTheHeroToItsExitOrLeavesItWithoutOne()
	{
		// Climbing from the start, the side bumpers keep the running hero inside the tower up to
		// the first level with a warp.
		HeroBehaviour hero = StartTests.GameScene();
		// ClimbToWarp returns the first warp entry, and its exit is the WarpOut clone under the
		// same parent.
		GameObject warpIn = Host.ClimbToWarp(), warpOut = warpIn.transform.parent.Find("WarpOut(Clone)").gameObject;
		Assert.InRange(hero.transform.position.x, -2.7f, 2.7f);
		Assert.InRange(hero.transform.position.y - warpIn.transform.position.y, 0f, 1f);
		Host.Touch(hero.gameObject, warpIn);
		// While warping, setDead leaves the hero alive.
		hero.setDead(0);
		Assert.False(hero.isDead);
		Host.Frames(10);
		// Ten frames later the hero is within 0.6 of the exit, where a particle effect now sits.
		Assert.InRange((hero.transform.position - warpOut.transform.position).magnitude, 0f, 0.6f);
		Assert.Contains(Object.FindObjectsOfType<DestroyParticule>(), p => p.transform.position == warpOut.transform.position);
		warpIn.SendMessage("OnTriggerExit2D", hero.GetComponent<Collider2D>());
		Assert.NotEmpty(warpIn.GetComponent<AudioSource>().played);
		// After 1.6 s the particles are gone.
		Engine.Seconds(1.6f);
		Assert.Empty(Object.FindObjectsOfType<DestroyParticule>());
		GameObject barrel = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Barrel"));
		// A barrel touching the entry is moved exactly onto the exit.
		Host.Touch(barrel, warpIn);
		Assert.Equal(warpOut.transform.position, barrel.transform.position);

		// A warp with no exit holds the hero within half a unit of it and leaves its body
		// non-kinematic.
		GameObject lone = InLevel("WarpIn", hero.transform.position + Vector3.right);
		Host.Frames(1);
		Host.Touch(hero.gameObject, lone);
		Host.Frames(10);
		Assert.InRange(hero.transform.position.x - lone.transform.position.x, -0.5f, 0.5f);
		Assert.False(hero.GetComponent<Rigidbody2D>().isKinematic);
	}

	[Fact]
	public void AStarDropsOnlyOnAFirstEntryAndMakesTheHeroInvincibleForFiveSeconds()
	{
		HeroBehaviour hero = StartTests.GameScene();
		int dropped = 0;
		// Forty fresh droppers are each touched twice; the second touch never adds stars, and the
		// drops over all 40 land between 10 and 30.
		for (int i = 0; i < 40; i++)
		{
			GameObject dropper = InLevel("StarDropper", new Vector3(0, 5, 0));
			Host.Frames(1);
			Host.Touch(hero.gameObject, dropper);
			int first = Object.FindObjectsOfType<StarBehaviour>().Length;
			Host.Touch(hero.gameObject, dropper);
			Assert.Equal(first, Object.FindObjectsOfType<StarBehaviour>().Length);
			dropped += first;
			foreach (StarBehaviour s in Object.FindObjectsOfType<StarBehaviour>()) Object.DestroyImmediate(s.gameObject);
		}
		Assert.InRange(dropped, 10, 30);

		// A free star drifts past x 2.5 within 60 frames and is gone 20 frames later.
		GameObject star = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Star"));
		Host.Frames(60);
		Assert.True(star.transform.position.x > 2.5f);
		Host.Frames(20);
		Assert.False(star);
		star = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Star"));
		Host.Frames(1);
		Host.Touch(star, hero.gameObject);
		Host.Frames(2);
		Assert.True(hero.isStar);
		Assert.Contains(hero.GetComponent<AudioSource>().played, c => c.name == "son_Etoile_050515");
		// While starred, setDead leaves the hero alive; after 5.1 s the star has worn off.
		hero.setDead(0);
		Assert.False(hero.isDead);
		Engine.Seconds(5.1f);
		Assert.False(hero.isStar);
	}

	[Fact]
	public void ABeltSpeedsTheHeroItsWayAndSwapsWhenItTurns()
	{
		HeroBehaviour hero = StartTests.GameScene();
		GameObject belt = InLevel("ConveyorBelt", Vector3.zero);
		Host.Frames(1);
		// Step measures how far the hero moves in x in one frame; the plain speed is 0.05 per
		// frame.
		float Step() { float x = hero.transform.position.x; Host.Frame(); return Mathf.Abs(hero.transform.position.x - x); }
		Host.Collide(hero.gameObject, belt);
		// On the belt, going its way, the step is 0.05 × 1.8 = 0.09; turned against it, 0.05 × 0.5
		// = 0.025; off the belt, 0.05.
		Assert.Equal(0.05f * 1.8f, Step(), 3);
		hero.ChangeDirection();
		Assert.Equal(0.05f * 0.5f, Step(), 3);
		belt.SendMessage("OnCollisionExit2D", new Collision2D(hero.GetComponent<Collider2D>()));
		Assert.Equal(0.05f, Step(), 3);
		// Overlapping belts count up to three: three exits after four entries leave none.
		for (int i = 0; i < 4; i++) Host.Collide(hero.gameObject, belt);
		for (int i = 0; i < 3; i++) belt.SendMessage("OnCollisionExit2D", new Collision2D(hero.GetComponent<Collider2D>()));
		Assert.Equal(0.05f, Step(), 3);
	}
}
