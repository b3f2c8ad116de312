// The host's part that Unity's scene and player would do: it builds a scene in code, steps frames
// of 0.02 s and turns typed commands into clicks and contacts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Host runs one scene at a time: the constructor resets the Engine and builds the scene, Do
/// applies one command and steps frames, and Status reads the outcome back as one line.
/// </summary>
public class Host {

	/// <summary>
	/// A tag's index is also the index of its button, slot and arrow, and each starts at x = 100 ×
	/// index, so RIGHT starts at x 300.
	/// </summary>
	public static readonly string[] Tags = { "UP", "DOWN", "LEFT", "RIGHT" };

	public GameTackleManager manager;
	public Button[] buttons = new Button[Tags.Length];
	public GameObject player1, player2;
	TrackableBehaviour[] trackables;

	// The scene "markers" holds the marker list; any other name is the arrow game's scene. A
	// timerAwal above 0 makes it the double pack.
	public Host (string scene, bool s1Pack = false, float timerAwal = 0) {
		// Drops the objects, behaviours and coroutines of an earlier Host, so hosts made one after
		// another, as the tests do, don't step each other's scripts. PlayerPrefs is not cleared.
		Engine.Reset ();
		// Set before any object exists, so a script that reads it during the first Step sees this
		// scene.
		Application.loadedLevelName = scene;
		if (scene == "markers") {
			new GameObject ("ARCamera").AddComponent<TrackableList> ();
			// Marker leaves each object inactive, so nothing counts as tracked until a "marker
			// NAME on" command.
			trackables = new[] { Marker<TrackableBehaviour> ("cube"), Marker<ImageTargetBehaviour> ("poster1"), Marker<ImageTargetBehaviour> ("poster2") };
		} else {
			BuildArrowGame (s1Pack, timerAwal);
		}
		// Awake and Start run only inside a Step, so this frame makes the first Status reflect
		// them; the clock moves to 0.02 s.
		Engine.Step ();
	}

	/// <summary>
	/// Each object made here gets a RectTransform, which the casts in BuildArrowGame rely on.
	/// </summary>
	static GameObject Ui (string name, Transform parent, float x) {
		var go = new GameObject (name, true);
		if (parent != null) go.transform.SetParent (parent);
		go.transform.localPosition = new Vector3 (x, 0, 0);
		return go;
	}

	static TrackableBehaviour Marker<T> (string name) where T : TrackableBehaviour, new () {
		var go = new GameObject (name);
		go.SetActive (false);
		T t = go.AddComponent<T> ();
		t.TrackableName = name;
		return t;
	}

	void BuildArrowGame (bool s1Pack, float timerAwal) {
		new GameObject ("Main Camera").AddComponent<UnityAnalyticsIntegration> ();
		// The loading bar starts at x scale 0; Status reports that x scale as "bar".
		Ui ("IMGloadingIndicator", null, 0).transform.localScale = new Vector3 (0, 1, 1);
		Transform panel = Ui ("PanelButton", null, 0).transform;
		GameObject parentImg = Ui ("ParentImg", null, 0);
		var rArrow = parentImg.AddComponent<RandomizeArrow> ();
		rArrow.ParentImg = (RectTransform) parentImg.transform;
		rArrow.ArrowPos = new RectTransform[Tags.Length];
		rArrow.ImgArrow = new RectTransform[Tags.Length];
		var rButton = panel.gameObject.AddComponent<RandomizeButton> ();
		rButton.S1Pack = s1Pack;
		rButton.btPosisi = new RectTransform[Tags.Length];
		for (int i = 0; i < Tags.Length; i++) {
			GameObject b = Ui ("Button" + Tags [i], panel, 100 * i);
			b.tag = Tags [i];
			buttons [i] = b.AddComponent<Button> ();
			rButton.btPosisi [i] = (RectTransform) b.transform;
			rArrow.ArrowPos [i] = (RectTransform) Ui ("Slot" + i, parentImg.transform, 100 * i).transform;
			GameObject a = Ui ("Arrow" + Tags [i], parentImg.transform, 100 * i);
			a.tag = Tags [i];
			Ui ("Glow", a.transform, 0);
			rArrow.ImgArrow [i] = (RectTransform) a.transform;
		}
		// Clone is shallow: both arrays hold the same four RectTransforms, but reordering one
		// array leaves the other's order unchanged.
		rButton.BtArrow = (RectTransform[]) rButton.btPosisi.Clone ();

		var hasil = new GameObject ("BERHASILatauGAGAL");
		// Child 0 must be BERHASIL and child 1 GAGAL, since Status reads them by index; both start
		// inactive, so the result reads "-".
		foreach (string name in new[] { "BERHASIL", "GAGAL" }) {
			var child = new GameObject (name);
			child.transform.SetParent (hasil.transform);
			child.AddComponent<Animator> ();
			child.SetActive (false);
		}
		GameObject end = Ui ("EndGame", null, 0);
		// Starts at scale 0; Status reports its x scale as "end".
		end.transform.localScale = new Vector3 (0, 0, 0);
		Ui ("SKOR_AKHIR", end.transform, 0).AddComponent<Text> ();

		player1 = new GameObject ("Player1");
		player2 = new GameObject ("Player2");
		var go = new GameObject ("GameTackleManager");
		go.AddComponent<AudioSource> ();
		manager = go.AddComponent<GameTackleManager> ();
		manager.rArrow = rArrow;
		manager.rButton = rButton;
		manager.animDRIBBLING = player1.AddComponent<Animator> ();
		manager.animTACKLE = player2.AddComponent<Animator> ();
		manager.Kesempatan = go.AddComponent<Kesempatan5> ();
		manager.txt_score = Ui ("Score", null, 0).AddComponent<Text> ();
		manager.txt_waktu = Ui ("Waktu", null, 0).AddComponent<Text> ();
		manager.BERHASILatauGAGAL = hasil;
		manager.suaraBerhasil = new AudioClip { name = "suaraBerhasil" };
		manager.suaraGagal = new AudioClip { name = "suaraGagal" };
		// For example, timerAwal 4 turns the double pack on, and the default 0 leaves it off.
		manager.isDoublePack = timerAwal > 0;
		manager.timerAwal = timerAwal;

		player1.AddComponent<Rigidbody2D> ();
		player1.AddComponent<Collider2D> ();
		player1.AddComponent<Player1_tackle> ().velocity = new Vector2 (1, 0);
		player2.AddComponent<Collider2D> ();
		player2.AddComponent<Player2_tackle> ();
		var setting = new GameObject ("SettingTackle").AddComponent<SettingTackle> ();
		setting.Player1 = player1;
		setting.Player2 = player2;
	}

	// The arrows' tags from the left slot to the right one.
	public string[] Arrows () {
		// Ordering by current x gives the shown order: arrows UP, DOWN, LEFT, RIGHT at x 200, 0,
		// 300, 100 read DOWN, RIGHT, UP, LEFT.
		return manager.rArrow.ImgArrow.OrderBy (a => a.localPosition.x).Select (a => a.tag).ToArray ();
	}

	/// <summary>
	/// The first word picks the action and the rest are its arguments; an unknown word just steps
	/// one frame.
	/// </summary>
	public string Do (string command) {
		string[] w = command.Split (' ');
		int frames = 1;
		switch (w [0]) {
		case "press":
			// A disabled Button takes no click.
			foreach (Button b in buttons) {
				// Tags are unique, so at most one button matches.
				if (b.tag == w [1] && b.enabled) manager.MatchArrow (b.gameObject);
			}
			break;
		// Seconds become whole frames of the current deltaTime: "wait 3.1" at 0.02 s is 155
		// frames, and a wait under half a frame steps none.
		case "wait": frames = (int) Math.Round (float.Parse (w [1]) / Time.deltaTime); break;
		case "pause": manager.Pause (); break;
		case "resume": manager.Resume (); break;
		case "menu": manager.BackMainMenu (); break;
		// Engine.Step clears the flag at the end of each frame, so only the first stepped frame
		// sees the click.
		case "click": Input.mouseDown = true; break;
		// Only Player1's scripts get the contact, and the Collision2D carries no data.
		case "contact": player1.SendMessage ("OnCollisionStay2D", new Collision2D ()); break;
		case "trigger":
			player1.SendMessage ("OnTriggerEnter2D", player2.GetComponent<Collider2D> ());
			player2.SendMessage ("OnTriggerEnter2D", player1.GetComponent<Collider2D> ());
			break;
		case "marker":
			foreach (var t in trackables) {
				// Any word but "on" hides the marker.
				if (t.TrackableName == w [1]) t.gameObject.SetActive (w [2] == "on");
			}
			break;
		}
		// The frames run after the command, so the returned status already shows its effect.
		for (; frames > 0; frames--) Engine.Step ();
		return Status ();
	}

	public string Status () {
		// No manager means the markers scene; a key never set shows as empty.
		if (manager == null) {
			return string.Join (" ", new[] { "SetMarker0", "SetMarker1", "SetMarker2" }.Select (k => k + " " + PlayerPrefs.GetString (k)));
		}
		Transform hasil = manager.BERHASILatauGAGAL.transform;
		// If both children were active, BERHASIL would win; neither gives "-".
		string result = hasil.GetChild (0).gameObject.activeSelf ? "BERHASIL" : hasil.GetChild (1).gameObject.activeSelf ? "GAGAL" : "-";
		var rb = player1.GetComponent<Rigidbody2D> ();
		return string.Format ("time {0} score {1} arrows {2} chances {3} result {4} bar {5:0.00} end {6:0.00} final {7} | Player1 at {8} velocity {9}",
			manager.txt_waktu.text, manager.txt_score.text, string.Join (",", Arrows ()), manager.Kesempatan.kesempatanKe, result,
			GameObject.Find ("IMGloadingIndicator").transform.localScale.x, GameObject.Find ("EndGame").transform.localScale.x,
			GameObject.Find ("SKOR_AKHIR").GetComponent<Text> ().text, rb.position, rb.velocity);
	}

	// dotnet run --project example -- [SCENE] [s1] [double SECONDS]
	static void Main (string[] args) {
		// "s1" and "double" count only after the first argument, so neither becomes the scene;
		// "Belmeria_S1_Tackle double 4" gives timerAwal 4.
		int d = Array.IndexOf (args, "double");
		var host = new Host (args.Length > 0 ? args [0] : "Belmeria_S1_Tackle", Array.IndexOf (args, "s1") > 0, d > 0 ? float.Parse (args [d + 1]) : 0);
		Console.WriteLine (host.Status ());
		for (string line; (line = Console.ReadLine ()) != null;) Console.WriteLine (host.Do (line));
	}
}
