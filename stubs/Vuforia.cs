// A plain stand-in for Vuforia's tracker: the trackables it reports as tracked are those on
// active objects, which the host shows to the camera or takes away.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia {

	public class TrackerManager {
		public static readonly TrackerManager Instance = new TrackerManager ();
		public StateManager GetStateManager () { return new StateManager (); }
	}

	public class StateManager {
		public IEnumerable<TrackableBehaviour> GetActiveTrackableBehaviours () {
			return Engine.behaviours.FindAll (b => b is TrackableBehaviour && b.gameObject.activeInHierarchy).ConvertAll (b => (TrackableBehaviour) b);
		}
	}

	public class TrackableBehaviour : MonoBehaviour {
		public string TrackableName;
	}

	public class ImageTargetBehaviour : TrackableBehaviour {}
}
