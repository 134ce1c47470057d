// Replacement of NGUI's UIRoot, UICamera, UIPanel, UIScrollView, UIDragScrollView, SpringPanel and UIInput (plain state).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

// NGUI's event camera: it turns the mouse into OnPress, OnDrag and OnClick sent to the collider under it.
public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;
    public static Vector2 lastTouchPosition;

    public LayerMask eventReceiverMask = -1;
    private GameObject mPressed;
    private Vector2 mPressPosition;
    private bool mDragged;

    void Update()
    {
        Camera cam = GetComponent<Camera>();
        Vector2 pos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            mPressed = Physics.Raycast(cam.ScreenPointToRay(pos), out hit, float.PositiveInfinity, eventReceiverMask.value) ? hit.collider.gameObject : null;
            mPressPosition = lastTouchPosition = pos;
            currentCamera = cam;
            mDragged = false;
            if (mPressed != null) mPressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        }
        else if (mPressed != null && Input.GetMouseButton(0) && pos != lastTouchPosition)
        {
            Vector2 delta = pos - lastTouchPosition;
            lastTouchPosition = pos;
            currentCamera = cam;
            mDragged |= (pos - mPressPosition).magnitude > 10f;
            mPressed.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        }
        if (mPressed != null && !Input.GetMouseButton(0))
        {
            GameObject go = mPressed;
            mPressed = null;
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (!mDragged) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class UIPanel : MonoBehaviour
{
}

/// <summary>
/// Empty in this stub, so nothing scrolls, unlike NGUI's UIScrollView, which moves its panel's
/// content when dragged.
/// </summary>
public class UIScrollView : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class SpringPanel : MonoBehaviour
{
}

public class UIInput : MonoBehaviour
{
    public UILabel label;

    // Setting the typed text shows it on the label.
    public string value
    {
        // Write-only here, whereas NGUI's UIInput value can also be read back.
        set
        {
            if (label != null) label.text = value ?? "";
        }
    }
}
