/*
 * Drives the example scene through Example.Run or Engine.Frame and checks walking, GUI taps,
 * getting in and out of the car, driving and views, damage and the end menu, pedestrians, the
 * camera and district streaming. The tests share static state, namely Example's fields, Input, UI,
 * Time.timeScale and the engine's object list, so parallel runs are turned off and the constructor
 * rebuilds the scene before each test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene and plays it with typed commands or input through the stand-in's frames.
public class Jobs
{
	/// <summary>
	/// A game ended or quit by an earlier test leaves timeScale at 0 or quitting set; both are
	/// reset before Setup reloads the scene.
	/// </summary>
	public Jobs()
	{
		(Time.timeScale, Application.quitting) = (1, false);
		Example.Setup();
	}

	static Control C => Example.control;
	static Transform Player => Example.player.transform;
	static Transform Car => Example.car.transform;
	static Damage_car Damage => Example.car.GetComponent<Damage_car>();
	static Res_Man Res => Engine.objects.Select(o => o.GetComponent<Res_Man>()).First(r => r != null);
	static List<Ai_Man> Pedestrians() => Engine.objects.Select(o => o.GetComponent<Ai_Man>()).Where(a => a != null).ToList();
	static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	static int Count(string name) => Engine.objects.Count(o => o.name == name);
	static void Near(float expected, float actual) => Assert.Equal(expected, actual, 0.01f);
	static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
	static void Run(params string[] lines) { foreach (var line in lines) Example.Run(line); }
	static (bool, bool, float) End() => (C.Pause, C.end_menu.activeSelf, Time.timeScale);

	[Fact]
	public void Walking_with_keys_and_joystick()
	{
		Run("key W 10");
		Near(1, Player.position.z);
		Run("stick 0.4 0.9 10");
		Assert.True(Player.position.z > 1.5f);
		Assert.InRange(Player.eulerAngles.y, 1, 10);
		(Player.position, Player.eulerAngles) = (Vector3.zero, Vector3.zero);
		Run("stick 0.2 0.45 10");
		Assert.Equal((Vector3.zero, 0f), (Player.position, Player.eulerAngles.y));
		Run("stick -0.5 -0.8 5");
		Assert.True(Player.position.z < 0);
		Assert.InRange(Player.eulerAngles.y, 1, 10);
		Player.eulerAngles = new Vector3(0, 90, 0);
		Run("stick -0.5 0.8 5");
		Assert.InRange(Player.eulerAngles.y, 80, 89);
	}

	[Fact]
	public void Gui_button_is_named_while_held_and_tapped_once_on_release()
	{
		(Input.mousePosition, Input.mouse) = (new Vector3(8, 4, 0), true);
		// (8, 4) is the view button's offset from the GUI camera: while held it is named with butt
		// 0, the release frame gives butt 1, and the next frame clears both.
		Frames(2);
		Assert.Equal(("view", 0), (UI.button, UI.butt));
		Input.mouse = false;
		Frames(1);
		Assert.Equal(1, UI.butt);
		Frames(1);
		Assert.Equal((null, 0), (UI.button, UI.butt));
		UI.TouchPad = true;
		// With TouchPad set the first touch counts as a Click on the view button, Ended gives the
		// tap, and one more call clears it.
		Input.touches = new[] { new Touch { position = new Vector2(8, 4) } };
		UI.ButtonPick(C.GUICam, 0);
		Assert.Equal((1, "view"), (UI.Click, UI.button));
		Input.touches[0].phase = TouchPhase.Ended;
		UI.ButtonPick(C.GUICam, 0);
		Assert.Equal((1, 0), (UI.butt, UI.Click));
		UI.ButtonPick(C.GUICam, 0);
		Assert.Equal(0, UI.butt);
	}

	[Fact]
	public void Car_prompt_shows_at_the_car_and_hides_a_step_after_leaving()
	{
		// At the 0.1 a frame shown above, 25 steps bring the player to z 2.5, under 4 from the car
		// at z 6, so the radius 3 detector overlaps the car's radius 1.
		Run("key W 25");
		var cameras = Example.car.GetComponent<Cameras>();
		Assert.True(C.ugon.activeSelf);
		Assert.Equal((cameras.name_car, cameras.View[3], Car), (C.name_car, C.View[3], C.car_transform));
		Player.position = new Vector3(0, 0, -10);
		// A frame after leaving, name_car is cleared while the prompt still shows; it hides one
		// frame later.
		Frames(1);
		Assert.Equal((true, ""), (C.ugon.activeSelf, C.name_car));
		Frames(1);
		Assert.False(C.ugon.activeSelf);
	}

	[Fact]
	public void Get_in_drive_cycle_views_get_out()
	{
		int frame = Engine.frame;
		Assert.StartsWith("usage", Example.Run("jump 3") + Example.Run("tap nothing"));
		Assert.Equal(frame, Engine.frame);
		// by_auto is still hidden and view acts only in the car, so the camera stays on the
		// player.
		Run("tap by_auto", "tap view");
		Assert.Same(Player, C.cam.target);
		Run("key W 25", "tap ugon");
		Assert.Equal((false, true, false, "Car_player1"), (Example.player.activeSelf, C.by_auto_btn.activeSelf, C.ugon.activeSelf, Example.car.name));
		Assert.Same(C.View[0].transform, C.cam.target);
		Run("key W 10");
		// Ten steps of 0.2 from z 6; ten turns of 2 degrees then give a yaw of 20.
		Near(8, Car.position.z);
		Run("stick 0 0.5 4");
		Near(8.5f, Car.position.z);
		Run("key D 10");
		Near(20, Car.eulerAngles.y);
		for (int k = 1; k <= 5; k++) {
			Run("tap view");
			Assert.Same(C.View[k % 5].transform, C.cam.target);
			Assert.Equal((k == 5, k == 5, k != 5), (C.cam.Switch, C.car_body.activeSelf, C.car_salon.activeSelf));
		}
		Run("tap by_auto");
		Assert.Equal(("Car_player", true, false, true), (Example.car.name, Example.player.activeSelf, C.by_auto_btn.activeSelf, C.cam.Switch));
		Assert.Same(Player, C.cam.target);
		Near(0, (Player.position - Car.position - Car.rotation * new Vector3(-3, 0, 0)).magnitude);
	}

	[Fact]
	public void Car_damage_crash_listed_name_and_water()
	{
		Frames(1);
		Near(1, C.life_bar.transform.localScale.x);
		Run("key W 25", "tap ugon", "key W 110");
		Assert.Equal(99, Damage.health);
		Near(2.24f * 0.99f, C.life_bar.transform.localScale.x);
		new GameObject("road").AddComponent<Collider>().transform.position = Car.position;
		Frames(2);
		Assert.Equal(99, Damage.health);
		// At z 55 the car's radius 1 reaches Water's radius 5 at z 60 (5 < 6): one explosion,
		// health -1 and an ended game.
		Car.position = new Vector3(0, 0, 55);
		Frames(1);
		Assert.Equal((1, -1, (true, true, 0f)), (Count("Explosion"), Damage.health, End()));
	}

	[Fact]
	public void Health_below_zero_explodes_once()
	{
		Run("key W 25", "tap ugon");
		Damage.health = 0;
		Frames(1);
		Assert.Equal(0, Count("Explosion"));
		Damage.health = -1;
		Frames(3);
		Assert.Equal((1, (true, true, 0f)), (Count("Explosion"), End()));
		Run("tap by_auto");
		Assert.True(C.by_auto_btn.activeSelf);
		// With the end menu hidden, a frame with Replay set and one with Quit set add no
		// explosion; once both are false a second one appears.
		C.end_menu.SetActive(false);
		C.Replay = true;
		Frames(1);
		(C.Replay, C.Quit) = (false, true);
		Frames(1);
		Assert.Equal(1, Count("Explosion"));
		C.Quit = false;
		Frames(1);
		Assert.Equal(2, Count("Explosion"));
	}

	[Fact]
	public void End_menu_replay_and_quit()
	{
		var car = Example.car;
		Car.position = new Vector3(0, 0, 55);
		Run("wait 1", "tap replay");
		// Replay rebuilt the scene, so the old car is gone and Example.car is a fresh one at full
		// health.
		Assert.DoesNotContain(car, Engine.objects);
		Assert.Equal((100, 0, (false, false, 1f)), (Damage.health, Count("Explosion"), End()));
		Car.position = new Vector3(0, 0, 55);
		Run("wait 1", "tap quit");
		int frame = Engine.frame;
		Run("wait 5");
		Assert.Equal((true, frame), (Application.quitting, Engine.frame));
	}

	[Fact]
	public void Pedestrians_fill_slots_walk_to_a_point_and_expire()
	{
		// res_man's trigger overlaps all three point_man spheres and each Stay fills one slot, so
		// the count goes 3, 6, 9, then 10 on the fourth frame.
		Frames(1);
		Assert.Equal(3, Pedestrians().Count);
		Frames(4);
		Assert.Equal(Enumerable.Range(0, 10), Pedestrians().Select(a => a.i).OrderBy(i => i));
		var walking = new HashSet<Ai_Man>();
		float Stop() {
			for (int f = 0; f < 3000; f++) {
				Frames(1);
				foreach (var a in Pedestrians())
					if (Field<bool>(a, "move")) walking.Add(a);
					else if (walking.Contains(a)) return (Field<Vector3>(a, "target") - a.transform.position).magnitude;
			}
			return float.NaN;
		}
		// Stop waits up to 3000 frames for a pedestrian seen walking to halt and returns its
		// distance from its private target; NaN fails the range check.
		Assert.InRange(Stop(), 0, 2);
		var p = Pedestrians()[0];
		p.transform.position = Res.transform.position + new Vector3(45, 0, 0);
		Frames(1);
		Assert.DoesNotContain(p.gameObject, Engine.objects);
		Assert.Contains(Pedestrians(), a => a.i == p.i);
	}

	[Fact]
	public void Running_a_pedestrian_over()
	{
		Run("key W 25", "tap ugon");
		Res.gameObject.SetActive(false);
		var p = Pedestrians()[0];
		p.transform.position = Car.position + new Vector3(0, 0, 3);
		Run("key W 20");
		Assert.DoesNotContain(p.gameObject, Engine.objects);
		Assert.Equal(0, Res.man[p.i]);
		var blood = Engine.objects.First(o => o.name.StartsWith("Blood"));
		Near(0.8f, blood.transform.position.y);
		Run("wait 101");
		Assert.DoesNotContain(blood, Engine.objects);
	}

	[Fact]
	public void Player_dies_in_water()
	{
		Frames(1);
		Player.position = new Vector3(0, 0, 55);
		Frames(1);
		Assert.Equal((1, false, (true, true, 0f)), (Count("Blood_man"), Example.player.renderer.enabled, End()));
	}

	[Fact]
	public void Camera_orbits_behind_is_cut_by_a_wall_and_sits_on_a_seat()
	{
		Frames(1);
		var cam = C.cam.transform;
		Near(-8, cam.position.z);
		// At z 33 the layer 8 wall at z 30 lies between the camera and the player, and the camera
		// is pulled in to 1 to 2 units.
		Player.position = new Vector3(0, 0, 33);
		Frames(1);
		Assert.InRange((cam.position - Player.position).magnitude, 1, 2);
		(C.cam.Switch, Player.eulerAngles) = (false, new Vector3(0, 90, 0));
		// With Switch off the camera sits on its target and turns only part way from 0 towards the
		// player's 90 in one frame.
		Frames(1);
		Near(0, (cam.position - Player.position).magnitude);
		Assert.InRange(cam.eulerAngles.y, 8, 10);
	}

	[Fact]
	public void Districts_and_cars_stream_at_100_units()
	{
		// With the player at the origin the near district is 20 away, the far one 150 and the car
		// 6; at z 140 these become 120, 10 and 134 against the 100 unit limit.
		Frames(1);
		Assert.Equal((true, false, true), (Example.districts[0].activeSelf, Example.districts[1].activeSelf, Example.car.activeSelf));
		Player.position = new Vector3(0, 0, 140);
		Frames(1);
		Assert.Equal((false, true, false), (Example.districts[0].activeSelf, Example.districts[1].activeSelf, Example.car.activeSelf));
	}

	[Fact]
	public void Car_id_is_a_whole_number_up_to_10000()
	{
		Frames(1);
		Assert.InRange(int.Parse(Example.car.GetComponent<Cameras>().name_car), 0, 10000);
	}
}
