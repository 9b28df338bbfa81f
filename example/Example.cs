// The host's part: builds the scene and the prefabs in code, and runs frames for typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Example
{
	public static Control control;
	public static GameObject gui, player, car;
	public static GameObject[] districts;
	static List<GameObject> buttons;
	const string Usage = "usage: key W|A|S|D N | stick X Y N | tap NAME | wait N";

	/// <summary>
	/// Reads commands from standard input until input ends or Application.Quit sets quitting,
	/// printing each command's Status or the usage text.
	/// </summary>
	public static void Main()
	{
		Setup();
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
	}

	/// <summary>
	/// Registers the prefabs, then loads level 0, which clears every scene object before Build
	/// runs; the tests call it before each test to get a fresh scene.
	/// </summary>
	public static void Setup()
	{
		// Resources.Add takes each prefab out of the scene list, so prefabs get no frames or
		// collisions and survive LoadLevel; only the copies made by Instantiate take part.
		foreach (var name in new[] { "Explosion", "Blood_man", "Blood_woman" }) {
			var placeholder = new GameObject(name);
			placeholder.AddComponent<Del>();
			Resources.Add(name, placeholder);
		}
		// Both prefabs are named ai_man, which Status counts, and differ only in Death_man.woman;
		// Instantiate remaps references, so a copy's Death_man points at the copy's own object and
		// Ai_Man.
		foreach (var name in new[] { "Man", "Woman" }) {
			var man = Make("ai_man", null, 0, 0, 0);
			man.AddComponent<CharacterController>();
			man.AddComponent<Animator>();
			var death = Make("death_man", man.transform, 0, 0, 0, 0.7f).AddComponent<Death_man>();
			death.man = man;
			death.ai_Man = man.AddComponent<Ai_Man>();
			death.woman = name == "Woman";
			Resources.Add(name, man);
		}
		Application.levels[0] = Build;
		Application.LoadLevel(0);
	}

	/// <summary>
	/// A positive radius adds a sphere collider; shown false makes the object inactive, which also
	/// keeps its children out of frames, collisions and raycasts.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, float z, float radius = 0, bool shown = true)
	{
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		if (radius > 0) o.AddComponent<Collider>().radius = radius;
		o.SetActive(shown);
		return o;
	}

	static GameObject Button(string name, Transform parent, float x, float y, bool shown = true)
	{
		// Buttons straight under the GUI camera sit 10 ahead of it on z; those under end_menu get
		// its z of 10 through the parent. The radius 1 collider accepts a press within 1 unit of
		// the centre.
		var b = Make(name, parent, x, y, parent == gui.transform ? 10 : 0, 1, shown);
		buttons.Add(b);
		return b;
	}

	// Level 0; the GUI sits at y 500.
	static void Build()
	{
		// Rebuilt on each load; otherwise buttons of a destroyed level would stay listed and Press
		// could pick a dead one by name.
		buttons = new();
		gui = Make("gui_camera", null, 0, 500, 0);
		var manager = Make("manager", null, 0, 0, 0);
		control = manager.AddComponent<Control>();
		manager.AddComponent<UI>();
		control.GUICam = gui.AddComponent<Camera>();
		Button("joystick", gui.transform, -8, -4);
		control.ugon = Button("ugon", gui.transform, 0, 2, false);
		control.by_auto_btn = Button("by_auto", gui.transform, 6, -4, false);
		Button("view", gui.transform, 8, 4);
		control.life_bar = Make("life_bar", gui.transform, -6, 6, 10);
		control.end_menu = Make("end_menu", gui.transform, 0, 0, 10, 0, false);
		Button("replay", control.end_menu.transform, -2, 0);
		Button("quit", control.end_menu.transform, 2, 0);

		player = control.player = Make("player", null, 0, 0, 0);
		player.AddComponent<CharacterController>();
		player.AddComponent<Animator>();
		player.AddComponent<Renderer>();
		player.AddComponent<Move_player>().control = control;
		var death = Make("death_player", player.transform, 0, 0, 0, 0.4f).AddComponent<Death_player>();
		death.control = control;
		death.player = player;
		// The radius 3 detector meets the radius 1 car once their centres are under 4 apart, so a
		// player walking along z from the origin reaches it past z 2.
		var detected = Make("Car_detected", player.transform, 0, 0, 0, 3).AddComponent<Car_detected>();
		detected.control = control;
		detected.ugon = control.ugon;

		car = Make("Car_player", null, 0, 0, 6, 1);
		var cameras = car.AddComponent<Cameras>();
		cameras.View = new GameObject[5];
		for (int i = 0; i < cameras.View.Length; i++) cameras.View[i] = Make("view" + i, car.transform, 0, 1 + i * 0.25f, i == 0 ? 0 : 0.5f);
		cameras.car_body = Make("car_body", car.transform, 0, 0, 0);
		cameras.car_salon = Make("car_salon", car.transform, 0, 0, 0, 0, false);
		var damage = car.AddComponent<Damage_car>();
		damage.control = control;
		damage.cameras = cameras;
		damage.hit = new AudioClip { name = "hit" };
		damage.damage_audio = car.AddComponent<AudioSource>();

		var main = Make("main_camera", null, 0, 0, -8);
		var cam = control.cam = main.AddComponent<Cam>();
		cam.target = player.transform;
		cam.Switch = true;
		cam.lineOfSightMask = 1 << 8;
		districts = new[] { Make("district_near", null, 0, 0, 20), Make("district_far", null, 0, 0, 150) };
		main.AddComponent<City_district>().district = districts;
		main.AddComponent<Hide_car>().car = new[] { car };
		// res_man moves with the main camera; its radius 20 sphere reaches point_man spheres
		// within 28 of it, and Res_Man treats each 0 among its ten slots as free.
		Make("res_man", main.transform, 0, 0, 0, 20).AddComponent<Res_Man>().man = new int[10];
		Make("point_man", null, 6, 0, -3, 8);
		Make("point_man", null, 6, 0, 5, 8);
		Make("point_man", null, 12, 0, 1, 8);
		Make("wall", null, 0, 1, 30, 2).layer = 8;
		Make("Water", null, 0, 0, 60, 5);
	}

	/// <summary>
	/// Parses one command, runs its frames and returns Status; anything else returns Usage without
	/// running a frame. tap accepts any listed name, hidden buttons included.
	/// </summary>
	public static string Run(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int n = 0;
		// Only one of W, A, S or D; the key is held for n frames, then released, and n of zero or
		// less runs no frame.
		if (w.Length == 3 && w[0] == "key" && w[1].Length == 1 && "WASD".Contains(w[1]) && int.TryParse(w[2], out n)) {
			var key = Enum.Parse<KeyCode>(w[1]);
			Input.keys.Add(key);
			Frames(n);
			Input.keys.Remove(key);
		}
		else if (w.Length == 4 && w[0] == "stick" && float.TryParse(w[1], out float x) && float.TryParse(w[2], out float y) && int.TryParse(w[3], out n)) Press("joystick", x, y, n);
		else if (w.Length == 2 && w[0] == "tap" && buttons.Any(b => b.name == w[1])) Press(w[1], 0, 0, 1);
		else if (w.Length == 2 && w[0] == "wait" && int.TryParse(w[1], out n)) Frames(n);
		else return Usage;
		return Status();
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Application.quitting; i++) Engine.Frame();
	}

	// Releasing takes two frames: UI gives the tap on the first and clears it on the second.
	static void Press(string name, float x, float y, int n)
	{
		// The button's offset from the GUI camera plus the stick offset, z dropped, is the screen
		// point: the joystick at (-8, -4) with stick 0.4 0.9 presses at (-7.6, -3.1).
		Vector3 at = buttons.First(b => b.name == name).transform.position - gui.transform.position;
		Input.mousePosition = new Vector3(at.x + x, at.y + y, 0);
		Input.mouse = true;
		Frames(n);
		Input.mouse = false;
		Frames(2);
	}

	static string Shown(GameObject o) => o.activeSelf ? "shown" : "hidden";

	static string Status()
	{
		// Being in the car is read from by_auto_btn; pedestrians are counted by name over all
		// scene objects, inactive ones included.
		return "frame " + Engine.frame + ": player " + player.transform.position + (control.by_auto_btn.activeSelf ? " in the car" : " on foot")
			+ ", name_car '" + control.name_car + "', car " + car.transform.position + " health " + car.GetComponent<Damage_car>().health
			+ ", camera on " + control.cam.target.name + ", prompt " + Shown(control.ugon) + ", end menu " + Shown(control.end_menu)
			+ ", pedestrians " + Engine.objects.Count(o => o.name == "ai_man")
			+ ", districts " + string.Join(" ", districts.Where(d => d.activeSelf).Select(d => d.name));
	}
}
