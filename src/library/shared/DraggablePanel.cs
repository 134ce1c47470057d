/*
 * Moves a grid panel sideways by following touch drags, and on release reports how far it moved.
 * NGUI sends OnPress at touch down and up and OnDrag while moving. m_PrevTouchPosition is cleared
 * on each press, so the first drag event only records a position. The reported distance is forced
 * to zero when the press lasted longer than SWIPE_TIME_MARGIN, so only quick swipes carry
 * momentum.
 */
using UnityEngine;

/// <summary> 横スライドパネル </summary>
public class DraggablePanel : MonoBehaviour
{
    /// <summary> スワイプと判定するのに掛かったフレーム時間 </summary>
    const float SWIPE_TIME_MARGIN = 0.75f;

    /// <summary> クリック開始してから最初に反応した時のタッチ位置 </summary>
    private Vector2 m_PrevTouchPosition = Vector2.zero;

    /// <summary> クリック開始したときのスライドパネル位置 </summary>
    private float startPosition;
    /// <summary> クリック開始した時の時刻 </summary>
    private float startTime;

    /// <summary> クリックを離した（ドラッグが終わった）時のデリゲート </summary>
    public OnReleaseDelegate OnRelease;

    /// <summary> スクロールロック状態か </summary>
    public bool ScroolLock
    {
        get { return m_ScroolLock; }
        set { m_ScroolLock = value; }
    }

    /// <summary> スクロールロックするかどうか </summary>
    private bool m_ScroolLock;

    /// <summary> スクロール対象のグリッドパネル </summary>
    [SerializeField]
    private GameObject m_GridPanel;

    /// <summary> クリック時に呼ばれる </summary>
    /// <param name="isDown"> クリックしたのかそれとも離したのか(down=true, up=false) </param>
    public void OnPress(bool isDown)
    {
        // クリックがOnとOffで切り替わる時にタッチ座標を初期化します
        m_PrevTouchPosition = Vector2.zero;

        if (isDown)
        {
            startTime = Time.time;
            // The start is taken from the local x position, so the distance reported on release is
            // in local units.
            startPosition = m_GridPanel.transform.localPosition.x;            
        }
        else
        {
            // 押した時の座標と離した時の座標の差
            float move_diff = (m_GridPanel.transform.localPosition.x - startPosition);
            // クリックしてからクリックを離すまでの時間
            float elapsed_time = Time.time - startTime;
            // 時間が門限を超えていればスワイプ判定を行わない(=慣性を0にする)
            if (elapsed_time > SWIPE_TIME_MARGIN)
            {
                // A press held for 1.0 s reports 0. One released after 0.5 s with the panel moved
                // 120 units reports 120.
                move_diff = 0;
            }

            // Both values are cleared so that the next release can only be measured against a new
            // touch-down.
            startTime = 0;
            startPosition = 0;

            if (OnRelease != null)
            {
                OnRelease(move_diff);
            }
        }
    }

    /// <summary> ドラッグ中に呼ばれる </summary>
    public void OnDrag(Vector2 delta)
    {
        // スクロールロック中なら処理を行わない
        if(m_PrevTouchPosition != Vector2.zero && m_ScroolLock == false)
        { 
            // Both screen points go through the same camera, so their x difference is a
            // world-space distance that can be added to the panel's world position.
            var prev_touch_position = UICamera.currentCamera.ScreenToWorldPoint(m_PrevTouchPosition);
            var current_touch_position = UICamera.currentCamera.ScreenToWorldPoint(UICamera.lastTouchPosition);
            
            var px = m_GridPanel.transform.position.x + (current_touch_position.x - prev_touch_position.x);
            m_GridPanel.transform.position = new Vector3(px, m_GridPanel.transform.position.y, m_GridPanel.transform.position.z);
        }
        // This updates even while scrolling is locked, so unlocking in the middle of a drag does
        // not make the panel jump.
        m_PrevTouchPosition = UICamera.lastTouchPosition;
    }

    /// <summary> クリックを離した（ドラッグが終わった）時のデリゲートの型 </summary>    
    public delegate void OnReleaseDelegate(float moveDiff);
}
