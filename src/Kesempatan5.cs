using UnityEngine;

/// <summary>
/// The five chances. A failure takes one and a success keeps them.
/// </summary>
public class Kesempatan5 : MonoBehaviour {

	public int kesempatanKe = 5;

	public void FailOrSucess (bool berhasil) {
		if (berhasil == false) {
			kesempatanKe -= 1;
		}
	}
}
