/*
 * Builds in code the assets, the menu, the level list and the game scene that the host and tests
 * run, with the components wired to each other as scene files would hold them. Assets must run
 * first, because ChooseLevel and the game read prefabs back through Resources.Load. Manager is
 * called by both Menu and Game and returns the existing GameManager when one is found, so one
 * manager serves every scene.
 */
using UnityEngine;
using UnityEngine.UI;

// The host's part: the scenes and assets built in code as the scene files would hold them.
public static class Scenes {
	/// <summary>
	/// The object is parented without keeping its world position, so x and z are relative to the
	/// parent. For example, a spot at z 100 under Spots sits 100 units past the level's origin.
	/// </summary>
	public static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0) {
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, 0, z);
		return g;
	}

	// Runs frames of 20 ms for that much game time.
	public static void Run(float seconds) {
		// The 1 ms margin keeps float rounding from adding an extra frame. For example, Run(0.1)
		// from 0.02 steps exactly five frames.
		for (float end = Time.time + seconds - 0.001f; Time.time < end;) Engine.Step(0.02f);
	}

	// Delivers a trigger as the physics engine would.
	public static void Enter(GameObject trigger, GameObject other) {
		// Passes the other object's Collider, or null if it has none. SendMessage logs an error
		// when the trigger is inactive or has no OnTriggerEnter.
		trigger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
	}

	public static void Assets() {
		// Resources.Add takes a GameObject out of the scene, so the level exists only as an asset
		// until it is instantiated.
		Resources.Add("levels/level_9", Level());
		Resources.Add("AdmobManager", Make("AdmobManager").AddComponent<AdmobManager>().gameObject);
		GameObject item = Make("LevelItem");
		item.AddComponent<Image>();
		item.AddComponent<Button>();
		Make("LevelTitle", item.transform).AddComponent<Text>();
		// The children star0 to star3 are matched by these names in Program's print.
		for (int i = 0; i < 4; i++) Make("star" + i, item.transform);
		Resources.Add("levelItem", item);
		Resources.Add("lockImage", new Texture2D(64, 64));
	}

	// Four checkpoints, the garage with its door and cut-scene camera, two police cars and their cop triggers.
	static GameObject Level() {
		GameObject level = Make("level_9");
		Transform spots = Make("Spots", level.transform).transform;
		for (int i = 0; i < 4; i++) {
			// Spots alternate x between 0 and 40 and step z by 100. The four spots are at
			// (0,0,100), (40,0,200), (0,0,300) and (40,0,400).
			GameObject spot = Make("Spot_" + i, spots, i % 2 * 40, 100 * (i + 1));
			spot.tag = "CheckPoint";
			spot.AddComponent<CheckPoint>();
		}
		// Instantiate appends "(Clone)" only to the copied root, so this child keeps the name that
		// Program and the tests search for.
		GameObject garage = Make("GARAGE(Clone)", level.transform, 0, 500);
		garage.tag = "garage";
		garage.AddComponent<BoxCollider>();
		BikeGarage bikeGarage = garage.AddComponent<BikeGarage>();
		bikeGarage.CutCam = Make("CutCam", garage.transform).AddComponent<Camera>();
		bikeGarage.GarageDoor = Make("Door", garage.transform);
		// The door starts 4 units above the garage at z 500. CloseDoor moves it to the world
		// position (0,0,500).
		bikeGarage.GarageDoor.transform.localPosition = new Vector3(0, 4, 0);
		bikeGarage.GarageDoor.AddComponent<GarageDoor>().closedPosition = new Vector3(0, 0, 500);
		for (int i = 0; i < 2; i++) {
			// The cars are Police0 at (10,0,20) and Police1 at (40,0,420). Their triggers sit at z
			// −50 and z 350.
			GameObject car = Make("Police" + i, level.transform, 10 + 30 * i, 20 + 400 * i);
			car.tag = "PoliceCAR";
			car.AddComponent<Rigidbody>().isKinematic = true;
			car.AddComponent<PoliceIA>();
			car.AddComponent<GarageSlowDown>();
			// CopScript points into the same tree, so Instantiate remaps it to the copied car's
			// PoliceIA.
			Make("CopTrigger" + i, level.transform, 0, 400 * i - 50).AddComponent<LaunchCOP>().CopScript = car.GetComponent<PoliceIA>();
		}
		return level;
	}

	// The GameManager of the first scene, kept across loads.
	public static GameManager Manager() {
		if (GameManager.instance != null) return GameManager.instance;
		GameManager manager = Make("GameManager").AddComponent<GameManager>();
		manager.NbLevel = 10;
		// Both arrays have one entry per level, matching NbLevel 10.
		manager.UnlockedLevels = new[] { 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
		manager.LevelStars = new[] { 3, 1, 0, 0, 0, 0, 0, 0, 0, 0 };
		return manager;
	}

	public static void Menu() {
		Manager();
		Make("ManagerB").AddComponent<ManagerB>();
		GameObject logo = Make("Logo");
		logo.AddComponent<Image>();
		logo.AddComponent<DestroyAfter>().duration = 1;
	}

	public static LevelSelectionManager ChooseLevel(LevelSelectionManager.e_diposition disposition) {
		GameObject view = Make("ScrollView");
		view.AddComponent<ScrollRect>();
		GameObject content = Make("Content", view.transform);
		content.AddComponent<GridLayoutGroup>().spacing = new Vector2(10, 10);
		LevelSelectionManager list = content.AddComponent<LevelSelectionManager>();
		list.disposition = disposition;
		list.CellSize = new Vector2(100, 100);
		list.padding = new RectOffset { left = 5, right = 5 };
		list.itemPrefab = (GameObject)Resources.Load("levelItem");
		// The scrollbars are separate root objects, so they do not count as children of the
		// content.
		list.ScrollBarHorizontalComponent = Make("HorizontalBar").AddComponent<Scrollbar>();
		list.ScrollBarVerticalComponent = Make("VerticalBar").AddComponent<Scrollbar>();
		return list;
	}

	// The player's bike under Player, with the cameras, controls, watchers, route line and traffic.
	public static LevelManager Game() {
		Manager();
		GameObject player = Make("Player");
		GameObject bike = Make("PlayerBIKE", player.transform);
		bike.tag = "Bike";
		bike.AddComponent<BoxCollider>();
		// Player and the bike each get a kinematic Rigidbody and a PlayerBike. Program later
		// checks the bike's isKinematic and the Player's drag.
		foreach (GameObject g in new[] { player, bike }) {
			g.AddComponent<Rigidbody>().isKinematic = true;
			g.AddComponent<PlayerBike>();
		}
		Make("Car", player.transform);
		Make("Camera").AddComponent<Camera>();
		GameObject miniMap = Make("MiniMap");
		miniMap.AddComponent<Follow2D>().target = bike.transform;
		Canvas controls = Make("Controls").AddComponent<Canvas>();
		Make("Throttle", controls.transform).AddComponent<Button>();
		Make("Brake", controls.transform).AddComponent<Button>();
		GameObject watcher = Make("IaWatcher");
		// The watcher radius and the DebugDRAW radius are both 60; the gizmo test expects 60 in
		// its printed sphere.
		watcher.AddComponent<IaWatcher>().MinDist = 60;
		watcher.GetComponent<IaWatcher>().MaxPursuitCARS = 1;
		watcher.AddComponent<DebugDRAW>().radius = 60;
		Make("arrow").AddComponent<LookAt>();
		GameObject route = Make("Route");
		// The line has four vertices, one per checkpoint, for AdPointToLine to fill.
		route.AddComponent<LineRenderer>().positionCount = 4;
		route.AddComponent<AdPointToLine>();
		DesactivateFAR traffic = Make("Traffic").AddComponent<DesactivateFAR>();
		traffic.RepeatRate = 1;
		// Traffic cars are placed at (20,0,30) and (20,0,300), while Player starts at the origin.
		for (int i = 0; i < 2; i++) traffic.AddCarToList(Make("TrafficCar" + i, null, 20, 30 + 270 * i));
		LevelManager levelManager = Make("LevelManager").AddComponent<LevelManager>();
		levelManager.MiniMapCam = miniMap.AddComponent<Camera>();
		levelManager.RearCam = Make("BackCam").AddComponent<Camera>();
		levelManager.Ctlr = controls;
		return levelManager;
	}
}
