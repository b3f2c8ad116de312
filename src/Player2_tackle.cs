using UnityEngine;

public class Player2_tackle : MonoBehaviour {

	Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Logs the name of any trigger this object enters.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		print (other.gameObject.name);
	}

}
