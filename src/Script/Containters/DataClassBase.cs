/*
 * Base ScriptableObject asset type whose instances store a public integer data version, starting
 * at zero.
 */
using UnityEngine;

public class DataClassBase : ScriptableObject {
	public int DATA_VERSION = 0;
}
