/*
 * Keeps one State component per key on the owner's object and switches between them: OnExit on the
 * current state, then OnEnter on the new one, with only the active state enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateManager<T_NUMBER, T_OWNER> where T_OWNER : MonoBehaviour
{	
	private T_NUMBER mCurrentStateNo;
	private T_NUMBER mPrevStateNo;
	
	private Dictionary<T_NUMBER, State<T_OWNER>> mStateList = new Dictionary<T_NUMBER, State<T_OWNER>>();
	
	public void AddState(T_NUMBER state_no, System.Type type, T_OWNER owner)
	{
		// A type not derived from State<T_OWNER> makes the cast null; the component stays attached
		// but is not registered.
		State<T_OWNER> instance = owner.gameObject.AddComponent(type) as State<T_OWNER>;
		if (instance == null)
		{
			Debug.LogError("State is Null!!!");
			return;
		}
		instance.Owner = owner;
		instance.enabled = false;
		// Dictionary.Add throws on a duplicate key, so each key can be added once.
		mStateList.Add(state_no, instance);
			
	}

	private bool m_FirstTransition = true;
	public void Change(T_NUMBER state_no)
	{
		// Before the first change mCurrentStateNo is only default(T_NUMBER), so the exit step is
		// skipped.
		if (!m_FirstTransition)
		{
			if (mStateList.ContainsKey(mCurrentStateNo))
			{
				mPrevStateNo = mCurrentStateNo;
				State<T_OWNER> prev_state = mStateList[mCurrentStateNo];
				if( prev_state != null ) {
					prev_state.OnExit();
					prev_state.enabled = false;
				}
			}
		}

		m_FirstTransition = false;

		// An unknown key still exits the old state, leaving none active while CurrentStateNo keeps
		// the old key.
		if (mStateList.ContainsKey(state_no))
		{
			mCurrentStateNo = state_no;
			State<T_OWNER> state = mStateList[mCurrentStateNo];
			if( state != null ) {
				state.enabled = true;
				state.OnEnter();
			}
		}
		
	}
	
	public T_NUMBER CurrentStateNo
	{
		get { return mCurrentStateNo; }
	}
	public T_NUMBER PrevStateNo
	{
		get { return mPrevStateNo; }
	}
}
