/*
 * Writes GameController's Score into the attached TextMesh, and does nothing while
 * GameController.I is null.
 */
using System;
using UnityEngine;

public class InGameScore : Singleton<InGameScore> {
  [NonSerialized]
  public Vector3 PositionOffset = new Vector3(0f, 4f, 0f);

  public void UpdateScore() {
    // GameController が null の場合があるため
    if (GameController.I != null) {
      GetComponent<TextMesh>().text = GameController.I.Score.ToString();
    }
  }
}
