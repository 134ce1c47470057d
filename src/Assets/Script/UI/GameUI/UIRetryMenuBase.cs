/*
 * Base for result menus: it wires child buttons by name and holds the shared transitions to title,
 * lobby, stage select and retry. A subclass lists pairs of child path and method name and passes
 * them to AttachEventToButtonMessage, so UIButtonMessage calls the named handler on this object.
 * Every transition except the title one runs through OnButtonPush and a one-second fade out, and
 * only in the fade-out callback closes the menu and clears ButtonLock.
 */
using UnityEngine;

public class UIRetryMenuBase : UIController
{
    //構造体宣言
    protected struct ButtonCallbackInfo
    {
        private string m_ObjectName;
        private string m_FunctionName;

        public ButtonCallbackInfo(string obj_name, string func_name)
        {
            m_ObjectName = obj_name;
            m_FunctionName = func_name;
        }

        //プロパティ
        public string Object_Name { get { return m_ObjectName; } }
        public string Function_Name { get { return m_FunctionName; } }
    }

    protected void AttachEventToButtonMessage(ref ButtonCallbackInfo info)
    {
        AttachEventToButtonMessage(info.Object_Name, info.Function_Name);
    }

    protected void AttachEventToButtonMessage(string button_name, string event_func_name)
    {
        Transform targetTrans = transform.FindChild(button_name);
        // A missing child, or a child without UIButtonMessage, is ignored, so one list can serve
        // panels that lack some buttons.
        if (targetTrans == null) return;
        UIButtonMessage btn_msg = targetTrans.gameObject.GetComponent<UIButtonMessage>();
        if (btn_msg == null) return;
        btn_msg.target = gameObject;
        btn_msg.functionName = event_func_name;
    }

    protected virtual void OnPushReturnTitle()
    {
        // Returning to the title sends both fade messages back to back and switches to MENU with
        // no fade.
        App.GameControl.SendMessage("OnRequestTitleFadeStart");
		App.GameControl.SendMessage("OnCompleteTitleFadeOut");
		App.State.Change(ApplicationManager.STATE.MENU);//ステートを直行で置き換え
        Close();
        ButtonLock = false;
    }

    /// <summary>エンドレスモードのロビーへ移行</summary>
    protected virtual void OnPushReturnRobby()
    {
        OnButtonPush(delegate {
            App.GameControl.SendMessage("OnRequestRobbyFadeStart");
			  App.UI.FadeOut(delegate {
				App.GameControl.SendMessage("OnCompleteRobbyFadeOut");
				App.State.Change(ApplicationManager.STATE.ROBBY);//エンドレスモードのロビーへ
                App.UI.FadeIn(null, 1f);
                Close();
                ButtonLock = false;
            }, 1f);
        });
    }

    protected virtual void OnPushStageSelect()
    {
        OnButtonPush(delegate {
            App.GameControl.SendMessage("OnRequestStageSelectFadeStart");
			App.UI.FadeOut(delegate {
				App.GameControl.SendMessage("OnCompleteStageSelectFadeOut");
				// Stage select switches to the GAME state rather than to a separate state.
				App.State.Change(ApplicationManager.STATE.GAME);
                App.UI.FadeIn(null, 1f);
                Close();
                ButtonLock = false;
            }, 1f);
        });
    }

    protected virtual void OnPushRetry()
    {
        OnButtonPush(delegate {
            App.GameControl.SendMessage("OnRequestRetryFadeStart");
			App.UI.FadeOut(delegate {
				App.GameControl.SendMessage("OnCompleteRetryFadeOut");
                App.UI.FadeIn(delegate {
					App.GameControl.SendMessage("OnCompleteRetryFadeIn");
				},1f); 
                Close();
                ButtonLock = false;
            }, 1f);
        });
    }


}
