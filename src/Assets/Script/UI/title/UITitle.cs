/*
 * Wraps UIController's open and close, releasing ButtonLock each time the screen closes.
 */
using UnityEngine;

public class UITitle : UIController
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
	
	public void UpdateStatus()
	{
	}
}
