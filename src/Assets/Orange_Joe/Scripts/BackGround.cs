/*
 * Init only renames the attached game object to BackGround.
 */
using UnityEngine;

public class BackGround : MonoBehaviour {

	public void Init()
	{
		name = "BackGround";

	}
			
}
