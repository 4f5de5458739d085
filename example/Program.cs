// The example: plays the engine's part for the game's scripts in src/ on the stand-in engine in
// stubs/. It builds the scenes in code (scene 23, the loading screen, and the level, scenes 3 to
// 22), reads commands from standard input, one a line, runs frames and prints what happens. What
// the menu, the garage and the level selection (scenes 0 to 2) would set, it sets by command.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game
{
	public static GameObject car, mirror, background, water, truck;
	public static GameObject[] screens;
	public static WheelCollider[] wheels;
	public static GUITexture wheel, loading;
	public static Timer timer;

	/// <summary>
	/// Runs before Do or Main first uses Game. The invariant culture makes Print write decimals
	/// with a point on any locale. Handing Build to Engine.scenes is what lets Engine.Load build a
	/// scene at all.
	/// </summary>
	static Game()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Engine.scenes = Build;
	}

	public static void Main()
	{
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>
	/// Each command is split on spaces, with runs of spaces ignored. The first word picks the case
	/// and F parses later words, so a missing argument throws IndexOutOfRangeException and a
	/// non-number throws FormatException.
	/// </summary>
	public static void Do(params string[] commands)
	{
		foreach (var command in commands)
		{
			var a = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
			switch (a.FirstOrDefault())
			{
				case null: break;
				case "screen": Screen.width = (int) F(1); Screen.height = (int) F(2); break;
				case "car": Slider.car_apply_texture = (int) F(1); break;
				case "sound": LevelSelectionManager.sound = a[1] == "on"; break;
				// Sets the level that the loading scene goes on to, then loads the loading scene
				// itself. In the tests, play 7 still shows scene 23 after 23 frames and reaches
				// scene 7 at the end of the 24th.
				case "play": Preloader.level_int = (int) F(1); Engine.Load(Preloader.perloader_int); break;
				// The frames run first and the state is printed once after the last of them, so
				// frames 0 prints the current state without running any frame.
				case "frames": for (int i = 0; i < F(1); i++) Engine.Frame(); Print(); break;
				case "touch": Input.touches.Add(new Touch { position = new Vector2(F(1), F(2)), phase = TouchPhase.Began }); break;
				// Marks every finger Ended. Scripts see the Ended phase for one more frame, then
				// EndFrame removes the fingers.
				case "lift": for (int i = 0; i < Input.touchCount; i++) Input.touches[i] = new Touch { position = Input.touches[i].position, phase = TouchPhase.Ended }; break;
				// The mouse is held for the next frame only, since EndFrame releases it, so
				// GetMouseButtonDown sees a single press.
				case "click": Input.mousePosition = new Vector3(F(1), F(2), 0); Input.mouseHeld = true; break;
				// Sends OnTriggerEnter to the first active object of that name, from a new visitor
				// tagged PlayerCar unless a third word gives another tag. Each enter leaves its
				// visitor in the scene, and an unknown name throws NullReferenceException.
				case "enter": GameObject.Find(a[1]).SendMessage("OnTriggerEnter", Add<Collider>(Make("visitor", null, a.Length > 2 ? a[2] : "PlayerCar"))); break;
				// The tag is the one required word. The obstacle is only a tagged object with no
				// collider, sent as OnCollisionEnter to the car.
				case "hit": car.SendMessage("OnCollisionEnter", new Collision { gameObject = Make("obstacle", null, a[1]) }); break;
				case "rpm": foreach (var w in wheels) w.rpm = F(1); break;
				case "speed": car.rigidbody.velocity = new Vector3(0, 0, F(1)); break;
				default: Console.WriteLine("unknown command: " + command); break;
			}
		}
	}

	/// <summary>
	/// Outside a level, car is null because Build cleared it, so only the scene and the loading
	/// image, if any, are printed.
	/// </summary>
	static void Print()
	{
		if (car == null)
		{
			Console.WriteLine($"scene {Application.loadedLevel}" + (loading != null ? " loading image " + loading.texture?.name : ""));
			return;
		}
		var body = car.transform.FindChild("body").gameObject.renderer.material;
		// Screens are searched in the order win, congratulations, lose, timeup, pause, and only
		// the first active one is named. wheels[2] is the rear-left wheel.
		Console.WriteLine($"scene {Application.loadedLevel} | screen {screens.FirstOrDefault(s => s.active)?.name ?? "none"}"
			+ $" | rear motor {wheels[2].motorTorque} brake {wheels[2].brakeTorque} | steer {wheels[0].steerAngle:0.##} | kinematic {car.rigidbody.isKinematic}"
			+ $" | moveCar {TouchControl.moveCar} handbrake {TouchControl.handbrake} controle_active {TouchControl.controle_active}"
			+ $" | timeScale {Time.timeScale} | time left {timer.level_time:0.##} | unlocked {PlayerData.getLevel()} | mirror {mirror.active}"
			+ $" | wheel {wheel.GetScreenRect()} | body {body.name} | water {water.renderer.material.mainTextureOffset.x:0.###} | background {background.transform.localScale.x:0.##}x{background.transform.localScale.y:0.##}");
	}

	static T Add<T>(GameObject go) where T : Component { return (T) go.AddComponent(typeof(T)); }
	/// <summary>
	/// Assets are bare objects known only by name, and Print and the tests identify textures, clips
	/// and materials by that name.
	/// </summary>
	static T Asset<T>(string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		return go;
	}

	/// <summary>A button at x, y on the default 800x480 screen; its place follows the screen's size.</summary>
	static GUITexture Button(string name, GameObject parent, float x, float y, float width = 80, float height = 50)
	{
		var button = Add<GUITexture>(Make(name, parent));
		// Position is stored as a fraction of 800x480 and GetScreenRect scales it back, while
		// width and height stay in pixels. For example, FWD_Full at 700,400 becomes 0.875,0.833,
		// which is 700,400 on 800x480 and 1120,666.7 on 1280x800.
		button.transform.position = new Vector3(x / 800, y / 480, 0);
		button.pixelInset = new Rect(0, 0, width, height);
		button.texture = Asset<Texture>(name);
		return button;
	}

	static void Build(int scene)
	{
		// Both are cleared before every scene so Print and the tests never see objects from the
		// scene Engine.Load has just dropped. Level sets car again and Loading sets loading.
		car = null;
		loading = null;
		// Build runs inside Engine.Load while its loading flag is set, so no Awake runs until the
		// whole scene exists.
		if (scene == Preloader.perloader_int) Loading();
		else if (scene >= 3 && scene <= 22) Level();
		else Console.WriteLine($"scene {scene} is not in this project: it is left empty");
	}

	static void Loading()
	{
		var preloader = Add<Preloader>(Make("Preloader"));
		preloader.loading_gui_texture = loading = Add<GUITexture>(preloader.gameObject);
		preloader.texture = Enumerable.Range(1, 4).Select(i => Asset<Texture>("loading" + i)).ToArray();
		preloader.playRate = 2;
	}

	// Built in the order in which the scripts must first run: the timer and the pause script before
	// the car, the pressed texture before the pause screen, the speed buttons before the HUD.
	static void Level()
	{
		var click = Asset<AudioClip>("click");
		var mainCamera = Add<Camera>(Make("Main Camera", null, "MainCamera"));
		timer = Add<Timer>(Make("Timer"));
		var pauseScript = Add<PauseScript>(Make("PauseScript"));

		var win = Make("win");
		var gameWin2 = Add<GameWin2>(win);
		gameWin2.MenuButton = Button("win Menu", win, 300, 200);
		gameWin2.PlayAgain = Button("win PlayAgain", win, 420, 200);
		var congratulations = Make("congratulations");
		var gameWin = Add<GameWin>(congratulations);
		gameWin.Playagain = Button("congratulations PlayAgain", congratulations, 360, 200);
		var lose = TimeUp("lose", click);
		var timeup = TimeUp("timeup", click);
		var pause = Make("pause");
		var continueButton = Button("pause Continue", pause, 260, 200);
		// MouseDown saves the button's current texture in its Start, so the normal texture must
		// already be on the button; Button sets it.
		Add<MouseDown>(continueButton.gameObject).pressedTexture = Asset<Texture>("pause Continue pressed");
		var pauseMenu = Add<PauseMenuScreen>(pause);
		pauseMenu.ContinueTex = continueButton;
		pauseMenu.RestartTex = Button("pause Restart", pause, 360, 200);
		pauseMenu.MenuButton = Button("pause Menu", pause, 460, 200);
		// This is the order that Print and the tests' Shown search, and the tests reach the pause
		// screen as index 4.
		screens = new[] { win, congratulations, lose, timeup, pause };
		gameWin2.audio_clip = gameWin.audio_clip = pauseMenu.audio_clip = click;
		foreach (var screen in new[] { win, congratulations, pause }) Add<AudioSource>(screen);

		var speedButtons = Make("speed buttons");
		var rayCast = Add<RayCastController>(speedButtons);
		rayCast.FWD_Full = Button("FWD_Full", speedButtons, 700, 400);
		rayCast.FWD_Half = Button("FWD_Half", speedButtons, 700, 340);
		rayCast.FWD_Slow = Button("FWD_Slow", speedButtons, 700, 280);
		rayCast.REV_Slow = Button("REV_Slow", speedButtons, 700, 160);
		rayCast.REV_Half = Button("REV_Half", speedButtons, 700, 100);
		rayCast.REV_Full = Button("REV_Full", speedButtons, 700, 40);
		rayCast.stop = Button("stop", speedButtons, 600, 40);
		// _Acc spans y 280 to 450 at x 700 to 780. That covers FWD_Slow, FWD_Half and FWD_Full, so
		// a finger on a forward button is also on _Acc.
		var acc = Button("_Acc", speedButtons, 700, 280, 80, 170);
		var steering = Make("steering wheel");
		steering.transform.position = new Vector3(0.05f, 0.05f, 0);
		wheel = Add<GUITexture>(steering);
		wheel.pixelInset = new Rect(0, 0, 310, 310);
		Add<SteeringControl>(steering);
		var hud = Make("HUD");
		var touchControl = Add<TouchControl>(hud);
		Add<AudioSource>(hud);
		touchControl.audio_clip = click;
		touchControl.joystick_area = wheel;
		touchControl.joystick_area_tran = steering.transform;
		touchControl.camera_change = Button("camera", hud, 600, 420, 60, 50);
		touchControl.levelselection = Button("levelselection", hud, 100, 420, 60, 50);
		touchControl.pauseButton = Button("pause button", hud, 20, 420, 60, 50);

		mirror = Make("Mirror_Frame");
		var changeCamera = Add<Change_camera>(touchControl.camera_change.gameObject);
		changeCamera.outsideCamera = Make("Outside Camera");
		changeCamera.driverCamera = Make("Driver Camera");
		changeCamera.mirrorFrame = mirror;

		car = Make("Player_car", null, "PlayerCar");
		Add<Rigidbody>(car);
		var controller = Add<Car_Controller>(car);
		var parked = Add<Car_parked>(car);
		// The wheels are kept in the order FL, FR, RL1, RR1, all of them children of the car.
		// Index 2, the rear-left wheel, is the one Print and the tests read for torque.
		wheels = new[] { "FL", "FR", "RL1", "RR1" }.Select(n => Add<WheelCollider>(Make("wheel_" + n, car))).ToArray();
		foreach (var w in wheels) w.radius = 0.4f;
		controller.wheel_FL = wheels[0];
		controller.wheel_FR = wheels[1];
		controller.wheel_RL1 = wheels[2];
		controller.wheel_RR1 = wheels[3];
		controller.wheel_FL_Trans = Make("wheel_FL_Trans", car).transform;
		controller.wheel_FR_Trans = Make("wheel_FR_Trans", car).transform;
		controller.wheel_RL1_Trans = Make("wheel_RL1_Trans", car).transform;
		controller.wheel_RR1_Trans = Make("wheel_RR1_Trans", car).transform;
		controller.car_body = Make("body", car);
		Add<Renderer>(controller.car_body).material = Asset<Material>("body");
		controller.car1_D_texture = Asset<Material>("car1");
		controller.car2_D_texture = Asset<Material>("car2");
		controller.car3_D_texture = Asset<Material>("car3");
		controller.car4_D_texture = Asset<Material>("car4");
		controller.joystickControl = wheel;
		controller.Acc = acc;
		var backCamera = Make("Driver_Back_Camera", car);
		changeCamera.driverBackCamera = pauseScript.driverbackcamera = backCamera;

		parked.wheel_controller = steering;
		parked.wheel_control_arrow = speedButtons;
		parked.winscreen = win;
		parked.losescreen = lose;
		parked.timeupscreen = timeup;
		parked.congscreen = congratulations;
		// The same pause screen, HUD and timer objects reach both Car_parked and PauseScript.
		parked.pausescreen = pauseScript.pausescreen = pause;
		parked.control = pauseScript.control = hud;
		parked.timer = pauseScript.timer = timer.gameObject;
		pauseScript.mirrorframe = mirror;
		parked.car_start = Asset<AudioClip>("car_start");
		parked.car_crash_clip = Asset<AudioClip>("car_crash");
		parked.BG_clip = Asset<AudioClip>("music");
		parked.Acc = Asset<AudioClip>("accelerator");
		parked._Acc = acc;

		// These object names are what enter finds, as in the tests' Park commands.
		Add<Top_left>(Make("Top_left"));
		Add<Top_right>(Make("Top_right"));
		Add<Bottom_left>(Make("Bottom_left"));
		Add<Bottom_right>(Make("Bottom_right"));

		background = Make("background");
		Add<LevelBackground>(background).thisCamera = mainCamera;
		water = Make("water");
		Add<Renderer>(water).material = Asset<Material>("water");
		Add<WaterMove>(water);
		truck = Make("truck");
		Add<TruckBackPart>(truck);
		Make("RearBody", truck);
	}

	/// <summary>
	/// Builds the lose and the timeup screens alike. Each gets an AudioSource, three buttons at x
	/// 260, 360 and 460, the shared click clip and 2 as the level-selection scene.
	/// </summary>
	static GameObject TimeUp(string name, AudioClip click)
	{
		var screen = Make(name);
		Add<AudioSource>(screen);
		var timeUp = Add<TimeUpScreen>(screen);
		timeUp.Playagain = Button(name + " PlayAgain", screen, 260, 200);
		timeUp.Levelselection = Button(name + " LevelSelection", screen, 360, 200);
		timeUp.Menu = Button(name + " Menu", screen, 460, 200);
		timeUp._levelselection = 2;
		timeUp.audio_clip = click;
		return screen;
	}
}
