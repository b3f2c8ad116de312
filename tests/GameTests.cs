/*
 * Each test builds a fresh Host scene, drives it with the typed commands that Main reads, and
 * checks the status line, the manager's fields and the console output. Console output goes to a
 * per-test StringWriter, so the Debug.Log lines for clips, sounds, analytics and LoadLevel become
 * things a test can assert. Waits are given in seconds and run as 0.02 s frames, so 3.1 s is 155
 * frames and 6.6 s is 330.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the example's own scene through its typed commands.
public class GameTests {

	/// <summary>
	/// xUnit makes a new instance for each test, so this writer holds one test's output.
	/// </summary>
	readonly StringWriter log = new StringWriter ();

	public GameTests () {
		Console.SetOut (log);
	}

	static float Bar () {
		return GameObject.Find ("IMGloadingIndicator").transform.localScale.x;
	}

	static void Win (Host h) {
		// Reads the order once, then presses each arrow from left to right.
		foreach (string tag in h.Arrows ()) h.Do ("press " + tag);
	}

	[Fact]
	public void FourPressesInTheShownOrderWinTheRound () {
		var h = new Host ("Belmeria_S1_Tackle");
		string[] before = h.Arrows ();
		Win (h);
		Assert.Equal ("100", h.manager.txt_score.text);
		Assert.Contains ("result BERHASIL", h.Do ("wait 3.1"));
		Assert.Contains ("sounds suaraBerhasil", log.ToString ());
		// Together with the 3.1 s this makes 6.6 s after the win, by which time the next round
		// shows 7.
		h.Do ("wait 3.5");
		Assert.Equal (5, h.manager.Kesempatan.kesempatanKe);
		Assert.Equal ("7", h.manager.txt_waktu.text);
		string[] after = h.Arrows ();
		// Every slot must show a different tag than before the win.
		Assert.All (Enumerable.Range (0, 4), i => Assert.NotEqual (before [i], after [i]));
	}

	[Fact]
	public void AWrongPressFailsTheRoundAndTakesNoMorePresses () {
		var h = new Host ("Belmeria_S1_Tackle");
		string[] shown = h.Arrows ();
		h.Do ("press " + shown [1]);
		// Chances drop only once, so this press after the failure is not counted.
		h.Do ("press " + shown [0]);
		Assert.Equal (4, h.manager.Kesempatan.kesempatanKe);
		Assert.Contains ("result GAGAL", h.Do ("wait 3.1"));
		h.Do ("wait 3.5");
		Assert.Equal ("6", h.manager.txt_waktu.text);
	}

	[Fact]
	public void ATimeoutFailsTheRound () {
		var h = new Host ("Belmeria_S1_Tackle");
		// At 6.9 s the round has not failed yet; 3.2 s more shows GAGAL and costs one chance.
		h.Do ("wait 6.9");
		Assert.Equal (5, h.manager.Kesempatan.kesempatanKe);
		Assert.Contains ("result GAGAL", h.Do ("wait 3.2"));
		Assert.Equal (4, h.manager.Kesempatan.kesempatanKe);
	}

	[Fact]
	public void FiveFailuresEndTheGameAndSendTheScore () {
		var h = new Host ("Belmeria_S1_Tackle");
		Win (h);
		h.Do ("wait 6.6");
		// After one win for 100 points, five rounds each lost by pressing the second arrow first
		// use up the chances.
		for (int i = 0; i < 5; i++) {
			h.Do ("press " + h.Arrows () [1]);
			h.Do ("wait 6.6");
		}
		string end = h.Do ("wait 5");
		Assert.Contains ("end 1.00 final 100 ", end);
		Assert.Contains ("Analytics finalScore [score, 100]", log.ToString ());
		// Five more seconds change nothing before the '|'; the Player1 part is not compared.
		Assert.Equal (end.Split ('|') [0], h.Do ("wait 5").Split ('|') [0]);
	}

	[Fact]
	public void PauseHoldsTheCountdownAndTheBarUntilResume () {
		var h = new Host ("Belmeria_S1_Tackle");
		h.Do ("wait 1");
		h.Do ("pause");
		float bar = Bar ();
		h.Do ("wait 2");
		Assert.Equal ("6", h.manager.txt_waktu.text);
		Assert.Equal (bar, Bar ());
		h.Do ("resume");
		h.Do ("wait 1");
		Assert.Equal ("5", h.manager.txt_waktu.text);
		Assert.True (Bar () > bar);
	}

	[Fact]
	public void MenuLoadsLevelZero () {
		new Host ("Belmeria_S1_Tackle").Do ("menu");
		Assert.Contains ("LoadLevel 0", log.ToString ());
	}

	[Fact]
	public void TheDoublePackUsesTimerAwalForEveryRound () {
		var h = new Host ("Belmeria_S1_Tackle", false, 4);
		Assert.Equal ("4", h.manager.txt_waktu.text);
		h.Do ("wait 4");
		Assert.Equal (4, h.manager.Kesempatan.kesempatanKe);
		h.Do ("wait 6.6");
		// The round after the failure starts again from 4.
		Assert.Equal ("4", h.manager.txt_waktu.text);
	}

	[Theory]
	[InlineData ("Belmeria_S2_Tackle", "Dribbling_Gagal")]
	[InlineData ("Belmeria_S1_Dribbling", "Dribbling_Berhasil")]
	public void ASuccessPlaysTheDribbleClipOfTheScene (string scene, string clip) {
		var h = new Host (scene);
		Win (h);
		h.Do ("wait 0.6");
		Assert.Contains ("Player1 plays " + clip, log.ToString ());
	}

	[Fact]
	public void ButtonsMoveToTheGivenPositionsExceptInTheS1Pack () {
		var shuffled = new Host ("Belmeria_S1_Tackle").buttons.Select (b => b.transform.localPosition.x).ToArray ();
		Assert.Equal (new float[] { 0, 100, 200, 300 }, shuffled.OrderBy (x => x));
		Assert.All (Enumerable.Range (0, 4), i => Assert.NotEqual (100 * i, shuffled [i]));
		var kept = new Host ("Belmeria_S1_Tackle", true).buttons.Select (b => b.transform.localPosition.x);
		Assert.Equal (new float[] { 0, 100, 200, 300 }, kept);
	}

	[Fact]
	public void Player1MovesOnlyWhileIsMoveIsSet () {
		var h = new Host ("Belmeria_S1_Tackle");
		var rb = h.player1.GetComponent<Rigidbody2D> ();
		float x = rb.position.x;
		h.Do ("wait 1");
		// One second is 50 frames, and the expected move is 0.02 a frame.
		Assert.Equal (x + 50 * 0.02f, rb.position.x, 3);
		h.player1.GetComponent<Player1_tackle> ().IsMove = false;
		x = rb.position.x;
		h.Do ("wait 1");
		Assert.Equal (x, rb.position.x);
	}

	[Fact]
	public void AClickJumpsOnceForEachContact () {
		var h = new Host ("Belmeria_S1_Tackle");
		h.Do ("click");
		h.Do ("wait 0.02");
		// Without a contact first, the click left the velocity at 0.
		Assert.Contains ("velocity (0.00, 0.00)", h.Do ("contact"));
		h.Do ("click");
		Assert.Contains ("velocity (0.00, 0.50)", h.Do ("wait 0.02"));
		h.Do ("click");
		// A second click without a new contact adds nothing.
		Assert.Contains ("velocity (0.00, 0.50)", h.Do ("wait 0.02"));
		// A click in a frame with no physics step jumps at the next step.
		h.Do ("contact");
		// With 0.01 s frames, the Step that takes the click runs no FixedUpdate; the next Host's
		// Engine.Reset puts 0.02 back.
		Time.deltaTime = 0.01f;
		h.Do ("click");
		Assert.Contains ("velocity (0.00, 1.00)", h.Do ("wait 0.01"));
	}

	[Fact]
	public void ATriggerMakesEachPlayerLogTheOther () {
		new Host ("Belmeria_S1_Tackle").Do ("trigger");
		string nl = Environment.NewLine;
		// Player1 is sent the trigger first, so the line naming Player2 comes first.
		Assert.Equal ("Player2" + nl + "Player1" + nl, log.ToString ());
	}

	[Fact]
	public void TrackedMarkersAreKeptInPlayerPrefs () {
		var h = new Host ("markers");
		Assert.Equal ("SetMarker0 cube SetMarker1 - SetMarker2 -", h.Do ("marker cube on"));
		h.Do ("marker cube off");
		h.Do ("marker poster1 on");
		// Going by these expectations, cube stays in SetMarker0 after it is hidden, while a hidden
		// poster's key goes back to "-".
		Assert.Equal ("SetMarker0 cube SetMarker1 poster1 SetMarker2 poster2", h.Do ("marker poster2 on"));
		Assert.Equal ("SetMarker0 cube SetMarker1 poster1 SetMarker2 -", h.Do ("marker poster2 off"));
		Assert.Equal ("SetMarker0 cube SetMarker1 - SetMarker2 -", h.Do ("marker poster1 off"));
	}
}
