/*
 * Forwards opening and closing to UIController, then clears ButtonLock after every close.
 */
using UnityEngine;

public class UIStatus : UIController
{
	
	public override void Open(){
		base.Open();
	}
	
	public override void Close(){
		base.Close();
		
		ButtonLock = false;
	}
	
	void OnClose(){
		Close();
	}
	
	public void UpdateStatus(){
	}
}
