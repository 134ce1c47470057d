/*
 * Declares a Unity component with no members, attachable to GameObjects.
 */
using UnityEngine;

public class UIRankingPanel : MonoBehaviour {
}
