/*
 * Switches a page indicator between its current-page and other-page sprites, found by child name
 * on Awake, so exactly one of them shows.
 */
using UnityEngine;

internal class PageIcon : MonoBehaviour
{

    GameObject m_IconNowPage;
    GameObject m_IconPage;

    private void Awake()
    {
        m_IconNowPage = transform.FindChild("Sprite (icon_nowpage)").gameObject;
        m_IconPage = transform.FindChild("Sprite (icon_page)").gameObject;
    }

    public void SetNowPage(bool is_nowpage)
    {
        NGUITools.SetActive(m_IconNowPage, is_nowpage);
        NGUITools.SetActive(m_IconPage, !is_nowpage);
    }
}
