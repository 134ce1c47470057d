/*
 * Blocks or restores input on the ninja selection list: each ninja's list entry collider and the
 * drag scroll view are turned off or on together, with IsAnimation marking the blocked state.
 */
using UnityEngine;

public class UISelectNinja : UIController
{
    public bool IsAnimation = false;

    public void DisableButton()
    {
        IsAnimation = true;
        foreach (var kv in NinjaManager.I.NinjaInfoMap)
        {
            NinjaInfo info = kv.Value;
            info.ListObject.GetComponent<BoxCollider>().enabled = false;
        }
        
        this.GetComponent<UIDragScrollView>().scrollView.enabled = false;
    }

    public void EnableButton()
    {
        IsAnimation = false;
        foreach (var kv in NinjaManager.I.NinjaInfoMap)
        {
            NinjaInfo info = kv.Value;
            info.ListObject.GetComponent<BoxCollider>().enabled = true;
        }
        this.GetComponent<UIDragScrollView>().scrollView.enabled = true;
    }
}
