/*
 * Base for states run by StateManager: subclasses override OnEnter and OnExit, and waitAndRun is a
 * coroutine that runs an action after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class State<T> : MonoBehaviour
{
	private T mOwner;

	public virtual void OnEnter ()
	{
	}

	public virtual void OnExit ()
	{
	}

	public T Owner
	{
		get { return mOwner; }
		set { mOwner = value; }
	}
	
	protected IEnumerator waitAndRun(float seconds, System.Action action)
	{
		yield return new WaitForSeconds(seconds);
		action ();
	}
}
