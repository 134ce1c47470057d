/*
 * Screen that turns native ads off while open and back on when closed, and calls
 * SetUICameraFortuneEnd on close; its close button switches app state to MENU.
 */
using UnityEngine;

public class UIFortuneTelling : UIController
{
    [SerializeField] private UIButton m_ToTitleButton;
    [SerializeField] private UISprite m_BackgroundSprite;

    public override void Open()
    {
        base.Open();

        float border_point = (Root.manualHeight / 2f) - 24f;

        Native.enableAds(false);
    }

    public override void Close()
    {
        base.Close();
        Native.enableAds(true);
        App.UI.SetUICameraFortuneEnd(true);
    }

    private void OnPushClose()
    {
        App.State.Change(ApplicationManager.STATE.MENU);
    }
}
