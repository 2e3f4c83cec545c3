// The build's scenes, made in code as the engine would load them: the objects that the scripts' fields name, with blank placeholder art, and the on-screen buttons that the typed commands press.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Every clickable button of the scene that is built last: its name, its object, an optional
	/// object that hides it, and the press that calls its script. Names repeat, such as Restart on
	/// three panels, so Click tells them apart by which of them is shown.
	/// </summary>
	static readonly List<(string name, GameObject button, GameObject cover, Action<int> press)> buttons = new List<(string, GameObject, GameObject, Action<int>)>();

	public static void Register()
	{
		// Player.Begin calls this on every run, so without this check the scenes would be added
		// again after the first run.
		if (Engine.Scenes.Count > 0)
			return;
		// The order sets the build indices: MainMenu 0, LevelSelection 1, and Level1 to Level10 at
		// 2 to 11. Application.LoadLevel(int) and loadedLevel use these indices.
		Engine.Scenes.Add(("MainMenu", MainMenu));
		Engine.Scenes.Add(("LevelSelection", LevelSelection));
		for (int i = 1; i <= 10; i++)
			Engine.Scenes.Add(("Level" + i, Level));
	}

	/// <summary>
	/// Presses a button while it and its panel are shown and nothing covers it, then runs a frame.
	/// </summary>
	public static void Click(string name, int n)
	{
		// When nothing matches, FirstOrDefault returns the default tuple with every field null.
		// That is why the next line tests press for null. For example, Level3 is covered by Lock2,
		// so it can't be pressed while Lock2 is shown.
		var b = buttons.FirstOrDefault(b => b.name == name && b.button.activeInHierarchy && (b.cover == null || !b.cover.activeInHierarchy));
		if (b.press == null)
			Engine.Print(name + " is not on screen");
		else
			b.press(n);
		// The frame runs even when nothing was pressed, so each click command moves time on by one
		// frame.
		Engine.Step();
	}

	/// <summary>
	/// The GameObject constructor registers the object in Engine.Objects, so hidden objects are
	/// listed too and can be found by name. The position is a world position, since a parent
	/// doesn't offset it.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.transform.position = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method, GameObject cover = null)
	{
		var go = Make(name, parent);
		// Engine.Call passes n only when the method takes parameters. A method name that the
		// script lacks makes the press do nothing.
		buttons.Add((name, go, cover, n => Engine.Call(target, method, n)));
		return go;
	}

	/// <summary>
	/// Boxes are triggers by default. Physics only tests the boxes of objects that have a Rigidbody
	/// against the trigger boxes of other objects.
	/// </summary>
	static void Box(GameObject go, float x, float y, float z, bool isTrigger = true)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = isTrigger;
	}

	/// <summary>
	/// Reaches private fields too, such as lockN, speed and currentTime. A name the type lacks
	/// makes GetField return null, and SetValue then throws NullReferenceException.
	/// </summary>
	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);

	static void MainMenu()
	{
		// Engine.Open drops the old objects from its list but leaves them active. Stale entries
		// would still pass Click's shown test, so each builder clears the list first.
		buttons.Clear();
		var menu = Make("Menu").AddComponent<mainMenu>();
		menu.Loading = Make("Loading");
		menu.LoadingBar = Make("LoadingBar", menu.Loading).AddComponent<Image>();
		// The panels start hidden, so their buttons can't be clicked until the menu shows the
		// panel.
		menu.quitPanel = Make("QuitPanel", active: false);
		Button("Yes", menu.quitPanel, menu, "Yes");
		Button("No", menu.quitPanel, menu, "No");
		menu.counterPanel = Make("CountryPanel", active: false);
		Button("Country", menu.counterPanel, menu, "SelectCountry");
		menu.infoPanel = Make("InfoPanel", active: false);
		Button("CloseInfo", menu.infoPanel, menu, "RemoveInfo");
		menu.rmoveadButton = Make("RemoveAds");
		menu.moreGames = Button("MoreGames", null, menu, "ShowMoreGames");
		menu.soundOn = Button("SoundOn", null, menu, "sound");
		menu.soundOff = Button("SoundOff", null, menu, "sound");
		Button("Play", null, menu, "Play");
		Button("Countries", null, menu, "SelectCountries");
		Button("Info", null, menu, "ShowInfo");
		Button("RateUs", null, menu, "RateUs");
		Button("Privacy", null, menu, "PrivacyPolicy");
	}

	static void LevelSelection()
	{
		buttons.Clear();
		var select = Make("LevelSelection").AddComponent<LevelSelection>();
		select.unLockLevelsButton = Make("UnlockLevels");
		select.MissionText = Make("MissionText").AddComponent<Text>();
		// This chains the locks. Level1 has no cover. Lock i is made after the Level i button and
		// covers Level i+1, so Level10 hides behind Lock9, and there is no Lock10.
		GameObject cover = null;
		for (int i = 1; i <= 10; i++)
		{
			Button("Level" + i, null, select, "Level" + i, cover);
			if (i < 10)
				Set(select, "lock" + i, cover = Make("Lock" + i));
		}
		Button("Play", null, select, "Select");
		Button("Back", null, select, "MainMenu");
	}

	/// <summary>
	/// One layout for every level: the launcher at the origin, the launch point 100 ahead and the
	/// enemy base 98 past it, with the fail zone, helicopter zone, door and soldier on the way.
	/// </summary>
	static void Level()
	{
		buttons.Clear();
		var scripts = Make("Scripts");
		var intro = scripts.AddComponent<StartingController>();
		var controls = scripts.AddComponent<ControlesScript>();
		var gui = scripts.AddComponent<GuiManager>();
		scripts.AddComponent<AudioSource>();
		// Pass only runs enabled scripts. Until something enables these two, their Start and
		// Update don't run, though Awake still does.
		controls.enabled = gui.enabled = false;
		var shoot = new AudioClip { name = "shoot" };

		// This is the only object with a Rigidbody, so it is the only one that Physics moves. Its
		// Player tag and body also make the look command print its position.
		var launcher = Make("Launcher", tag: "Player");
		launcher.AddComponent<Rigidbody>();
		Box(launcher, 3, 3, 6, false);
		launcher.AddComponent<AudioSource>();
		var fire = launcher.AddComponent<FireMissile>();
		fire.enabled = false;
		var missile = Make("Missile");
		missile.AddComponent<MeshRenderer>();

		// Placed at z 198, which is the launch point's 100 plus 98. The Cube(5) mesh gives
		// SplitMesh and AddExplosionForce vertices to work on.
		var enemy = Make("EnemyBase", tag: "Enemy", z: 198);
		enemy.AddComponent<MeshFilter>().mesh = Cube(5);
		enemy.AddComponent<MeshRenderer>();
		enemy.AddComponent<SplitMesh>();

		var driveCamera = Make("DriveCamera");
		driveCamera.AddComponent<Camera>();
		// Each frame Fly moves this camera from (0, 30, -20) toward (0, 50, 198), 20 above the
		// base, at 25 units a second.
		var introCamera = Make("IntroCamera", y: 30, z: -20);
		introCamera.AddComponent<Camera>();
		introCamera.AddComponent<Fly>().target = enemy.transform;

		var panel = Make("Controls");
		controls.forwardImg = Button("Forward", panel, controls, "Forwarding");
		controls.reverseImg = Button("Reverse", panel, controls, "Reversing");
		controls.HandBreakOff = Button("HandbrakeOff", panel, controls, "startkr");
		controls.handBreakOn = Button("HandbrakeOn", panel, controls, "BreakMar");
		controls.accelator = Make("Accelerator", panel);
		controls.reversepadal = Make("ReversePedal", panel);
		controls.RedLight = Make("RedLight", panel);
		controls.Launcher = launcher;
		controls.shootSound = fire.shootSound = gui.shootSound = shoot;
		gui.TimeBar = Make("TimeBar").AddComponent<Image>();
		// One array is shared by controls and intro, so both scripts see the same three objects.
		controls.UiControles = intro.uiElements = new[] { panel, Button("Pause", null, gui, "Pause"), gui.TimeBar.gameObject };

		var point = Make("LaunchPoint", z: 100);
		// The launcher's 3x3x6 box overlaps this 20x10x4 box while |x| < 11.5 and z is between 95
		// and 105. Both limits are half the sum of the two sizes.
		Box(point, 20, 10, 4);
		var launch = point.AddComponent<LaunchMissile>();
		launch.holder = Make("RocketHolder");
		launch.holder.AddComponent<Animation>();
		launch.scripts = scripts;
		launch.missle = launcher;
		launch.rccCam = driveCamera;
		launch.animCam = Make("LaunchCamera", active: false);
		launch.effect = Make("LaunchEffect", active: false);
		launch.basecamp = enemy.transform;
		launch.controles = new[] { panel };
		// One Fire button is held by three scripts, and pressing it calls
		// FireMissile.LaunchMissile.
		launch.FireButton = controls.LauncheButton = fire.LaunchButton = Button("Fire", null, fire, "LaunchMissile");

		fire.Target = enemy.transform;
		fire.Projectile = missile.transform;
		fire.Effect = Make("HitEffect", active: false);
		fire.OtherCam = Make("OtherCamera", active: false);

		intro.skipButton = Button("Skip", null, intro, "onSkipClicked");
		intro.rccCamera = driveCamera;
		intro.animCamera = introCamera;
		intro.baseCamp = enemy;
		intro.TargetText = Make("TargetText", active: false);
		intro.TargetText.AddComponent<Text>().text = "Target: enemy base";
		intro.TargetText.AddComponent<TextEffects>();
		intro.ScriptsManager = scripts;

		gui.missile = missile;
		// This makes 22 textures, named flag0 to flag21.
		gui.MissileTexture = Enumerable.Range(0, 22).Select(i => new Texture { name = "flag" + i }).ToArray();
		Set(gui, "speed", 120f);
		Set(gui, "currentTime", 120f);
		gui.loading = Make("Loading", active: false);
		gui.loadingBar = Make("LoadingBar", gui.loading).AddComponent<Image>();
		gui.PausePanel = Make("PausePanel", active: false);
		gui.LevelFail = Make("LevelFail", active: false);
		gui.LevelComplete = Make("LevelComplete", active: false);
		Button("Resume", gui.PausePanel, gui, "Resume");
		Button("Next", gui.LevelComplete, gui, "Next");
		// Restart and Menu are added once for each panel. Since all three panels start hidden,
		// none of them can be clicked until one panel is shown.
		foreach (var p in new[] { gui.PausePanel, gui.LevelFail, gui.LevelComplete })
		{
			Button("Restart", p, gui, "Restart");
			Button("Menu", p, gui, "MainMenu");
		}
		gui.soundOn = Button("SoundOn", null, gui, "sound");
		gui.soundOff = Button("SoundOff", null, gui, "sound");

		var failZone = Make("FailZone", x: 40, z: 50);
		// The fail zone spans x 30 to 50 and z 0 to 100. The launcher at y 0 enters it once x
		// passes 28.5 while z is between -3 and 103.
		Box(failZone, 20, 10, 100);
		var fail = failZone.AddComponent<FailScript>();
		fail.soundOn = gui.soundOn;
		fail.soundOff = gui.soundOff;

		var heliZone = Make("HeliZone", z: 40);
		// Triggers when the launcher's |x| < 31.5 and z is between 35 and 45, so driving straight
		// ahead from the origin passes through it.
		Box(heliZone, 60, 10, 4);
		// The helicopter starts on its first waypoint. The second waypoint lies 40 to the right at
		// the same height.
		var heli = Make("Helicopter", x: -20, y: 30, z: 170).AddComponent<HeliMoving>();
		heli.wayPoints = new[] { Make("HeliPoint1", x: -20, y: 30, z: 170).transform, Make("HeliPoint2", x: 20, y: 30, z: 170).transform };
		heliZone.AddComponent<HeliChange>().helis = new[] { heli.gameObject };

		Make("Door", tag: "Door", z: 70).AddComponent<Animation>();
		Make("DoorScript").AddComponent<DoorAnim>();

		var soldier = Make("Soldier", x: 10, z: 150).AddComponent<SoliderMovement>();
		soldier.wayPoints = new[] { Make("SoldierPoint1", x: 10, z: 150).transform, Make("SoldierPoint2", x: -10, z: 150).transform };

		var arrow = Make("Arrow", y: 5).AddComponent<CheckPoints>();
		// LookRotation(1, 0, 0) gives a yaw of atan2(1, 0)/2 = π/4 and a pitch of 0. That makes
		// (0, sin 45°, 0, cos 45°), a turn of 90° about y toward +x.
		arrow.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
		arrow.checkPoints = point.transform;
		arrow.arrowScript = true;
	}

	/// <summary>A cube of half-size h: four vertices and two triangles a face.</summary>
	static Mesh Cube(float h)
	{
		var verts = new List<Vector3>();
		var normals = new List<Vector3>();
		var triangles = new List<int>();
		for (int f = 0; f < 6; f++)
		{
			// Faces 0 to 2 face +x, +y and +z, and faces 3 to 5 face the opposite ways. u and w
			// are the other two axes. For f = 0, n = (1,0,0), u = (0,1,0) and w = (0,0,1).
			Vector3 n = Axis(f % 3) * (f < 3 ? 1 : -1), u = Axis((f + 1) % 3), w = Axis((f + 2) % 3);
			foreach (var (a, b) in new[] { (-1, -1), (1, -1), (1, 1), (-1, 1) })
			{
				// With h = 5, face 0's first corner is (1, -1, -1) * 5 = (5, -5, -5). Opposite
				// faces cancel, so the 24 vertices average to the origin.
				verts.Add((n + u * a + w * b) * h);
				normals.Add(n);
			}
			// Each face's triangle indices are offset by 4f. Face 1 gets 4, 5, 6, 4, 6, 7, which
			// makes 36 indices in all.
			triangles.AddRange(new[] { 0, 1, 2, 0, 2, 3 }.Select(i => f * 4 + i));
		}
		return new Mesh { vertices = verts.ToArray(), normals = normals.ToArray(), uv = new Vector2[24], triangles = triangles.ToArray() };
	}

	static Vector3 Axis(int i) => new Vector3(i == 0 ? 1 : 0, i == 1 ? 1 : 0, i == 2 ? 1 : 0);
}

/// <summary>
/// Stands for the intro camera's scene animation: flies toward a point above the base while active.
/// </summary>
public class Fly : MonoBehaviour
{
	public Transform target;

	/// <summary>
	/// MoveTowards stops exactly on the point rather than overshooting it, so the camera comes to
	/// rest there.
	/// </summary>
	void Update() => transform.position = Vector3.MoveTowards(transform.position, target.position + new Vector3(0, 20, 0), 25 * Time.deltaTime);
}
