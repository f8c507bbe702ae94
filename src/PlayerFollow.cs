using UnityEngine;

/// <summary>
/// Keeps the camera on its target, which ArrowController may point elsewhere for a while.
/// </summary>
public class PlayerFollow : MonoBehaviour {

	public Transform target;

	// Followed after every Update, so the camera sees where the target ended the frame.
	void LateUpdate () {
		transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
	}
}
