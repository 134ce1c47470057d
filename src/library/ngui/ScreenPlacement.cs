/*
 * Pins an object to a screen edge or centre: it turns the alignment into a viewport point,
 * projects that point through m_Camera into world space, and adds m_ScreenPosition as an offset.
 * The object is placed once in Awake. After that, Update places it every frame in the editor, but
 * during play only when updateAlways is set. The result is kept in m_DefaultPosition and then
 * applied to the transform.
 */
using UnityEngine;

/// <summary> スクリーンに対してのポジション調整を行います  </summary>
[ExecuteInEditMode]
public class ScreenPlacement : MonoBehaviour
{
    /// <summary> 横方向の位置調整タイプ </summary>
    public enum HORIZONTAL_ALIGN
    {
        NONE = 0,
        SCREEN_LEFT,
        SCREEN_RIGHT,
        SCREEN_CENTER,
    };

    /// <summary> 縦方向の位置調整タイプ </summary>
    public enum VERTICAL_ALIGN
    {
        NONE = 0,
        SCREEN_TOP,
        SCREEN_BOTTOM,
        SCREEN_CENTER,
    };

    /// <summary> 位置調整に参照するカメラ </summary>
    public Camera m_Camera;
    /// <summary> 横方向の位置調整のしかた </summary>
    public HORIZONTAL_ALIGN m_HorizontalState;
    /// <summary> 縦方向の位置調整のしかた </summary>
    public VERTICAL_ALIGN m_VerticalState;
    /// <summary> スクリーン座標からのの補正 </summary>
    public Vector3 m_ScreenPosition;
    /// <summary> 上記情報から調整されたオブジェクトの位置座標 </summary>
    public Vector3 m_DefaultPosition;

    /// <summary> スクリーンサイズ </summary>
    private Vector2 m_ScreenSize;
    /// <summary> ビューポート座標計算用 </summary>
    private Vector3 m_ViewportPosition;
    /// <summary> ビューポートからワールド座標へ変換したワールド座標格納用 </summary>
    private Vector3 m_WorldPosition;

    /// <summary> 更新を常に行うか </summary>
    [SerializeField] private bool updateAlways;
    /// <summary> Z値を設定するかどーか(ポジションを更新してもZ値は更新しない) </summary>
    [SerializeField] private bool enabledZ = true;

    protected void Awake()
    {
        _Reposition();
    }

    /// <summary> カメラ内での座標から実際のポジションを求め設定する </summary>
    private void _Reposition()
    {
        // NONE matches no case, so that axis stays at 0, the same as left or bottom.
        var x = 0.0f;
        var y = 0.0f;

        switch (m_HorizontalState)
        {
            case HORIZONTAL_ALIGN.SCREEN_RIGHT:
                x = 1.0f;
                break;
            case HORIZONTAL_ALIGN.SCREEN_CENTER:
                x = 0.5f;
                break;
            case HORIZONTAL_ALIGN.SCREEN_LEFT:
                x = 0.0f;
                break;
        }

        switch (m_VerticalState)
        {
            case VERTICAL_ALIGN.SCREEN_TOP:
                y = 1.0f;
                break;
            case VERTICAL_ALIGN.SCREEN_CENTER:
                y = 0.5f;
                break;
            case VERTICAL_ALIGN.SCREEN_BOTTOM:
                y = 0.0f;
                break;
        }

        // Without a camera the transform is left as it is, and m_DefaultPosition keeps its
        // previous value.
        if (m_Camera == null)
        {
            return;
        }

        // Example: SCREEN_RIGHT with SCREEN_TOP gives viewport (1, 1), the top-right corner; with
        // an offset of (-20, -20, 0) the object sits 20 world units in from that corner on each
        // axis.
        m_ViewportPosition = new Vector3(x, y, 0.0f);
        m_WorldPosition = m_Camera.ViewportToWorldPoint(m_ViewportPosition);

        if (enabledZ)
        {
            // Z comes only from the offset minus 500 and ignores the projected point; for example,
            // an offset z of 0 places the object at world z -500.
            m_DefaultPosition = new Vector3(
                    m_WorldPosition.x + m_ScreenPosition.x,
                    m_WorldPosition.y + m_ScreenPosition.y,
                    m_ScreenPosition.z - 500
                );
        }
        else
        {
            // Keeps the current z, so only x and y follow the screen.
            m_DefaultPosition = new Vector3(
                    m_WorldPosition.x + m_ScreenPosition.x,
                    m_WorldPosition.y + m_ScreenPosition.y,
                    transform.position.z
                );
        }

        transform.position = m_DefaultPosition;
    }

    protected void Update()
    {
        if ((Application.isPlaying == false) || updateAlways)
        {
            _Reposition();
        }
    }
}
