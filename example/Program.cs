/*
 * Drives the game's scripts outside the editor: it builds each scene through Scenes, steps 20 ms
 * frames with Engine.Step, steers the player's bike toward the arrow's target, delivers trigger
 * entries and button clicks by hand, and prints what each script changed. The stages run in order:
 * the menu (logo and StartGame), then the level list (buttons, a held Next, a click on level 2),
 * then the game scene (spawned level, ads, checkpoints, police, traffic, garage ending). State
 * carries between stages through the GameManager, whose Start hands it to DontDestroyOnLoad so
 * that Application.LoadLevel leaves it in the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host: loads each scene, runs the frames, rides the bike along the arrow and delivers the
// triggers and clicks, printing what each job did.
Scenes.Assets();
Scenes.Menu();
// The first frame runs Start on every enabled MonoBehaviour of the menu. This includes
// GameManager.Start, which keeps the manager across later loads.
Engine.Step(0.02f);
// Image.canvasRenderer adds a CanvasRenderer when the Logo has none, so the alpha is always read
// from the same component.
CanvasRenderer logo = GameObject.Find("Logo").GetComponent<Image>().canvasRenderer;
Scenes.Run(0.5f);
Say("Logo alpha " + logo.GetAlpha().ToString("0.00") + " at 0.5 s");
// After 0.02 s plus 0.5 s, a further 0.52 s puts Time.time just past 1 s. The check relies on
// Object's == treating a destroyed object as null.
Scenes.Run(0.52f);
Say("Logo destroyed after 1 s: " + (logo == null));
GameObject.Find("ManagerB").SendMessage("StartGame");
// Application.LoadLevel only records the name and clears unkept root objects, so the name printed
// here is the last one passed to it.
Say("StartGame loaded " + Application.loadedLevelName);

LevelSelectionManager list = Scenes.ChooseLevel(LevelSelectionManager.e_diposition.HORIZONTAL);
// Start of the list runs in this frame, before InitLevelSelection is called by hand.
Engine.Step(0.02f);
list.InitLevelSelection();
RectTransform content = list.GetComponent<RectTransform>();
// For each Button under the list, the line prints its LevelTitle text, whether it is interactable,
// and which of the children star0 to star3 are active. These follow the UnlockedLevels and
// LevelStars arrays set in Scenes.Manager.
Say(list.transform.childCount + " buttons, content x " + content.offsetMin.x + " to " + content.offsetMax.x + ": " + string.Join(", ", list.GetComponentsInChildren<Button>().Select(b => "'"
	+ b.transform.FindChild("LevelTitle").GetComponent<Text>().text + "' " + (b.interactable ? "open" : "locked") + string.Concat(Enumerable.Range(0, 4).Where(s => b.transform.FindChild("star" + s).gameObject.activeSelf).Select(s => " star" + s)))));
list.SetPressingNextLevel(true);
int frames = 0;
// The loop's only exit is the horizontal scrollbar reaching 1, so it counts the frames that the
// held Next takes to get there.
for (; list.ScrollBarHorizontalComponent.value < 1; frames++) Engine.Step(0.02f);
// With the 1 ms margin in Scenes.Run, 0.1 s is exactly five 20 ms frames, which gives the "five
// frames later" in the print.
Scenes.Run(0.1f);
Say("Next held: scrollbar at 1 after " + frames + " frames, " + list.ScrollBarHorizontalComponent.value + " five frames later");
// There is no input, so a click is the button's onClick invoked directly. Child 1 is the second
// item, level 2.
list.transform.GetChild(1).GetComponent<Button>().onClick.Invoke();
Say("Clicked level 2: CurrentLevel " + GameManager.instance.CurrentLevel + ", state " + GameManager.instance.GameState + ", loaded " + Application.loadedLevelName);

// Scenes.Game reuses the kept GameManager, so CurrentLevel and NbGamePlayed carry over from the
// level list.
LevelManager game = Scenes.Game();
Engine.Step(0.02f);
GameObject bike = GameObject.Find("PlayerBIKE");
LookAt arrow = GameObject.Find("arrow").GetComponent<LookAt>();
// Scenes.Assets registers only levels/level_9, so the print looks up CurrentLevel9 for level 2. If
// that object is absent, Find gives null and reading .name throws.
Say("Games played " + GameManager.instance.NbGamePlayed + ", level 2 has no prefab: spawned " + GameObject.Find("CurrentLevel9").name + ", Spots at y " + game.CLevel.transform.position.y
	+ ", " + LevelManager.TotalCp + " checkpoints, on [" + Names(game.CheckPointList) + "], arrow on " + arrow.target.gameObject.name + ", bike released " + !bike.GetComponent<Rigidbody>().isKinematic);
AdmobManager admob = AdmobManager.instance;
AndroidAdMobController ads = SA_Singleton<AndroidAdMobController>.instance;
// Both values are read before any frame of the game scene has run. SA_Singleton creates a
// controller object if none exists yet.
Say(admob.gameObject.name + " asked for an ad before init: inited " + ads.IsInited + ", loaded " + admob.AdLoaded);
Engine.Step(0.02f);
int shown = 0;
// Opens are counted through the controller's event. A show in AdMob.cs raises Opened and then
// Closed.
ads.OnInterstitialOpened += () => shown++;
admob.ShowInterstitial();
Say("Ad show before a load: shown " + shown);
admob.LoadInterstitial();
Say("Ad load: loaded " + admob.AdLoaded);
admob.ShowInterstitial();
Say("Ad show: shown " + shown + ", loaded " + admob.AdLoaded);

GameObject garage = GameObject.Find("GARAGE(Clone)");
BikeGarage bikeGarage = garage.GetComponent<BikeGarage>();
// The bike enters the garage while only checkpoint 0 has been passed. The print reports whether
// the cut camera and the controls changed.
Scenes.Enter(garage, bike);
Say("Bike in the garage at checkpoint 0: ignored, cut camera on " + bikeGarage.CutCam.gameObject.activeSelf + ", controls on " + game.Ctlr.enabled);

Transform player = GameObject.Find("Player").transform;
AdPointToLine route = GameObject.Find("Route").GetComponent<AdPointToLine>();
IaWatcher watcher = GameObject.Find("IaWatcher").GetComponent<IaWatcher>();
List<GameObject> traffic = GameObject.Find("Traffic").GetComponent<DesactivateFAR>().AiCars;
PoliceIA police1 = GameObject.Find("CopTrigger1").GetComponent<LaunchCOP>().CopScript;
// Each zone is entered at most once: the zone is removed from this list as soon as it is entered.
var zones = new List<GameObject>(game.CheckPointList) { garage, GameObject.Find("CopTrigger1") };
string state = "";
while (!bikeGarage.CutCam.gameObject.activeSelf) {
	Vector3 to = arrow.target.position;
	bike.transform.LookAt(arrow.target);
	player.position = Vector3.MoveTowards(player.position, new Vector3(to.x, 0, to.z), 25 * 0.02f);
	Engine.Step(0.02f);
	string now = "police on [" + string.Join(", ", GameObject.FindGameObjectsWithTag("PoliceCAR").Select(c => c.name + (c.GetComponent<PoliceIA>().pursuitmode ? " chasing" : "")))
		+ "], count " + watcher.CurrentCarInChase + " | traffic on [" + Names(traffic) + "]";
	// The status line is printed only when it changes. The assignment inside the call stores the
	// new line.
	if (now != state) Say("t=" + Time.time.ToString("0.00") + " bike at " + bike.transform.position + " " + (state = now));
	// The loop iterates a copy because zones is changed inside it.
	foreach (GameObject zone in zones.ToArray()) {
		// Being within 3 units counts as inside a zone. Inactive zones are skipped, so a
		// checkpoint is not entered before it is switched on.
		if (!zone.activeInHierarchy || Vector3.Distance(zone.transform.position, bike.transform.position) > 3) continue;
		zones.Remove(zone);
		// pursuitmode is captured before the entry so the print can show the before and after
		// values.
		bool chasing = police1.pursuitmode;
		Scenes.Enter(zone, bike);
		if (zone.name == "CopTrigger1") Say("Bike in " + zone.name + ": Police1 chasing " + chasing + " -> " + police1.pursuitmode);
		if (zone.name.StartsWith("Spot")) {
			route.AddPoint(zone.transform);
			Transform map = GameObject.Find("MiniMap").transform;
			Say("Passed " + zone.name + ": on [" + Names(game.CheckPointList) + "], arrow on " + arrow.target.gameObject.name + " | route point " + (route.cp - 1) + " at " + route.line.GetPosition(route.cp - 1)
				+ " | minimap at " + map.position + " yaw " + map.eulerAngles.y.ToString("0.0") + ", bike yaw " + bike.transform.eulerAngles.y.ToString("0.0"));
		}
	}
}
Transform door = bikeGarage.GarageDoor.transform;
Say("Garage on the final checkpoint: " + string.Join(", ", bikeGarage.polices.Select(p => p.gameObject.name + " chasing " + p.pursuitmode)) + ", cut camera on " + bikeGarage.CutCam.gameObject.activeSelf
	+ ", game camera on " + bikeGarage.GameCamera.gameObject.activeSelf + ", rear view on " + bikeGarage.RearViewCam.enabled + ", Player drag " + player.GetComponent<Rigidbody>().drag + ", door at " + door.position);
Say("Game over: minimap on " + game.MiniMapCam.enabled + ", rear camera on " + game.RearCam.enabled + ", controls on " + game.Ctlr.enabled
	+ ", buttons interactable " + string.Join(", ", game.Ctlr.GetComponentsInChildren<Button>().Select(b => b.interactable)) + ", time scale " + Time.timeScale);
Scenes.Run(0.5f);
Say("Door at " + door.position + " 0.5 s later");
Scenes.Run(0.5f);
Say("Door at " + door.position + " 1 s later");

while (Vector3.Distance(police1.transform.position, garage.transform.position) > 3) Engine.Step(0.02f);
// The garage's BoxCollider is the "other", so the police car receives a collider tagged garage.
Scenes.Enter(police1.gameObject, garage);
Say("Police1 entered the garage: max speed " + police1.maxSpeed);
Console.Write("IaWatcher selected: ");
// The gizmo method prints through Debug.Log, so its text finishes the line started by
// Console.Write.
watcher.gameObject.SendMessage("OnDrawGizmosSelected");

static void Say(string line) { Console.WriteLine(line); }

static string Names(IEnumerable<GameObject> objects) {
	// Filters on activeSelf, not activeInHierarchy, so an object switched on under an inactive
	// parent is still listed.
	return string.Join(", ", objects.Where(g => g.activeSelf).Select(g => g.name));
}
