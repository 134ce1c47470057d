// Stand-in for NGUI's UIRoot, UICamera, UIPanel, UIScrollView, UIDragScrollView, SpringPanel and UIInput (plain state).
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

public class UIScrollView : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    // As NGUI: without an assigned scroll view, use the nearest one on this object or its parents.
    void Start()
    {
        for (Transform t = transform; scrollView == null && t != null; t = t.parent)
            scrollView = t.GetComponent<UIScrollView>();
    }
}

public class SpringPanel : MonoBehaviour
{
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    [SerializeField] private string mValue = "";

    // The typed text; it is shown on the label.
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }
}
