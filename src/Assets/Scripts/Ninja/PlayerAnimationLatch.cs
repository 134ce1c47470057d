/*
 * Captures local rotation when enabled and restores it every LateUpdate, overriding rotation
 * changes made earlier in that frame.
 */
using UnityEngine;

public class PlayerAnimationLatch : MonoBehaviour {

	private Quaternion latchRotation;

	private void OnEnable(){
		latchRotation = transform.localRotation;
	}

	private void LateUpdate () {
		transform.localRotation = latchRotation;
	}
}
