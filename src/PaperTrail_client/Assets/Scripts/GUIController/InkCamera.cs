/*
 * Each LateUpdate, follows the game camera's x while keeping its own y and z.
 */
using UnityEngine;

public class InkCamera : MonoBehaviour {
  public Camera GameCamera;

  private void LateUpdate() {
    transform.position =
      new Vector3(GameCamera.transform.position.x, transform.position.y,
                  transform.position.z);
  }
}
