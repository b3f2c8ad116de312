/*
 * Each frame lists the Vuforia trackables being tracked and stores their names in PlayerPrefs
 * under SetMarker keys numbered by how many image targets have been counted so far.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // "using" statements must be at the top of the script
using Vuforia;

public class TrackableList : MonoBehaviour {

	string nameMarker;

	void Update () {
				
		StateManager sm = TrackerManager.Instance.GetStateManager();
		
		IEnumerable<TrackableBehaviour> tbs = sm.GetActiveTrackableBehaviours();
		Debug.Log ("List of trackables currently active (tracked): ");

		int trackingMarkers = 0;
		foreach (TrackableBehaviour tb in tbs) {
			Debug.Log("Trackable: " + tb.TrackableName);
			nameMarker = tb.TrackableName;
			if (tb is ImageTargetBehaviour) {
				trackingMarkers += 1;
			} 
			PlayerPrefs.SetString ("SetMarker"+trackingMarkers,nameMarker);
		}

		// With one image target SetMarker2 is cleared to "-", and with none both keys are. For
		// example, targets A then B give SetMarker1 A and SetMarker2 B.
		if (trackingMarkers == 1) {
			PlayerPrefs.SetString ("SetMarker1",nameMarker);
			PlayerPrefs.SetString ("SetMarker2","-");
		} else if (trackingMarkers == 0) {
			PlayerPrefs.SetString ("SetMarker1","-");
			PlayerPrefs.SetString ("SetMarker2","-");
		}
		
		Debug.Log ("Found " + trackingMarkers + " image targets in curent frame " + nameMarker);

}
}
