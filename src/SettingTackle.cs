using UnityEngine;

/// <summary>
/// Holds references to both players and has no behaviour of its own.
/// </summary>
public class SettingTackle : MonoBehaviour {

	public GameObject Player1;
	public GameObject Player2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
