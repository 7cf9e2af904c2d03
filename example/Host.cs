// The host's part that the engine would do while the scenes run: the input (taps), the hero's
// physics (gravity, landing on the floor below, checkpoints passed), the contacts and the
// intro's animation clips. Shared by the example and the tests.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Host
{
	public static HeroBehaviour Hero { get { GameObject g = GameObject.FindGameObjectWithTag("Player"); return g == null ? null : g.GetComponent<HeroBehaviour>(); } }
	public static NotificationHandling Notifications { get { return GameObject.FindGameObjectWithTag("NotifPanel").GetComponent<NotificationHandling>(); } }

	/// <summary>A fresh install: no save, the intro scene first.</summary>
	public static void Launch()
	{
		Engine.Reset();
		Scene.Start(0);
	}

	/// <summary>Plays the intro's clips until the game scene is up.</summary>
	public static void PlayIntro()
	{
		FilterBehaviour filter = Object.FindObjectOfType<FilterBehaviour>();
		// The intro clip starts the filter once the logo timeline is over.
		Engine.Seconds(8.6f);
		filter.start = true;
		for (int i = 0; i < 600 && Engine.LoadedScene == 0; i++)
		{
			if (filter && filter.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("introTitleAnim"))
				filter.displayText = true;
			Frame();
		}
	}

	public static void Tap()
	{
		GameObject.Find("ActivateButton").GetComponent<JumpButton>().OnPointerDown(new PointerEventData());
	}

	/// <summary>Sends the trigger contact both ways, as physics would.</summary>
	public static void Touch(GameObject a, GameObject b)
	{
		a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
		b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
	}

	public static void Collide(GameObject a, GameObject b)
	{
		a.SendMessage("OnCollisionEnter2D", new Collision2D(b.GetComponent<Collider2D>()));
		b.SendMessage("OnCollisionEnter2D", new Collision2D(a.GetComponent<Collider2D>()));
	}

	/// <summary>One frame of the game, then the hero's physics.</summary>
	public static void Frame()
	{
		float x = Hero == null ? 0 : Hero.transform.position.x;
		Engine.Frame();
		// A dropped star's clip rolls it its way.
		foreach (StarBehaviour star in Object.FindObjectsOfType<StarBehaviour>())
			star.transform.Translate(new Vector3(star.direction * 3 * Time.deltaTime, 0, 0));
		HeroBehaviour hero = Hero;
		if (hero == null) return;
		Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
		Transform t = hero.transform;
		// A solid hero running into a side bumper of its floor meets it.
		foreach (PinkBumperBehaviour bumper in Object.FindObjectsOfType<PinkBumperBehaviour>())
		{
			Vector3 at = bumper.transform.position;
			float half = Mathf.Abs(bumper.GetComponent<BoxCollider2D>().size.y * bumper.transform.lossyScale.y) / 2;
			if (hero.GetComponent<BoxCollider2D>().enabled && Mathf.Abs(t.position.y - at.y) <= half && (x - at.x) * (t.position.x - at.x) <= 0 && x != at.x)
				Collide(hero.gameObject, bumper.gameObject);
		}
		float floor = Mathf.FloorToInt(t.position.y - 0.5f + 0.001f) + 0.5f;
		if (body.isKinematic || Time.deltaTime == 0 || (body.velocity.y == 0 && Mathf.Abs(t.position.y - floor) < 0.001f)) return;
		float before = t.position.y;
		body.velocity = new Vector2(body.velocity.x, body.velocity.y + Physics2D.gravity.y * Time.deltaTime);
		float after = before + body.velocity.y * Time.deltaTime;
		// A solid hero falling lands on the floor below the point it fell from.
		if (hero.GetComponent<BoxCollider2D>().enabled && body.velocity.y < 0 && after <= floor)
		{
			after = floor;
			body.velocity = Vector2.zero;
		}
		t.position = new Vector3(t.position.x, after, t.position.z);
		foreach (CheckPointBehaviour c in Object.FindObjectsOfType<CheckPointBehaviour>())
		{
			float y = c.transform.position.y + c.GetComponent<BoxCollider2D>().offset.y;
			if (y > before && y <= after) Touch(hero.gameObject, c.gameObject);
		}
	}

	public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

	/// <summary>Taps, then lets the hero rise and land on the next floor.</summary>
	public static void JumpOneFloor()
	{
		Tap();
		Frames(40);
	}

	/// <summary>Climbs floor by floor, closing the pop-ups, up to the floor of the first warp above the hero.</summary>
	public static GameObject ClimbToWarp()
	{
		HeroBehaviour hero = Hero;
		WarpZoneBehaviour warp = null;
		for (int floor = 0; floor < 700 && (warp == null || hero.transform.position.y < warp.transform.position.y); floor++)
		{
			JumpOneFloor();
			CloseNotifications();
			warp = warp ?? Object.FindObjectsOfType<WarpZoneBehaviour>().Where(w => w.transform.position.y > hero.transform.position.y).OrderBy(w => w.transform.position.y).FirstOrDefault();
		}
		return warp.gameObject;
	}

	/// <summary>Closes the pop-ups on screen as a player would: their close button, or a tap on the gift.</summary>
	public static void CloseNotifications()
	{
		NotificationHandling notif = Notifications;
		Frame();
		for (int i = 0; i < 40 && !notif.isNotifEmpty(); i++)
		{
			GameObject top = notif.notifQueue.Peek();
			TutoGiftBehaviour gift = top.GetComponentInChildren<TutoGiftBehaviour>();
			TutoReceptacle receptacle = top.GetComponentInChildren<TutoReceptacle>();
			if (gift != null) { gift.GetComponent<UnityEngine.UI.Button>().onClick.Invoke(); gift.animFinished = true; }
			else if (receptacle != null) { receptacle.receptaclePlaced = true; receptacle.animFinished = true; }
			else top.GetComponentsInChildren<UnityEngine.UI.Button>().Last().onClick.Invoke();
			Frames(2);
		}
	}
}
