using UnityEngine;

/// <summary>
/// Moves at a constant velocity while IsMove is set. A click while grounded adds an upward impulse.
/// </summary>
public class Player1_tackle : MonoBehaviour {

	Animator animator;
	Rigidbody2D rb2D;

	bool isGrounded;
	// A click is kept until the next physics step, which may come in a later frame.
	bool clicked;

	public Vector2 velocity;
	public bool IsMove = true;

	public float jumpSpeed = 0.5f;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		rb2D = GetComponent<Rigidbody2D> ();
	}
	
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			clicked = true;
		}
	}

	void FixedUpdate () {

		if (IsMove) {
			rb2D.MovePosition (rb2D.position + velocity * Time.fixedDeltaTime);
		}

		if (clicked && isGrounded) {
			Debug.Log ("jump");
			// Cleared at once, so each contact allows one impulse.
			isGrounded = false;
			rb2D.AddForce (jumpSpeed * Vector2.up, ForceMode2D.Impulse);
			Debug.Log (isGrounded);
		}
		clicked = false;
	}

	void OnTriggerEnter2D(Collider2D other){
		print (other.gameObject.name);
	}

	void OnCollisionStay2D(Collision2D coll) {
		// Any collision counts as ground, not only the floor.
		isGrounded = true;
	}

}
