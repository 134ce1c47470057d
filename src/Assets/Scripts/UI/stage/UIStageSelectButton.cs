/*
 * Sets up one stage button. It links its drag contents to the DraggablePanel two levels up and
 * routes clicks to App.UI.Robby's OnPushGameStart. It then shows the new icon, rank label and
 * level meters from the given values.
 */
using UnityEngine;

public class UIStageSelectButton : MonoBehaviour
{
	[SerializeField]
	private DraggablePanelContents m_DraggablePanelContents;
	
	#region UpButton
	[SerializeField]
	private GameObject m_NewIcon;
	[SerializeField]
	private Color LevelMeterColor;
	[SerializeField]
	private UISprite[] m_LevelMeters;
	[SerializeField]
	private UISprite m_LankIcon;
	#endregion
	
	static readonly string[] LANK_LABELS = {
		"label_e",
		"label_d",
		"label_c",
		"label_b",
		"label_a"
	};
	
	public void SetStatus(int clearRank, int Level)
	{
		m_DraggablePanelContents.m_DraggablePanel = transform.parent.parent.GetComponent<DraggablePanel>();
		
		#region UpButton
		
		UIButton button = GetComponent<UIButton>();
		
		var eventDelegate = new EventDelegate(App.UI.Robby, "OnPushGameStart");
		
		var eventDelegates = new System.Collections.Generic.List<EventDelegate>();
		eventDelegates.Add(eventDelegate);
		button.onClick = eventDelegates;
		
		m_NewIcon.SetActive( clearRank == 0 );
		
		// clearRank 0 shows the new icon and hides the rank. Values 1 to 5 pick label_e to
		// label_a, so 3 gives label_c.
		if (clearRank < 1)
			m_LankIcon.gameObject.SetActive(false);
		else
			m_LankIcon.spriteName = LANK_LABELS[clearRank - 1];
		
		// メーター調整
		for(int i = 0; i < m_LevelMeters.Length; i++)
		{
			m_LevelMeters[i].color = LevelMeterColor;
			
			// The break comes after coloring, so meters 0 through Level are colored: Level 2
			// colors three. Meters past Level keep their color.
			if(i == Level)
				break;
		}
		
		#endregion
	}
}
