/*
 * Always shows the ranking tab's label and swaps between its on and off button visuals according
 * to active.
 */
using UnityEngine;



public class UIRankingTabButton : MonoBehaviour
{
	[SerializeField]
	GameObject		m_Label;
	[SerializeField]
	GameObject		m_OnButton;
	[SerializeField]
	GameObject		m_OffButton;


	public void SetActiveButton( bool active )
	{
		NGUITools.SetActive( m_Label, true );

		NGUITools.SetActive( m_OnButton, active );
		NGUITools.SetActive( m_OffButton, !active );
	}
}
