/*
 * Raises this object at moveSpeed units per second while canMove is true, until y reaches
 * maxHeight.
 */
using UnityEngine;

public class WaterController : MonoBehaviour {

	public bool canMove;
	public float maxHeight = 300;
	public float moveSpeed=0.1f;

	void Update () {
		if (canMove) {
			// The check comes before the step, so the last frame can lift y slightly past
			// maxHeight.
			if (this.transform.position.y < maxHeight) {
				float height = this.transform.position.y + (Time.deltaTime * moveSpeed);
				Vector3 pos = this.transform.position;
				pos.y = height;
				this.transform.position = pos;
			}
		}
	}
}
