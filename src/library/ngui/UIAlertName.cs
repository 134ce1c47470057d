/*
 * Alert panel whose OK button handler just closes it.
 */
using UnityEngine;

public class UIAlertName : UIController
{
    public void OnPushNameAlertOKButton()
    {
       Close();
    }  
}
