using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Sends the final score as a custom analytics event.
/// </summary>
public class UnityAnalyticsIntegration : MonoBehaviour {

	public int finalScore;

	public void SendScore () {
		Analytics.CustomEvent ("finalScore", new Dictionary<string, object> {
			{ "score", finalScore }
		});
	}
}
