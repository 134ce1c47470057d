/*
 * Plain data holder for one character's settings, with get/set properties and no logic or
 * validation: unlock type, target and state, life count, speeds, colors, collider sizes, drop rate
 * and scene references.
 */
using UnityEngine;

public class NinjaInfo
{
	public string ObjectName { get; set; }
	public GameObject ListObject { get; set; }
	public UnlockType Type { get; set; }
	public int Target { get; set; }
	public bool IsUnlocked { get; set; }
	public int MaxPlayerLife { get; set; }
	public Color TrailColor { get; set; }
	public RuntimeAnimatorController AnimatorObject { get; set; }
	public GameObject LockObject { get; set; }
	public string PlayerLifeSpriteName { get; set;}
	public Color ResultColorFront { get; set; }
	public Color ResultColorBack { get; set; }
	public float InitialSpeed { get; set; }
	public float MaxSpeed { get; set; }
	public float[] ColliderSizes { get; set; }
	public int ItemDropRate { get; set; }
}
