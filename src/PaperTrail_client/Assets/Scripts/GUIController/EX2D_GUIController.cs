/*
 * Base class for a screen of collider buttons. Each frame it turns touch or mouse input into a
 * touch phase and raycasts from GUICamera into GUILayerMask. On release it invokes the EX2D_Button
 * that was also under the press. Subclasses override the empty virtual hooks and the open and
 * close animation steps. Open and Close set a State and toggle ControllerEnabled, which gates
 * input; the name "None" finishes at once, otherwise the state stays Opening or Closing until
 * OnOpened or OnClosed runs. Escape reaches OnEscape, which by default asks GameController to
 * pause.
 */
using UnityEngine;

public class EX2D_GUIController : MonoBehaviour {
  public enum State {
    Idle,
    Opening,
    Opened,
    Closing,
    Closed
  }

  //UIのカメラ
  public Camera GUICamera;

  //UIを判定するカメラマスク
  public LayerMask GUILayerMask;

  //コントローラー有効否
  public bool ControllerEnabled;

  //バックキー有効否
  public bool BackKeyEnabled;

  //分岐用
  public bool CurrentFlag;

  //ハードウェアボタンのダミー
  private GameObject dummyBackKeyButton;

  //現在の状態
  private State currentState = State.Closed;

  //状態取得
  public State GetState() {
    return currentState;
  }

  //付属情報
  protected Object payloadObject;

  //ボタンタッチ中を示すスケール変化値
  private static Vector3 mPressedScale = new Vector3(1.05f, 1.05f, 1f);

  //現在のタッチ位置を保持
  public Vector3 aInputPosition;
  //タッチしはじめの位置を保持
  protected Vector3 mBeginInputPosition;
  /// <summary>
  /// Last mouse position seen, used to detect pointer movement when there is no touch.
  /// </summary>
  protected Vector3 mPrevInputPosition;
  //タッチしはじめのボタン名を保持
  protected string mBeginInputButton;

  //押されているボタン
  protected EX2D_Button mPressedButton;

  /// <summary>
  /// currentStateがOpeningかClosingならtrueを返す
  /// </summary>
  protected bool IsMoving() {
    return currentState == State.Opening || currentState == State.Closing;
  }

  private void Awake() {
    Initialize();
  }

  private void Start() {
    // Creates a child named ButtonBack whose EX2D_Button calls back into this controller.
    dummyBackKeyButton = new GameObject("ButtonBack");
    EX2D_Button buttonScript = dummyBackKeyButton.AddComponent<EX2D_Button>();
    buttonScript.CallBackClass = this.gameObject;
    dummyBackKeyButton.transform.parent = this.gameObject.transform;
  }

  //毎フレーム更新
  private void Update() {
    // OnUpdateMain runs every frame even while ControllerEnabled is false; only touch handling and
    // OnUpdateSub are gated.
    OnUpdateMain();

    if (ControllerEnabled == false)
      return;

    //タッチ確認
    CheckTouch();

    OnUpdateSub();
  }

  //タッチ
  protected void CheckTouch() {
    // Stationary is the default, so a frame with no touch and no mouse change matches none of the
    // branches below.
    TouchPhase phase = TouchPhase.Stationary;

    //PC処理
    if (Input.touchCount > 0) {
      aInputPosition = Input.GetTouch(0).position;
      phase = Input.GetTouch(0).phase;
    } else {
      if (Input.GetMouseButtonDown(0)) {
        phase = TouchPhase.Began;
        mPrevInputPosition = Input.mousePosition;
      }
      // Because mPrevInputPosition is set on mouse down, the press frame stays Began. Later, any
      // pointer motion, held or not, reports Moved, and a release in the same frame overrides it
      // as Ended.
      if (mPrevInputPosition != Input.mousePosition) {
        phase = TouchPhase.Moved;
      }
      if (Input.GetMouseButtonUp(0)) {
        phase = TouchPhase.Ended;
      }
      aInputPosition = Input.mousePosition;
    }

    //タッチ時
    if (phase == TouchPhase.Began) {

      //入力された座標を一時保管
      mBeginInputPosition = aInputPosition;
      // Cleared so that a press which hits no button cannot match a later release by name.
      mBeginInputButton = string.Empty;

      //レイを飛ばして参照
      Ray lRay = GUICamera.ScreenPointToRay(aInputPosition);
      RaycastHit lRayCastHit;
      // The ray reaches 1000 units and only hits colliders on GUILayerMask layers.
      bool lRayHitFlag = Physics.Raycast(lRay, out lRayCastHit, 1000, GUILayerMask.value);

      if (lRayHitFlag) {
        EX2D_Button button = lRayCastHit.collider.gameObject.GetComponent<EX2D_Button>();

        if (button != null) {
          mBeginInputButton = button.name;

          //押されているボタンの更新
          mPressedButton = button;
          if (button.ButtonScaleEnable) {
            //タッチしている間、対象を少し大きく表示する
            iTween.ScaleTo(
              mPressedButton.gameObject,
              iTween.Hash(
                "x", 1.25f,
                "y", 1.25f,
                "time", 0.2f
              )
            );
          }
          // Compares object names, so buttons whose CallBackClass is a different-named object get
          // no touch-began callback from this controller.
          if (
            mPressedButton.CallBackClass != null &&
            mPressedButton.CallBackClass.name == this.gameObject.name
          ) {
            mPressedButton.OnTouchBeganCallBack();
          }
        }
      }
      // OnTouchBegan runs whether or not a button was hit, and its return value is not used.
      OnTouchBegan();
    }

    else if (phase == TouchPhase.Moved) {
      // Stores the position so the mouse path can detect the next movement.
      mPrevInputPosition = aInputPosition;
      OnTouchMoved();
    }

    //タッチを離した時
    else if (phase == TouchPhase.Ended) {
      // A subclass can return false from OnTouchEnded to suppress the button callback for this
      // release; the scale reset below still runs.
      bool lIsEnable = OnTouchEnded();

      if (lIsEnable) {
        Ray lRay = GUICamera.ScreenPointToRay(aInputPosition);
        RaycastHit lRayCastHit;
        bool lRayHitFlag = Physics.Raycast(lRay, out lRayCastHit, 1000, GUILayerMask.value);

        if (lRayHitFlag) {
          EX2D_Button button = lRayCastHit.collider.gameObject.GetComponent<EX2D_Button>();

          //ボタンを押したときのコールバックを読んでね
          if (
            button != null &&
            button.name == mBeginInputButton &&
            button.CallBackClass != null &&
            !IsMoving() && button.enabled &&
            button.CallBackClass.name == this.gameObject.name
          ) {
            // A tap counts only if the release lands on a button with the same name as the one
            // pressed, the controller is not Opening or Closing, the component is enabled and it
            // targets this controller. Dragging off and releasing elsewhere invokes nothing.
            button.InvokeCallBack();
          }
        }
      }

      // Stops the grow tween and restores scale 1 on every release, including one that missed or
      // was suppressed.
      if (mPressedButton && mPressedButton.ButtonScaleEnable) {
        iTween.Stop(mPressedButton.gameObject);
        mPressedButton.transform.localScale = Vector3.one;
      }
      mPressedButton = null;
    }

    // Escape is checked inside CheckTouch, so it is only seen while ControllerEnabled is true.
    if (Input.GetKeyUp(KeyCode.Escape)) {
      OnEscape();
    }
  }

  /// <summary>
  /// コントローラーの状態更新
  /// </summary>
  private void CheckTransition() {
    switch (currentState) {

      //オープン中の処理
      case State.Opening:
        break;

      //クローズ中の処理
      case State.Closing:
        break;

      default:
        break;
    }
  }

  /// <summary>
  /// UIの表示(current state を Opened と Closed の間のみ変更する)
  /// </summary>
  public virtual void Open(string animationName) {
    this.gameObject.SetActive(true);
    AssignLocalizedStrings();

    // "None" skips the animation and completes at once, like OnOpened. Any other name leaves the
    // state Opening and ControllerEnabled unchanged until OnOpened is called.
    if (animationName.Equals("None")) {
      currentState = State.Opened;
      ControllerEnabled = true;
      OnOpened();
      return;
    }
    PlayOpenAnimation(animationName);
  }

  /// <summary>
  /// UIの表示(current state を Opened と Closed の間のみ変更する)
  /// </summary>
  public virtual void Open(string animationName, Object payload) {
    // The payload is kept until Close, which destroys it, so callers must not reuse it afterwards.
    payloadObject = payload;
    Open(animationName);
  }

  /// <summary>
  /// 現在表示しているUIを閉じる
  /// </summary>
  public virtual void Close(string animationName) {
    // 付属情報破棄
    if (payloadObject != null) {
      Destroy(payloadObject);
      payloadObject = null;
    }

    //PauseControllerは'Update()'が機能しなくなるためアニメーションは行わない
    if (animationName.Equals("None")) {
      currentState = State.Closed;
      ControllerEnabled = false;
      OnClosed();
      this.gameObject.SetActive(false);
      return;
    }

    //before close
    ControllerEnabled = false;

    //'Close'シーケンス
    //(アニメーションが'OnCloseEnded()'関数を呼ぶ)
    PlayCloseAnimation(animationName);
  }

  /// <summary>
  /// ローカライズされた文字列を再代入
  /// </summary>
  protected virtual void AssignLocalizedStrings() {
  }

  /// <summary>
  /// 動いている物体を表示させるアニメーションを再生
  /// </summary>
  protected virtual void PlayOpenAnimation(string animationName) {
    // The base plays nothing and only sets Opening, so an override must eventually call OnOpened
    // to enable input again.
    currentState = State.Opening;
  }

  /// <summary>
  /// 動いている物体を閉じるアニメーションを再生
  /// </summary>
  protected virtual void PlayCloseAnimation(string animationName) {
    currentState = State.Closing;
  }

  //オープンした際の処理
  //(OpenController()>Open()>OnOpened())
  public virtual void OnOpened() {
    currentState = State.Opened;
    ControllerEnabled = true;
  }

  //クローズした際の処理
  //(CloseController()>Close()>OnCloseEnded())
  public virtual void OnClosed() {
    // Deactivating the object stops its Update, so no input is handled until Open activates it
    // again.
    currentState = State.Closed;
    ControllerEnabled = false;
    this.gameObject.SetActive(false);
  }

  //ボタン処理中のメソッド
  //button の情報を使って、どのボタンが押されたかをチェック
  public virtual void OnButtonPressed(EX2D_Button iButton) { }

  //update サブメソッド
  protected virtual void OnUpdateMain() { }

  protected virtual void OnUpdateSub() { }

  protected virtual bool OnTouchBegan() { return true; }

  protected virtual bool OnTouchMoved() { return true; }

  protected virtual bool OnTouchEnded() { return true; }

  public virtual void OnButtonTouched(EX2D_Button iButton) { }

  public virtual void Initialize() { }

  /// <summary>
  /// ハードウェアキー メソッド
  /// </summary>
  public virtual void OnEscape() {
    // Pauses only while input is enabled and BackKeyEnabled is set.
    if (ControllerEnabled && BackKeyEnabled) {
      GameController.I.ApplyPause();
    }
  }

  /// <summary>
  /// カメラ取得用
  /// </summary>
  public Camera GetCamera() {
    return GUICamera;
  }

}
