/*
 * Lobby screen of the endless mode. Open removes any stage buttons it holds from the grid, asks
 * the grid to reposition and has RewardManager check installed packages. The buttons leave by
 * fading out either to the game or back to the menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRobby : UIController
{
    [SerializeField]
    private GameObject m_ButtonLocator;
    public GameObject[] ButtonStagePrefabs;
    
    private List<UIStageSelectButton> m_Buttons = new List<UIStageSelectButton>();

    public override void Open()
    {
        base.Open();

        //ここでボタンの設定をしなおす
        UIGrid grid = m_ButtonLocator.GetComponent<UIGrid>();

        int removedCount = 0;
        foreach (UIStageSelectButton button in m_Buttons)
        {
            grid.RemoveChild(button.transform);
            Destroy(button.gameObject);
            removedCount++;
        }
        m_Buttons.Clear();

        grid.repositionNow = true;
        grid.repositionNow = true;

        RewardManager.I.CheckInstalledPackage();
    }
    
    public void OnPushGameStart()
    {
        OnButtonPush(delegate
        {
            string keyString = App.GameControl.MenuBGM_Key;

            // The menu BGM is faded out over one second only when a key is set.
            if (!string.IsNullOrEmpty(keyString))
            {
                App.Sound.StopBGM(keyString, 1f, SoundManager.SOUND_KIND.BGM_00);
            }

            App.UI.FadeOut(delegate
            {
                App.State.Change(ApplicationManager.STATE.GAME);
            },1f);
        });
    }

    private void OnPushBack()
    {
        OnButtonPush(delegate
        {
            // ButtonLock is set again inside the push callback and only cleared once the fade out
            // has finished and the state is MENU.
            ButtonLock = true;
            App.UI.FadeOut(delegate
            {
                App.UI.FadeIn(null, 1f);
                App.State.Change(ApplicationManager.STATE.MENU);
                ButtonLock = false;
            },1f);
        });
        
    }

}
