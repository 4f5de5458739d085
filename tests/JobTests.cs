using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes through the stand-in's frame loop. Button centres are on the
// default 800x480 screen (README).
public class JobTests
{
	/// <summary>
	/// Each click is a button's origin plus half its size. The pause button at 20,420 sized 60x50
	/// gives 50,445, and Continue at 260,200 sized 80x50 gives 300,225.
	/// </summary>
	const string Pause = "click 50 445", Continue = "click 300 225", Restart = "click 400 225", Menu = "click 500 225";
	/// <summary>
	/// The same rule holds for the speed buttons: FWD_Slow at 700,280 gives 740,305 and stop at
	/// 600,40 gives 640,65.
	/// </summary>
	const string FwdSlow = "touch 740 305", FwdFull = "touch 740 425", RevSlow = "touch 740 185", RevFull = "touch 740 65", Stop = "touch 640 65";
	static readonly string[] Park = { "enter Top_left", "enter Top_right", "enter Bottom_left", "enter Bottom_right" };

	/// <summary>
	/// lift and one frame drop fingers left by the previous test. play shows the loading scene,
	/// whose 24th frame loads the level, and the 25th frame runs the level's Start and first
	/// Update.
	/// </summary>
	static void Level(int scene, params string[] commands)
	{
		Game.Do("lift", "frames 1", "screen 800 480", "sound on", "car 0", "play " + scene, "frames 25");
		Game.Do(commands);
	}

	static string Shown() { return Array.Find(Game.screens, s => s.active)?.name ?? "none"; }
	static float Motor() { return Game.wheels[2].motorTorque; }
	static float Brake() { return Game.wheels[2].brakeTorque; }
	static bool Kinematic() { return Game.car.rigidbody.isKinematic; }

	static string Heard(Action play)
	{
		var speaker = new StringWriter();
		var console = Console.Out;
		Console.SetOut(speaker);
		try { play(); } finally { Console.SetOut(console); }
		return speaker.ToString();
	}

	[Fact]
	public void Play_shows_every_loading_image_three_times_then_loads_the_level()
	{
		Game.Do("play 7", "frames 8");
		Assert.Equal("loading4", Game.loading.texture.name);
		Game.Do("frames 15");
		Assert.Equal(23, Application.loadedLevel);
		Game.Do("frames 1");
		Assert.Equal(7, Application.loadedLevel);
		Assert.NotNull(Game.car);
		// Progress 0.5 keeps the loading scene up. It is set back to 1 before the assertion so a
		// failure cannot leave later tests at half progress.
		Application.streamProgress = 0.5f;
		Game.Do("play 5", "frames 30");
		Application.streamProgress = 1;
		Assert.Equal(23, Application.loadedLevel);
		Game.Do("frames 18");
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void Speed_buttons_give_the_rear_wheels_torque_and_letting_go_brakes()
	{
		Level(4, FwdSlow, "frames 3");
		Assert.Equal(16, Motor());
		Assert.False(Kinematic());
		Game.Do("lift", "frames 3");
		Assert.Equal(0, Motor());
		Assert.Equal(40, Brake());
		Game.Do(RevFull, "frames 3");
		Assert.Equal(-19, Motor());
		Game.Do("lift", "frames 2", Stop, "frames 3");
		Assert.True(TouchControl.handbrake);
		Assert.Equal(0, Motor());
		Assert.Equal(100, Brake());
		Game.Do("lift", "frames 1");
		Assert.False(TouchControl.handbrake);
	}

	[Fact]
	public void Motor_is_cut_past_top_speed_and_reverse_limit_and_reverse_wins_over_forward()
	{
		Level(4, FwdFull, "rpm 100", "frames 3");
		Assert.Equal(22, Motor());
		Game.Do("rpm 400", "frames 1");
		Assert.Equal(0, Motor());
		Game.Do("lift", "frames 2", RevSlow, "rpm -50", "frames 3");
		Assert.Equal(-15, Motor());
		Game.Do("rpm -120", "frames 1");
		Assert.Equal(0, Motor());
		Game.Do("lift", "frames 2", "rpm 0", FwdSlow, RevSlow, "frames 3");
		Assert.Equal(-1, TouchControl.moveCar);
	}

	[Fact]
	public void Idle_car_creeps_until_pinned_and_a_touch_outside_the_controls_makes_it_idle()
	{
		Level(4, FwdSlow, "frames 2", "lift", "frames 2");
		Assert.True(TouchControl.controle_active);
		// 19000 frames of 0.02 s are 380 s, so the time left is raised to keep the timer from
		// ending the level.
		Game.timer.level_time = 1000;
		// 500,300 lies left of the speed buttons, which start at x 600, and below the HUD buttons,
		// which start at y 420.
		Game.Do("touch 500 300", "frames 1", "lift", "frames 19000");
		Assert.False(TouchControl.controle_active);
		Assert.False(Kinematic());
		Game.Do("frames 400");
		Assert.True(Kinematic());
		Assert.Equal(50, Game.car.rigidbody.drag);
	}

	[Fact]
	public void Steering_wheel_turns_the_front_wheels_less_at_speed()
	{
		Level(4, "touch 380 200", "frames 3");
		Assert.InRange(Game.wheels[0].steerAngle, 34, 35);
		Game.Do("speed 30", "frames 1");
		Assert.InRange(Game.wheels[0].steerAngle, 14, 15);
	}

	[Fact]
	public void Parking_in_all_four_corners_wins_and_unlocks_the_next_level()
	{
		// PlayerPrefs persist between tests, so the unlocked level is set first, and winning scene
		// 5 then raises it to 6.
		PlayerData.SetLevel(5);
		Level(5, Park);
		Game.Do("frames 1");
		Assert.Equal("win", Shown());
		Assert.True(Kinematic());
		Assert.Equal(6, PlayerData.getLevel());
		Assert.False(Game.mirror.active);
	}

	[Fact]
	public void Progress_stays_on_a_replay_and_another_object_clears_a_corner()
	{
		// Unlocked 8 is above the replayed scene 5, so a win must leave it at 8.
		PlayerData.SetLevel(8);
		Level(5, Park);
		Game.Do("enter Top_left Untagged", "frames 1");
		Assert.Equal("none", Shown());
		Game.Do("enter Top_left", "frames 1");
		Assert.Equal("win", Shown());
		Assert.Equal(8, PlayerData.getLevel());
	}

	[Fact]
	public void Crash_shows_the_lose_screen_with_its_sound()
	{
		Level(4);
		var heard = Heard(() => Game.Do("hit Collision", "frames 1"));
		Assert.Contains("sound: car_crash", heard);
		Assert.Equal("lose", Shown());
		Assert.True(Kinematic());
	}

	[Fact]
	public void Untagged_hit_clears_the_crash_and_a_won_car_does_not_crash()
	{
		Level(4, "hit Collision", "hit Untagged", "frames 1");
		Assert.Equal("none", Shown());
		Game.Do(Park);
		Game.Do("frames 1");
		var heard = Heard(() => Game.Do("hit Collision", "frames 1"));
		Assert.DoesNotContain("car_crash", heard);
		Assert.Equal("win", Shown());
	}

	[Fact]
	public void Time_up_screen_and_its_buttons()
	{
		// Each pair is a time-up button's centre and the scene it should load. PlayAgain at
		// 260,200 reloads 6, LevelSelection at 360,200 goes to scene 2, and Menu at 460,200 goes
		// to scene 1.
		foreach (var (button, scene) in new[] { ("click 300 225", 6), ("click 400 225", 2), ("click 500 225", 1) })
		{
			Level(6);
			Game.timer.level_time = 0.1f;
			Game.Do("frames 6");
			Assert.Equal("timeup", Shown());
			Game.Do(button, "frames 26");
			Assert.Equal(scene, Application.loadedLevel);
		}
		// A fresh play must not show timeup again, since Timer.Start clears the static timeup left
		// from the last round.
		Game.Do("play 6", "frames 25");
		Assert.Equal("none", Shown());
	}

	[Fact]
	public void Pause_stops_time_and_its_buttons_continue_restart_and_go_to_the_menu()
	{
		Level(4, Pause, "frames 2");
		Assert.Equal("pause", Shown());
		Assert.Equal(0, Time.timeScale);
		Assert.False(Game.mirror.active);
		var left = Game.timer.level_time;
		// With timeScale 0 each frame's deltaTime is 0, so the timer loses nothing over 50 frames.
		Game.Do("frames 50");
		Assert.Equal(left, Game.timer.level_time);
		Game.Do(Continue, "frames 2");
		Assert.Equal("none", Shown());
		Assert.Equal(1, Time.timeScale);
		Assert.True(Game.mirror.active);
		Assert.Equal("pause Continue", ((GUITexture) Game.screens[4].transform.FindChild("pause Continue").GetComponent(typeof(GUITexture))).texture.name);
		var car = Game.car;
		Game.Do(Pause, "frames 2", Restart, "frames 26");
		Assert.Equal(4, Application.loadedLevel);
		Assert.NotSame(car, Game.car);
		Game.Do("frames 2", Pause, "frames 2", Menu, "frames 26");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Win_screens_menu_play_again_and_the_house_ad()
	{
		Level(5, Park);
		// On the win screen, Menu at 300,200 is clicked at 340,225 and PlayAgain at 420,200 is
		// clicked at 460,225.
		Game.Do("frames 1", "click 340 225", "frames 26");
		Assert.Equal(0, Application.loadedLevel);
		Level(5, Park);
		Game.Do("frames 1", "click 460 225", "frames 26");
		Assert.Equal(5, Application.loadedLevel);
		Level(22, Park);
		Game.Do("frames 20");
		Assert.Equal("congratulations", Shown());
		Assert.Null(GameObject.Find("houseadpop(Clone)"));
		Game.Do("frames 1");
		Assert.NotNull(GameObject.Find("houseadpop(Clone)"));
		Game.Do("click 400 225", "frames 1");
		Assert.Null(GameObject.Find("houseadpop(Clone)"));
		Game.Do("frames 25");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Level_selection_button_loads_scene_2()
	{
		// The level-selection button at 100,420 sized 60x50 has its centre at 130,445.
		Level(4, "click 130 445", "frames 26");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Camera_button_switches_view_and_the_mirror_follows()
	{
		// Change_camera starts in the driver's view, so the first click on the camera button at
		// 630,445 shows the outside view and hides the mirror.
		Level(4, "click 630 445", "frames 2");
		Assert.False(Change_camera.driverBackCameraActive);
		Assert.False(Game.mirror.active);
		Game.Do("click 630 445", "frames 2");
		Assert.True(Game.mirror.active);
	}

	[Fact]
	public void Steering_wheel_follows_the_screen_size()
	{
		Game.Do("screen 480 320", "play 4", "frames 25");
		Assert.Equal("72,35.2 180x180", Game.wheel.GetScreenRect().ToString());
		Game.Do("screen 1280 800", "play 4", "frames 25");
		Assert.Equal("76.8,52 310x310", Game.wheel.GetScreenRect().ToString());
	}

	[Fact]
	public void Garage_pick_paints_the_body()
	{
		Game.Do("car 3", "play 4", "frames 25");
		Assert.Equal("car3", Game.car.transform.FindChild("body").gameObject.renderer.material.name);
		Level(4);
		Assert.Equal("body", Game.car.transform.FindChild("body").gameObject.renderer.material.name);
	}

	[Fact]
	public void Sounds_play_only_with_the_sound_setting_on()
	{
		var heard = Heard(() => Level(4, "click 130 445", "frames 1"));
		Assert.Contains("sound: car_start", heard);
		Assert.Contains("sound: music", heard);
		Assert.Contains("sound: accelerator", heard);
		// One click sound splits the output into two parts.
		Assert.Equal(2, heard.Split("sound: click").Length);
		heard = Heard(() => Game.Do("sound off", "play 4", "frames 25", "click 50 445", "frames 1", "hit Collision", "frames 1"));
		Assert.DoesNotContain("sound:", heard);
	}

	[Fact]
	public void Scenery_fills_the_view_water_flows_and_the_truck_finds_the_car()
	{
		Level(4);
		Assert.Equal(10, Game.background.transform.localScale.y);
		// x is y times the 800/480 aspect, about 16.667.
		Assert.Equal(10f * 800 / 480, Game.background.transform.localScale.x, 3);
		var offset = Game.water.renderer.material.mainTextureOffset.x;
		Game.Do("frames 50");
		// 50 frames are one second, in which the offset grows by 0.05.
		Assert.Equal(offset + 0.05f, Game.water.renderer.material.mainTextureOffset.x, 3);
		var truck = (TruckBackPart) Game.truck.GetComponent(typeof(TruckBackPart));
		Assert.Same(Game.car.transform, truck.playerCar);
		Assert.Equal("RearBody", truck.rearBody.gameObject.name);
	}
}
