/*
 * Help screen that builds a fixed number of image pages and matching page icons the first time it
 * is entered. Next and previous buttons then flip between the pages and wrap around at either end.
 * One page and one current-page icon are active at a time, chosen by m_PanelIndex modulo
 * m_MaxPanelNum. Close-button targets can be redirected only after the pages exist.
 */
using UnityEngine;

public class UIHowTo : UIController {
	private struct PanelAndPageIconPair {
		public UIPanel m_Panel;
		public PageIcon[] m_PageIcons;
	}
	[SerializeField]
	GameObject m_HowToPanel_Prefab_Landscape;
	[SerializeField]
	GameObject m_NextButton_Prefab;
	[SerializeField]
	GameObject m_PrevButton_Prefab;
	[SerializeField]
	GameObject m_PageIcon_Prefab_Landscape;
	[SerializeField]
	int m_MaxPanelNum  = 0;
	[SerializeField]
	UIGrid m_IndexGroup;
	[SerializeField]
	GameObject m_PanelGroup;
	[SerializeField]
	DraggablePanel m_DraggablePanel;

	[SerializeField]
	float m_LandScpePageIcon_Y = -400.0f;

	int m_PanelIndex = 0;
	PanelAndPageIconPair[] m_HowToPanels;
	PageIcon[] m_PageIcons;
	string m_SpriteName = "help";

	protected override void OnEnter()
	{
		// Panels are built only once, so entering again keeps the existing panels and the current
		// page.
		if (m_HowToPanels == null) {
			m_HowToPanels = new PanelAndPageIconPair[m_MaxPanelNum];

			for (int i = 0; i < m_MaxPanelNum; i++) {
				GameObject panel = NGUITools.AddChild(m_PanelGroup, m_HowToPanel_Prefab_Landscape);
				if (panel == null) {
					continue;
				}
				m_HowToPanels[i].m_Panel = panel.GetComponent<UIPanel>();
				Transform sprite = panel.transform.FindChild( "Sprite" );
				sprite.gameObject.SetActive(true);
				UISprite panelSprite = sprite.gameObject.GetComponent<UISprite>();
				if (panelSprite != null) {
					// The sprite name is the base plus a two-digit index. For example, page 3
					// gives help03, or help03_en when the language is not Japanese.
					string spriteName = m_SpriteName + i.ToString("D2");
					if (Property.language != SystemLanguage.Japanese)
					{
						spriteName = spriteName + "_en";
					}
					UISpriteData data = panelSprite.atlas.GetSprite(spriteName);
					panelSprite.spriteName = spriteName;
				}
				panel.transform.localPosition = Vector3.zero;
				panel.transform.localScale = Vector3.one;
				// Building resets to the first page, which is the only panel left active.
				m_PanelIndex = 0;
				NGUITools.SetActive(panel, i == 0);
			}
		}
		if (m_PageIcons == null) {
			m_PageIcons = new PageIcon[m_MaxPanelNum];
			for (int i = 0; i < m_MaxPanelNum; i++) {
				GameObject pageIcon = NGUITools.AddChild(m_IndexGroup.gameObject, m_PageIcon_Prefab_Landscape);
				m_PageIcons[i] = pageIcon.GetComponent<PageIcon>();
			}
			// The first icon is marked current to match the first panel, which is the only one
			// left visible.
			m_PageIcons[0].SetNowPage(true);
			m_IndexGroup.Reposition();
		}
	}
	void OnCompleteMoveHowTwo(){
		ButtonLock = false;
	}
	public void SetCloseButtonCallbackTarget(GameObject target)
	{
		// This does nothing before OnEnter has built the panels, and it skips any panel that lacks
		// a close button or its UIButtonMessage.
		if (m_HowToPanels != null) {
			for (int i = 0; i < m_HowToPanels.GetLength(0); i++) {
				if (m_HowToPanels[i].m_Panel == null) {
					continue;
				}
				Transform closeButton = m_HowToPanels[i].m_Panel.transform.FindChild( "Button Close" );
				if (closeButton == null) {
					continue;
				}
				UIButtonMessage closeButtonMessage = closeButton.gameObject.GetComponent<UIButtonMessage>();
				if (closeButtonMessage == null) {
					continue;
				}
				closeButtonMessage.target = target;
			}
		}
	}
	/// <summary>
	/// 次の説明
	/// </summary>
	void OnPushNextHowTo()
	{
		OnButtonPush(() => {
			// The index is not wrapped here; the modulo below picks the page. For example, with 5
			// pages an index of 6 shows page 1.
			m_PanelIndex++;
			for (int i = 0; i < m_MaxPanelNum; i++) {
				m_HowToPanels[i].m_Panel.gameObject.SetActive(false);
				m_PageIcons[i].SetNowPage( false );
			}
			m_HowToPanels[m_PanelIndex % m_MaxPanelNum].m_Panel.gameObject.SetActive(true);
			m_PageIcons[m_PanelIndex % m_MaxPanelNum].SetNowPage( true );
		});
		ButtonLock = false;

	}

	/// <summary>
	/// 前の説明
	/// </summary>
	void OnPushPrevHowTo()
	{
		OnButtonPush(() => {
			// Adding the count before subtracting keeps the result non-negative. For example, with
			// 5 pages index 0 becomes 4.
			m_PanelIndex = (m_PanelIndex + m_MaxPanelNum - 1) % m_MaxPanelNum;
			for (int i = 0; i < m_MaxPanelNum; i++) {
				m_HowToPanels[i].m_Panel.gameObject.SetActive((i == m_PanelIndex));
				m_PageIcons[i].SetNowPage(i == m_PanelIndex);
			}
		});
		ButtonLock = false;
	}
}
