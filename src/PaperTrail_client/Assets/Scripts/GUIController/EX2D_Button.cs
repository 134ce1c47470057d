/*
 * Marks an object as a tappable button whose touches and releases are passed on by an
 * EX2D_GUIController. At Start it binds delegates to the controller found on CallBackClass when no
 * method name is set. Otherwise a release is sent by SendMessage to the named method. Each
 * callback first checks ButtonEnable and may play a click sound through App.Sound.
 */
using UnityEngine;

public class EX2D_Button : MonoBehaviour {
  //ボタン動作可能
  public bool ButtonEnable = true;
  //ボタンタッチ時の拡大縮小の有無
  public bool ButtonScaleEnable = true;
  //取得・操作指定用
  public GameObject CallBackClass;
  //ボタンが押されたときに呼び出すメソッド名
  public string MethodToInvoke;
  private OnButtonPressedDelegate MethodDelegate;
  private OnButtonTouchedDelegate OnTouchedDelegate;
  //付属情報
  public Object PayloadObject;
  //ローカライズ用エイリアス名
  public string AliasName;
  //クリック音を鳴らすか否か
  public bool UseClickSound;
  //クリック音鳴らす場合のその音のSE名
  public string ClickSoundName;

  //ボタンid
  public int id;

  private void Start() {
    //コールバックとしてデリゲートを作る
    if (CallBackClass != null && MethodToInvoke == string.Empty) {
      EX2D_GUIController context = CallBackClass.GetComponent<EX2D_GUIController>();
      MethodDelegate = new OnButtonPressedDelegate(context.OnButtonPressed);
      OnTouchedDelegate = new OnButtonTouchedDelegate(context.OnButtonTouched);
    }
  }

  private void Update() {
  }

  //ボタンを押したときの処理
  public void InvokeCallBack() {
    if (!ButtonEnable)
      return;

    //クリック音再生
    if (UseClickSound && ClickSoundName != string.Empty) {
      App.Sound.PlaySE(ClickSoundName);
    }
    //デリゲートが作ってあればデリゲートのメソッドを呼ぶ
    if (MethodDelegate != null) {
      // The delegate path wins when no method name is set, and it returns so SendMessage is not
      // sent as well.
      if (MethodToInvoke == string.Empty || MethodToInvoke == null) {
        MethodDelegate(this);
        return;
      }
    }
    //デリゲートが無くてもメソッドネームがあればSendMessage
    if (CallBackClass != null && MethodToInvoke != null && MethodToInvoke != string.Empty) {
      // With DontRequireReceiver, a name that matches no method on CallBackClass is silently
      // ignored.
      CallBackClass.SendMessage(MethodToInvoke, this, SendMessageOptions.DontRequireReceiver);
    }

  }

  //タッチされた時の処理
  public void OnTouchBeganCallBack() {
    if (!ButtonEnable)
      return;

    //クリック音再生
    if (UseClickSound) {
      App.Sound.PlaySE(ClickSoundName);
    }
    //デリゲートが作ってあればデリゲートのメソッドを呼ぶ
    if (OnTouchedDelegate != null)
      OnTouchedDelegate(this);
  }

  //ドラッグ中に呼ばれる処理
  public void OnTouchMoveCallBack() {
    // Uses the same OnTouchedDelegate as OnTouchBeganCallBack, so the controller's OnButtonTouched
    // cannot tell a begin from a move.
    if (!ButtonEnable)
      return;

    //クリック音再生
    if (UseClickSound) {
      App.Sound.PlaySE(ClickSoundName);
    }
    //デリゲートが作ってあればデリゲートのメソッドを呼ぶ
    if (OnTouchedDelegate != null)
      OnTouchedDelegate(this);
  }

}
