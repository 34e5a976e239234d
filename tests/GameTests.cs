/*
 * Tests the game scene's scripts by building it through Scenes, stepping frames and delivering
 * triggers by hand, one behaviour per test. Each test starts from an emptied Engine with freshly
 * registered assets. Play then sets the level on the GameManager, builds the scene and runs two
 * frames before the test looks up the bike and the garage. The checks read component fields and
 * active flags directly, since nothing is drawn.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game scene of the example, started for a level, with triggers delivered as the host does.
public class GameTests {
	LevelManager game;
	GameObject bike, garage;

	/// <summary>
	/// xUnit creates a new instance per test, so every test resets the clock and scene.
	/// GameManager's cached instance then compares equal to null because it is destroyed, and the
	/// next lookup finds the new one.
	/// </summary>
	public GameTests() {
		Engine.Reset();
		Scenes.Assets();
	}

	/// <summary>
	/// Scenes.Manager returns the manager that Scenes.Game will also reuse, so the level chosen
	/// here is the one the scene starts with.
	/// </summary>
	void Play(int level = 2) {
		Scenes.Manager().CurrentLevel = level;
		game = Scenes.Game();
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		bike = GameObject.Find("PlayerBIKE");
		garage = GameObject.Find("GARAGE(Clone)");
	}

	[Theory]
	[InlineData(3, "CurrentLevel3")]
	[InlineData(2, "CurrentLevel9")]
	public void StartSpawnsTheLevelOrLevel9AndLeavesTheFirstCheckpointOn(int level, string spawned) {
		// Registering level_9's asset under level_3 gives level 3 its own prefab. Level 2 still
		// has none, which is what the two InlineData cases compare.
		Resources.Add("levels/level_3", Resources.Load("levels/level_9"));
		Assert.NotNull(AdmobManager.instance);
		Engine.Step(0.02f);
		Play(level);
		Assert.NotNull(GameObject.Find(spawned));
		Assert.Equal(1, GameManager.instance.NbGamePlayed);
		Assert.True(AdmobManager.instance.AdLoaded);
		Assert.Equal(4, LevelManager.TotalCp);
		Assert.Equal(new[] { "Spot_0" }, game.CheckPointList.Where(c => c.activeSelf).Select(c => c.name));
		Assert.False(bike.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void CheckpointsTurnTheArrowToTheNextAndFromTheLastButOneToTheGarage() {
		Play();
		LookAt arrow = GameObject.Find("arrow").GetComponent<LookAt>();
		Scenes.Enter(game.CheckPointList[0], bike);
		// CheckPoint.OnTriggerEnter switches off the checkpoint that was entered. After Spot_0,
		// only Spot_1 is left on.
		Assert.Equal(new[] { false, true, false, false }, game.CheckPointList.Select(c => c.activeSelf));
		Assert.Same(game.CheckPointList[1].transform, arrow.target);
		Scenes.Enter(game.CheckPointList[1], bike);
		Scenes.Enter(game.CheckPointList[2], bike);
		Assert.Same(garage.transform, arrow.target);
		Assert.False(game.CheckPointList[3].activeSelf);
	}

	[Fact]
	public void GameOverTurnsOffCamerasAndControls() {
		Play();
		// The time scale is changed first so the last assert can show that GameOver puts it back
		// to 1.
		Time.timeScale = 0.5f;
		game.gameObject.SendMessage("GameOver");
		Assert.False(game.MiniMapCam.enabled || game.RearCam.enabled || game.Ctlr.enabled);
		Assert.All(game.Ctlr.GetComponentsInChildren<Button>(), b => Assert.False(b.interactable));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GarageEndsTheGameOnlyForTheBikeOnTheFinalCheckpoint() {
		Play();
		BikeGarage bikeGarage = garage.GetComponent<BikeGarage>();
		Scenes.Enter(game.CheckPointList[0], bike);
		Scenes.Enter(game.CheckPointList[1], bike);
		Scenes.Enter(garage, bike);
		Scenes.Enter(game.CheckPointList[2], bike);
		Scenes.Enter(garage, garage);
		Assert.False(bikeGarage.CutCam.gameObject.activeSelf);
		Assert.True(game.Ctlr.enabled && bikeGarage.polices.Single().pursuitmode);
		Scenes.Enter(garage, bike);
		Assert.False(bikeGarage.polices.Single().pursuitmode);
		Assert.True(bikeGarage.CutCam.gameObject.activeSelf);
		Assert.False(bikeGarage.GameCamera.gameObject.activeSelf || bikeGarage.RearViewCam.enabled || game.Ctlr.enabled);
		Assert.Equal(5, GameObject.Find("Player").GetComponent<Rigidbody>().drag);
		// After 0.9 s the door is still 4 units up. By 1.1 s it has moved to its closed position.
		Scenes.Run(0.9f);
		Assert.Equal(4, bikeGarage.GarageDoor.transform.position.y);
		Scenes.Run(0.2f);
		Assert.Equal(new Vector3(0, 0, 500), bikeGarage.GarageDoor.transform.position);
	}

	[Fact]
	public void WatcherChasesWithNearCarsUpToTheMaxAndCountsOnlyCarsThatWereOn() {
		Play();
		IaWatcher watcher = GameObject.Find("IaWatcher").GetComponent<IaWatcher>();
		// Police0 at (10,0,20) lies within MinDist 60 of the bike at the origin. Moving the other
		// car to z 5 shows that MaxPursuitCARS 1 keeps it off.
		GameObject near = watcher.IAs[0], far = watcher.IAs[1];
		Assert.True(near.activeSelf && near.GetComponent<PoliceIA>().pursuitmode);
		far.transform.position = new Vector3(0, 0, 5);
		Scenes.Run(0.3f);
		Assert.False(far.activeSelf);
		Assert.Equal(1, watcher.CurrentCarInChase);
		watcher.MaxPursuitCARS = 2;
		Scenes.Run(0.3f);
		Assert.True(far.activeSelf);
		far.transform.position = new Vector3(0, 0, 900);
		Scenes.Run(0.6f);
		Assert.False(far.activeSelf);
		Assert.Equal(1, watcher.CurrentCarInChase);
		// With the count reset to 0 and the player moved far away, the near car goes off without
		// lowering the count below 0.
		watcher.CurrentCarInChase = 0;
		GameObject.Find("Player").transform.position = new Vector3(0, 0, -900);
		Scenes.Run(0.3f);
		Assert.False(near.activeSelf);
		Assert.Equal(0, watcher.CurrentCarInChase);
	}

	[Fact]
	public void CopTriggerSetsItsCarChasingForTheBikeOnly() {
		Play();
		GameObject trigger = GameObject.Find("CopTrigger1");
		// The garage's collider is not the bike, so the cop must not start chasing.
		Scenes.Enter(trigger, garage);
		Assert.False(trigger.GetComponent<LaunchCOP>().CopScript.pursuitmode);
		Scenes.Enter(trigger, bike);
		Assert.True(trigger.GetComponent<LaunchCOP>().CopScript.pursuitmode);
	}

	[Fact]
	public void PoliceCarIsCappedOnlyInAColliderTaggedGarage() {
		Play();
		PoliceIA police = GameObject.Find("Police0").GetComponent<PoliceIA>();
		Scenes.Enter(police.gameObject, bike);
		Assert.Equal(20, police.maxSpeed);
		Scenes.Enter(police.gameObject, garage);
		Assert.Equal(5, police.maxSpeed);
	}

	[Fact]
	public void TrafficNearThePlayerIsOnAndFarIsOff() {
		Play();
		DesactivateFAR traffic = GameObject.Find("Traffic").GetComponent<DesactivateFAR>();
		// With RepeatRate 1, a one-second run gives at least one check. Car 0 at z 30 is near the
		// origin, and car 1 at z 300 is near (20,0,290).
		Scenes.Run(1);
		Assert.Equal(new[] { true, false }, traffic.AiCars.Select(c => c.activeSelf));
		GameObject.Find("Player").transform.position = new Vector3(20, 0, 290);
		Scenes.Run(1);
		Assert.Equal(new[] { false, true }, traffic.AiCars.Select(c => c.activeSelf));
	}

	[Fact]
	public void InterstitialInitsBeforeLoadingAndShowsOnlyOnceLoaded() {
		Play();
		AdmobManager admob = AdmobManager.instance;
		AndroidAdMobController ads = SA_Singleton<AndroidAdMobController>.instance;
		Assert.Equal("AdmobManager(Clone)", admob.gameObject.name);
		int shown = 0;
		ads.OnInterstitialOpened += () => shown++;
		// The controller is marked not inited so the first load shows initialisation happening
		// before any load.
		ads.IsInited = false;
		admob.LoadInterstitial();
		Assert.True(ads.IsInited);
		Assert.False(admob.AdLoaded);
		admob.ShowInterstitial();
		Assert.Equal(0, shown);
		admob.LoadInterstitial();
		Assert.True(admob.AdLoaded);
		admob.ShowInterstitial();
		Assert.Equal(1, shown);
		Assert.False(admob.AdLoaded);
	}

	[Fact]
	public void RouteLineFillsTheNextVertex() {
		Play();
		AdPointToLine route = GameObject.Find("Route").GetComponent<AdPointToLine>();
		route.AddPoint(game.CheckPointList[0].transform);
		route.AddPoint(game.CheckPointList[1].transform);
		// The second point fills vertex 1 at Spot_1's x and z (40, 200), with y at −1.
		Assert.Equal(new Vector3(40, -1, 200), route.line.GetPosition(1));
	}

	[Fact]
	public void MinimapFollowsTheBikeFromAbove() {
		Play();
		// Moving Player moves the child bike to (7,0,9). After one frame the minimap sits 300
		// units above the bike with the bike's 30° yaw.
		GameObject.Find("Player").transform.position = new Vector3(7, 0, 9);
		bike.transform.eulerAngles = new Vector3(0, 30, 0);
		Engine.Step(0.02f);
		Transform miniMap = GameObject.Find("MiniMap").transform;
		Assert.Equal(new Vector3(7, 300, 9), miniMap.position);
		Assert.Equal(30, miniMap.eulerAngles.y);
	}

	[Fact]
	public void SelectedObjectDrawsAYellowSphereOfItsRadius() {
		Play();
		var output = new System.IO.StringWriter();
		System.IO.TextWriter standard = System.Console.Out;
		// Gizmos print through Debug.Log to the console, so output is captured and the standard
		// writer restored afterwards.
		System.Console.SetOut(output);
		GameObject.Find("IaWatcher").SendMessage("OnDrawGizmosSelected");
		System.Console.SetOut(standard);
		Assert.Contains("wire sphere at (0, 0, 0), radius 60, " + Color.yellow, output.ToString());
	}
}
