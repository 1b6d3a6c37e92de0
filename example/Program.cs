// The start: does the engine's part of Unity. It builds the objects of each scene, loads the Splash
// scene and plays the game from commands read one a line (the README lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

	public static void Main()
	{
		Register();
		Engine.Load("Splash");
		string line;
		while ((line = Console.ReadLine()) != null) Command(line);
	}

	// The scene's object of that name, made on first use; its tag is its name.
	static GameObject Obj(string name)
	{
		if (!named.TryGetValue(name, out var o)) named[name] = o = new GameObject(name) { tag = name };
		return o;
	}

	// Gives each unset public GameObject, Text and AudioClip field of the component the scene's object
	// of that name, then hides the objects named.
	static void Wire(Component c, params string[] hidden)
	{
		foreach (var f in c.GetType().GetFields().Where(f => f.GetValue(c) == null))
		{
			var o = Obj(f.Name == "vehicalSelectionPanel" ? "vehicleSelectionPanel" : f.Name);
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, o);
			if (f.FieldType == typeof(Text)) f.SetValue(c, o.GetComponent<Text>() ?? o.AddComponent<Text>());
			if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
		}
		foreach (var name in hidden) Obj(name).SetActive(false);
	}

	static GameObject Child(string name, GameObject parent)
	{
		var o = Obj(name);
		o.transform.parent = parent.transform;
		o.SetActive(false);
		return o;
	}

	public static void Register()
	{
		Engine.builders["Splash"] = () => { named.Clear(); Obj("Splash").AddComponent<Splash>(); };
		Engine.builders["MainManager"] = () =>
		{
			named.Clear();
			var levels = Obj("levelSelectionScript").AddComponent<LevelSelectionScript>();
			levels.levelButton = Enumerable.Range(1, 15).Select(i =>
			{
				var b = Obj("level " + i);
				b.AddComponent<Image>();
				var button = b.AddComponent<Button>();
				button.interactable = false;
				return button;
			}).ToArray();
			Wire(levels, "lockDialogue");
			Wire(Obj("vehicleSelectionScript").AddComponent<VehicleSelectionScript>());
			Obj("mainMenuScript").AddComponent<AudioSource>();
			Wire(Obj("mainMenuScript").AddComponent<MenuManager>(), "settingsDialogue", "loading", "garage", "buses",
				"vehicleSelectionPanel", "levelSelectionPanel", "vehicleSelectionScript", "levelSelectionScript");
		};
		Engine.builders["GamePlay"] = () =>
		{
			named.Clear();
			var bus = Obj("bus");
			bus.AddComponent<Rigidbody>();
			var gm = Obj("GameManager").AddComponent<GameManagerScript>();
			for (int i = 1; i <= 15; i++) gm.passengerpoint.Add(Child("passengerpoint " + i, bus));
			for (int i = 1; i <= 15; i++) Child("Level-" + i, Obj("endpark"));
			bus.AddComponent<RayCastController>().minimapobj = Obj("minimap");
			Obj("minimap").AddComponent<bl_MiniMapItem>();
			Obj("Passenger").AddComponent<BoxCollider>();
			Obj("EndPosition").AddComponent<BoxCollider>();
			Obj("Hurdle");
			Obj("Water");
			var waiting = Obj("waiting passenger");
			waiting.AddComponent<Animator>();
			waiting.AddComponent<passengeranimationcontroller>();
			Obj("Enterdoor").transform.position = new Vector3(3, 0, 0);
			var leaving = Obj("drop-off passenger");
			leaving.transform.position = new Vector3(0, 0, 10);
			leaving.AddComponent<Animator>();
			leaving.AddComponent<PassengerDropController>();
			Obj("Exitdoor").transform.position = new Vector3(0, 0, 13);
		};
		Engine.builders["GameOver"] = () =>
		{
			named.Clear();
			Wire(Obj("GameOver").AddComponent<GameOver>(), "skipLevelDialogue", "crash", "timeUp", "levelComplete",
				"nextButton", "loading", "dialog", "rateNewDialogue");
		};
	}

	// One typed command: click METHOD [NUMBER], trigger TAG, collide TAG or wait SECONDS.
	public static void Command(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var bus = GameObject.FindGameObjectWithTag("bus");
		var target = w.Length == 2 ? GameObject.FindGameObjectWithTag(w[1]) : null;
		if (w.Length == 0) return;
		if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
			Engine.Run(seconds);
		else if (w[0] == "click" && w.Length >= 2)
			Click(w[1], w.Skip(2).Select(s => (object)int.Parse(s)).ToArray());
		else if (w[0] == "trigger" && bus != null && target?.GetComponent<Collider>() is Collider c)
		{
			// A collider that is off triggers nothing.
			if (c.enabled) bus.SendMessage("OnTriggerEnter", c);
			Engine.Run(0);
		}
		else if (w[0] == "collide" && bus != null && target != null)
		{
			bus.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
			Engine.Run(0);
		}
		else Console.WriteLine("unknown command: " + line);
	}

	// A button press: the public method of the active behaviour in the scene that has it.
	static void Click(string method, object[] args)
	{
		var found = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<MonoBehaviour>()).Where(b => b != null)
			.Select(b => (b, m: b.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length)))
			.FirstOrDefault(p => p.m != null);
		if (found.m == null) { Console.WriteLine("unknown method: " + method); return; }
		found.m.Invoke(found.b, args);
		Engine.Run(0);
	}
}
