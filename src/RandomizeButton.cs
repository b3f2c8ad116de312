/*
 * Gives the answer buttons a random layout once at start, unless S1Pack keeps the editor layout.
 */
using UnityEngine;
using System.Collections;

public class RandomizeButton : MonoBehaviour {


	public RectTransform[] btPosisi;
	public RectTransform[] BtArrow;

	public bool S1Pack = false;

	private Vector3[] tempRect = new Vector3 [4];

	void Start(){
	
if (S1Pack == false) {
			Shuffle (btPosisi);
		}
	}

	private void Shuffle(RectTransform[] arr){
		for (int i = arr.Length -1; i > 0; i--) {
			int rand = Random.Range (0,i);
			var temp = arr [i];
			arr [i] = arr [rand];
			arr [rand] = temp;
		}

		// Positions are read in shuffled order, then BtArrow[i] is moved to the i-th one at end of
		// frame.
		for (int i = 0; i < arr.Length; i++) {
			tempRect [i] = arr [i].localPosition;
		}

		StartCoroutine (BtRandomize());
	}

	IEnumerator BtRandomize(){
		yield return new WaitForEndOfFrame ();

		for (int i=(BtArrow.Length-1); i >= 0; i--){
			BtArrow [i].localPosition = tempRect [i];
		}
	}

}
