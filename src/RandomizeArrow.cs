/*
 * Shuffles the order of the arrow images that GameTackleManager reads as the sequence to match. It
 * then lays them out in that order across fixed slots and slides their parent into view.
 */
using UnityEngine;
using System.Collections;

public class RandomizeArrow : MonoBehaviour {

	public RectTransform[] ArrowPos;
	public RectTransform[] ImgArrow;
	public RectTransform ParentImg;

	private Vector3[] tempRect = new Vector3 [4];

	// Use this for initialization
	void Awake () {
		// Slot positions are captured once, before any shuffle; tempRect has room for four.
		for(int i=0;i<ArrowPos.Length;i++) {
			tempRect [i] = ArrowPos [i].localPosition;
		}
	}

	void Start(){
			Shuffle (ImgArrow);
	}

	public void ReShuffle(){
			Shuffle (ImgArrow);
	}

	private void Shuffle(RectTransform[] arr){
		// Lifted to y 100 so the tween below can slide it down to -35.
		ParentImg.localPosition = new Vector3 (ParentImg.localPosition.x, 100, ParentImg.localPosition.z);
		for (int i = arr.Length -1; i > 0; i--) {
			int rand = Random.Range (0,i);
			var temp = arr [i];
			arr [i] = arr [rand];
			arr [rand] = temp;
		}

		StartCoroutine (ImgRandomize ());
	}

	IEnumerator ImgRandomize(){
		yield return new WaitForEndOfFrame ();

		// Restores the scale and alpha that MatchArrow changed and puts arrow i into slot i, so
		// the on-screen order equals the array order.
		for (int i=(ImgArrow.Length-1); i >= 0; i--){
			GameObject temp = ImgArrow [i].transform.GetChild(0).gameObject;
			LeanTween.scale (temp, new Vector3 (1, 1, 1), 0.1f);
			LeanTween.alpha (temp.GetComponent<RectTransform> (), 1, 0.1f);
			ImgArrow [i].localPosition = tempRect [i];
		}
			LeanTween.moveLocalY (ParentImg.gameObject, -35, 0.2f).setEase (LeanTweenType.easeInOutCubic).setDelay (0.1f);
				
	}

}
