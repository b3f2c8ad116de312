/*
 * Runs a timed arrow-matching round: the player must press the buttons in the order the shuffled
 * arrow images show before a countdown ends. Each press goes to MatchArrow, which counts hits.
 * Four matches, any mismatch or a timeout starts BerhasilGagal, which reports the result to
 * Kesempatan, plays the animations and sound, then chains into ReshuffleArrow. That coroutine sets
 * the next countdown from the remaining chances, or shows the end screen and sends the score when
 * none remain. The gameBerjalan flag keeps Update from starting a second result while one is
 * playing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameTackleManager : MonoBehaviour {

	UnityAnalyticsIntegration Uanalyt;

	public RandomizeArrow rArrow;

	public RandomizeButton rButton;

	public Animator animDRIBBLING, animTACKLE;

	public Kesempatan5 Kesempatan;

	public Text txt_score, txt_waktu;

	public Sprite[] spr;

	public GameObject BERHASILatauGAGAL;

	public AudioClip suaraBerhasil, suaraGagal;

	/// <summary>
	/// matchClick is the index of the next expected arrow in rArrow.ImgArrow; skorHit counts
	/// correct presses in the current round; skor is the on-screen total, raised by 100 per won
	/// round.
	/// </summary>
	int matchClick, skorHit, skor;
	
	float timer;

	public float timerAwal;

	public bool isDoublePack;

	public string namaScene;

	/// <summary>
	/// gameBerjalan gates the countdown and the timeout check; pause freezes the countdown while
	/// true.
	/// </summary>
	bool gameBerjalan, pause;

	// Use this for initialization
	void Start () {

		Uanalyt = GameObject.Find ("Main Camera").GetComponent<UnityAnalyticsIntegration> ();

		// Without the double pack the first round lasts 7 seconds, the same value ReshuffleArrow
		// gives when five chances remain.
		if (isDoublePack == false) {
			timer = 7;
		} else {
			timer = timerAwal;
		}

		namaScene = Application.loadedLevelName;

		gameBerjalan = true;

		// The loading indicator grows to full scale over exactly the round length, so it acts as a
		// visual timer.
		LeanTween.scale (GameObject.Find ("IMGloadingIndicator"), new Vector3 (1, 1, 1), timer);
	}
	
	// Update is called once per frame
	void Update () {

		txt_score.text = "" + skor;	

		if (gameBerjalan) {
			if (pause == false) {
				timer -= Time.deltaTime;
			} else {
				// Called every frame while paused; only Resume restarts the tween.
				LeanTween.pause (GameObject.Find ("IMGloadingIndicator"));

			}

			// Format "0" rounds, so 0.4 seconds left already shows "0" while the round is still
			// running.
			txt_waktu.text = timer.ToString ("0");

			if (timer <= 0) {
				gameBerjalan = false;
				// Argument 1 selects the failure branch; gameBerjalan is cleared first so this
				// fires only once.
				StartCoroutine (BerhasilGagal (1));
			}
		}

	}




	public void MatchArrow(GameObject go){
		// Buttons and arrow images are matched by tag; the arrow expected now is the one at
		// matchClick in the shuffled array.
		if (go.tag == rArrow.ImgArrow [matchClick].tag) {
			print ("Match Arrow " + rArrow.ImgArrow[matchClick].name);
			GameObject temp = rArrow.ImgArrow [matchClick].transform.GetChild(0).gameObject;
			// Grows and fades the matched arrow's child image; RandomizeArrow restores its scale
			// and alpha on the next shuffle.
			LeanTween.scale (temp, new Vector3 (1.5f, 1.5f, 1.5f), 0.4f);
			LeanTween.alpha (temp.GetComponent<RectTransform> (), 0, 0.2f).setDelay(0.2f);
			skorHit += 1;
			// A round is won after four correct presses, e.g. all four arrows pressed in order
			// take skor from 0 to 100.
			if (skorHit == 4) {
				gameBerjalan = false;
				skorHit = 0;
				skor += 100;
				StartCoroutine (BerhasilGagal (0));
				}
		} else {
			print ("...Not Match..." + rArrow.ImgArrow[matchClick].name);
			gameBerjalan = false;
			StartCoroutine (BerhasilGagal (1));
		}
		// Advances even on a mismatch, so the index stays in step with the number of presses.
		matchClick += 1;

		// Once every arrow has been pressed, the four PanelButton children stop reacting until
		// ReshuffleArrow enables them again.
		if (matchClick == rArrow.ImgArrow.Length) {
			GameObject.Find ("PanelButton").transform.GetChild (0).GetComponent<Button> ().enabled = false;
			GameObject.Find ("PanelButton").transform.GetChild (1).GetComponent<Button> ().enabled = false;
			GameObject.Find ("PanelButton").transform.GetChild (2).GetComponent<Button> ().enabled = false;
			GameObject.Find ("PanelButton").transform.GetChild (3).GetComponent<Button> ().enabled = false;
		}

	}



	/// <summary>
	/// i is 0 for a won round and 1 for a lost one; the branches differ in the result reported, the
	/// animation clip, the sound and which BERHASILatauGAGAL child is shown.
	/// </summary>
	IEnumerator BerhasilGagal(int i){

		LeanTween.pause (GameObject.Find ("IMGloadingIndicator"));
		GameObject.Find ("PanelButton").transform.GetChild (0).GetComponent<Button> ().enabled = false;
		GameObject.Find ("PanelButton").transform.GetChild (1).GetComponent<Button> ().enabled = false;
		GameObject.Find ("PanelButton").transform.GetChild (2).GetComponent<Button> ().enabled = false;
		GameObject.Find ("PanelButton").transform.GetChild (3).GetComponent<Button> ().enabled = false;

		if (i == 0) {
			Kesempatan.FailOrSucess (true);
			yield return new WaitForSeconds (0.5f);
			animDRIBBLING.enabled = true;
			// In tackle scenes a win means the dribbler fails, so the dribbling animator plays its
			// failure clip on success; dribbling scenes play the success clip.
			if (namaScene == "Belmeria_S1_Tackle" || namaScene == "Belmeria_S2_Tackle") {
				animDRIBBLING.SetBool ("Gagal", true);
				animDRIBBLING.Play ("Dribbling_Gagal", -1, 0f);
			} else if (namaScene == "Belmeria_S1_Dribbling" || namaScene == "Belmeria_S2_Dribbling") {
				animDRIBBLING.SetBool ("Berhasil", true);
				animDRIBBLING.Play ("Dribbling_Berhasil", -1, 0f);
			}
			animTACKLE.enabled = true;
			animTACKLE.Play ("Tackle", -1, 0f);
			yield return new WaitForSeconds (1.5f);
			GetComponent<AudioSource> ().PlayOneShot (suaraBerhasil);
			yield return new WaitForSeconds (1f);
			BERHASILatauGAGAL.transform.GetChild (0).gameObject.SetActive (true);
			BERHASILatauGAGAL.transform.GetChild (0).gameObject.GetComponent<Animator> ().Play ("GoalFailed", -1, 0);
		} else {
			Kesempatan.FailOrSucess (false);
			yield return new WaitForSeconds (0.5f);
			animDRIBBLING.enabled = true;
			if (namaScene == "Belmeria_S1_Tackle" || namaScene == "Belmeria_S2_Tackle") {
				animDRIBBLING.SetBool ("Berhasil", true);
				animDRIBBLING.Play ("Dribbling_Berhasil", -1, 0f);
			} else if (namaScene == "Belmeria_S1_Dribbling" || namaScene == "Belmeria_S2_Dribbling") {
				animDRIBBLING.SetBool ("Gagal",true);
				animDRIBBLING.Play ("Dribbling_Gagal", -1, 0f);
			}
			animTACKLE.enabled = true;
			animTACKLE.Play ("Tackle", -1, 0f);
			yield return new WaitForSeconds (1.5f);
			GetComponent<AudioSource> ().PlayOneShot (suaraGagal);
			yield return new WaitForSeconds (1f);
			BERHASILatauGAGAL.transform.GetChild (1).gameObject.SetActive (true);
			BERHASILatauGAGAL.transform.GetChild (1).gameObject.GetComponent<Animator> ().Play ("GoalFailed", -1, 0);
		}
		// Both flags are cleared so the next result's SetBool starts from a clean state.
		animDRIBBLING.SetBool ("Berhasil", false);
		animDRIBBLING.SetBool ("Gagal", false);
		// The total wait before reshuffling is 0.5 + 1.5 + 1 + 2.5 = 5.5 seconds.
		yield return new WaitForSeconds (2.5f);
		StartCoroutine (ReshuffleArrow ());
	}

	IEnumerator ReshuffleArrow(){

		// With the double pack every round uses timerAwal; otherwise the time shrinks with the
		// remaining chances, from 7 seconds at five down to 3 at one.
		if (isDoublePack == true) {timer = timerAwal;}

		if (Kesempatan.kesempatanKe == 5) {
			if (isDoublePack == false) {timer = 7;}
		} else if (Kesempatan.kesempatanKe == 4) {
			if (isDoublePack == false) {timer = 6;}
		} else if (Kesempatan.kesempatanKe == 3) {
			if (isDoublePack == false) {timer = 5;}
		}  else if (Kesempatan.kesempatanKe == 2) {
			if (isDoublePack == false) {timer = 4;}
		}  else if (Kesempatan.kesempatanKe == 1) {
			if (isDoublePack == false) {timer = 3;}
		}  else if (Kesempatan.kesempatanKe == 0) {
			// No chances left: show the end panel and the final score, and send the score to
			// analytics.
			gameBerjalan = false;
			LeanTween.scale (GameObject.Find ("EndGame"), new Vector3 (1, 1, 1), 0.5f).setEase(LeanTweenType.easeInOutSine);
			GameObject.Find ("SKOR_AKHIR").GetComponent<Text> ().text = "" + skor;

			Uanalyt.finalScore = skor;
			Uanalyt.SendScore ();

			// This also stops the running coroutine once it yields below, so the buttons and
			// countdown are not restarted.
			StopAllCoroutines ();
		
		}

		yield return new WaitForEndOfFrame ();

		LeanTween.cancel (GameObject.Find ("IMGloadingIndicator"));
		// The indicator is reset to zero width before its new tween starts.
		GameObject.Find ("IMGloadingIndicator").transform.localScale = new Vector3 (0, 1, 1);
		GameObject.Find ("PanelButton").transform.GetChild (0).GetComponent<Button> ().enabled = true;
		GameObject.Find ("PanelButton").transform.GetChild (1).GetComponent<Button> ().enabled = true;
		GameObject.Find ("PanelButton").transform.GetChild (2).GetComponent<Button> ().enabled = true;
		GameObject.Find ("PanelButton").transform.GetChild (3).GetComponent<Button> ().enabled = true;
		// Disabling the animators freezes the characters until the next result enables them again.
		animDRIBBLING.enabled = false;
		animTACKLE.enabled = false;
		yield return new WaitForSeconds (1f);
		BERHASILatauGAGAL.transform.GetChild (0).gameObject.SetActive (false);
		BERHASILatauGAGAL.transform.GetChild (1).gameObject.SetActive (false);
		LeanTween.scale (GameObject.Find ("IMGloadingIndicator"), new Vector3 (1, 1, 1), timer);
		// The countdown stays held through the one-second wait above; the hit counters reset here
		// so MatchArrow starts again from the first arrow of the new order.
		gameBerjalan = true;
		matchClick = 0;
		skorHit = 0;
		rArrow.ReShuffle ();

	}

	public void BackMainMenu(){
		Application.LoadLevel (0);
	}

	/// <summary>
	/// Only sets the flag; Update stops the countdown and pauses the indicator tween while it is
	/// set.
	/// </summary>
	public void Pause(){
		pause = true;
	}

	public void Resume(){
		pause = false;
		LeanTween.resume (GameObject.Find ("IMGloadingIndicator"));
	}
}
