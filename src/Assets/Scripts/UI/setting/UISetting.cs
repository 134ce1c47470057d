/*
 * Settings panel for BGM and SE on/off switches kept in SaveData.SystemSaveData. Open reloads
 * saved data and sets both switches before the panel is shown. Each push toggles its flag, redraws
 * that switch and saves at once. Turning BGM on plays the menu BGM when its key is set, and
 * turning it off stops all sound.
 */
using UnityEngine;

public class UISetting : UIController
{
    [SerializeField]
    GameObject m_SwitchBGM;
    [SerializeField]
    UISprite m_SwitchBGM_On;
    [SerializeField]
    UISprite m_SwitchBGM_Off;

    [SerializeField]
    GameObject m_SwitchSE;
    [SerializeField]
    UISprite m_SwitchSE_On;
    [SerializeField]
    UISprite m_SwitchSE_Off;

    [SerializeField]
    float moveWidth = 90;
    [SerializeField]
    float moveDuration = 0.2f;

    public override void Open(){
        //データロード
        SaveData.Load();

        // Load runs before these calls so the switches show the freshly loaded flags.
        AdjustForBGMUI();
        AdjustForSEUI();
		
		base.Open();
    }
	
	public override void Close(){
		base.Close();
		
		ButtonLock = false;
	}
	
	void OnClose(){
		Close();
	}
	
	public void OnPushBGM(){
        //BGM ON/OFF
        SaveData.SystemSaveData.BGEnabled = !SaveData.SystemSaveData.BGEnabled;
        if(SaveData.SystemSaveData.BGEnabled){
            //ゲーム起動中にBGM ON = メニューBGMをフェードインして再生
            string key = App.GameControl.MenuBGM_Key;
            if(!string.IsNullOrEmpty(key))
				App.Sound.PlayBGM(key);
		}else{
			//再生中のBGMを先行して止める
			App.Sound.StopAll();
        }
        AdjustForBGMUI();

        // Saving on every toggle persists each press immediately.
        SaveData.Save();

    }

	public void OnPushSE(){
        //SE ON/OFF
        SaveData.SystemSaveData.SEEnabled = !SaveData.SystemSaveData.SEEnabled;
        AdjustForSEUI();

        SaveData.Save();

    }

    void AdjustForBGMUI()
    {
        if (SaveData.SystemSaveData.BGEnabled)
        {
            // On puts the knob at -moveWidth (-90 by default) and shows only the On sprite; off
            // mirrors it to +moveWidth. Z stays at -1 either way.
            m_SwitchBGM.transform.localPosition = new Vector3(-moveWidth, 0, -1);
            m_SwitchBGM_On.color = Color.white;
            m_SwitchBGM_Off.color = Color.clear;
        }
        else
        {
            m_SwitchBGM.transform.localPosition = new Vector3(moveWidth, 0, -1);
            m_SwitchBGM_On.color = Color.clear;
            m_SwitchBGM_Off.color = Color.white;
        }
    }
    void AdjustForSEUI()
    {
        if (SaveData.SystemSaveData.SEEnabled)
        {
            m_SwitchSE.transform.localPosition = new Vector3(-moveWidth, 0, -1);
            m_SwitchSE_On.color = Color.white;
            m_SwitchSE_Off.color = Color.clear;
        }
        else
        {
            m_SwitchSE.transform.localPosition = new Vector3(moveWidth, 0, -1);
            m_SwitchSE_On.color = Color.clear;
            m_SwitchSE_Off.color = Color.white;
        }
    }

    public void OnPushBack()
    {
        this.Close();
    }
}
