/*
 * Passes press and drag events from a content object to its DraggablePanel while this component
 * and its GameObject are active.
 */
using UnityEngine;

/// <summary> 横スライドパネル </summary>
public class DraggablePanelContents : MonoBehaviour
{
    public DraggablePanel m_DraggablePanel;
	
	void OnPress (bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && m_DraggablePanel != null)
        {
            m_DraggablePanel.OnPress(pressed);
        }

        // On release, the panel's SpringPanel is re-enabled whenever a panel is set, even when the
        // enabled and active checks above fail.
        if (!pressed && m_DraggablePanel != null)
        {
            var spring = m_DraggablePanel.GetComponent<SpringPanel>();
            if (spring != null) spring.enabled = true;
        }
    
	}
	
	void OnDrag (Vector2 delta)
    {
		if (enabled && NGUITools.GetActive(gameObject) && m_DraggablePanel != null)
        {
            m_DraggablePanel.OnDrag(delta);
        }
	}
}
