/*
 * Fetches a JSON list of recommended apps for this app, market and language, then downloads up to
 * m_ShowCount icons and builds one clickable button per icon across the background sprite.
 * requestJSON fills m_urlList and m_titleList in response order and starts one requestImage
 * coroutine per ad, passing its position. Each button is named with that position, so
 * OnButtonPressed can map a click back to the matching URL and title even though icons may finish
 * downloading in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIResultAds : MonoBehaviour
{
    private string m_url ;
    private static readonly string ICON_PREFIX = "AdsIcon_";
    
    [SerializeField] private int m_ShowCount = 3;
    [SerializeField] private UnityEngine.GameObject m_LinkButtonPrefab;
    [SerializeField] private Vector2 m_IconSize;
    private Transform m_SpriteBg;


    private List<string> m_urlList = new List<string>();
    private List<string> m_titleList = new List<string>();
    
    private bool m_requested;
    private Shader m_IconShader;
    
    // Use this for initialization
    private void Start()
    {
        if(m_requested) return;
        m_SpriteBg = transform.FindChild("Sprite (BackGround)");
        m_IconShader = Shader.Find ("Unlit/Transparent Colored");
        StartCoroutine(requestJSON());
    }

    private IEnumerator requestJSON()
    {
        m_url = Property.ApiUrl + "ads/recommendations?app=" + Property.BundleIdentifier
            + "&market=" + GameControllerBase.MarketName ()
            + "&version=2"
            + "&lang=" + ApplicationManager.CurrentLangQuery;
        
        WWW www = new WWW(m_url);
        yield return www;

        if (!string.IsNullOrEmpty(www.text))
        {
            m_requested = true;
            
            IDictionary jsonData = (IDictionary)MiniJSON.Json.Deserialize(www.text);
            if (jsonData != null && jsonData["ads"] != null)
            {
                int index = 0;
                IList ads = (IList)jsonData["ads"];
                foreach (IDictionary ad in ads)
                {
                    m_urlList.Add((string)ad["url"]);
                    m_titleList.Add((string)ad["title"]);
                    StartCoroutine(requestImage((string)ad["icon"],(string)ad["title"], index, true));
                    index++;
                    // The limit is checked after the increment, so with m_ShowCount 3 at most
                    // three ads are used; a value of 0 never matches and every ad is taken.
                    if (m_ShowCount == index) break;
                }
            }
        }
        // Any request error hides the whole ad strip, and deactivating the object also stops its
        // running coroutines.
        if (!string.IsNullOrEmpty(www.error))
        {
            gameObject.SetActive(false);
        }
        www.Dispose();

    }
    
    IEnumerator requestImage(string iconurl,string title, int index, bool isNew)
    {
        WWW www = new WWW(iconurl);
        yield return www;

        Texture2D tex = www.texture;
        if (tex != null)
        {
            // An icon that arrives as exactly 8 by 8 pixels is skipped, so no button is made and
            // its slot stays empty.
            if (tex.width == 8 && tex.height == 8)
            {
                www.Dispose();
                yield break;
            }

            GameObject button = Instantiate(m_LinkButtonPrefab) as GameObject;
            Transform trans = button.transform;
            trans.parent = transform;
            trans.name = ICON_PREFIX + index;
            trans.localScale = m_IconSize;
            // Slots divide the background width into m_ShowCount + 1 gaps measured from its left
            // edge: with width 600 and m_ShowCount 3, indices 0, 1 and 2 land at x = -150, 0 and
            // 150.
            trans.localPosition = new Vector3(m_SpriteBg.localScale.x * (-0.5f) + (index+1) * m_SpriteBg.localScale.x / (m_ShowCount + 1), 0, -1);

            Material material = new Material(m_IconShader);
            material.mainTexture = tex;
            button.GetComponent<UITexture>().material = material;
            
            button.GetComponentInChildren<TextMesh>().text = title;
            
            TweenScale tweenScale = button.GetComponent<TweenScale>();
            tweenScale.duration = 1f;
            tweenScale.from = m_IconSize;
            tweenScale.to = m_IconSize * 1.05f;
            tweenScale.Play(true);

            UIButtonMessage buttonMessage = button.GetComponent<UIButtonMessage>();
            if (buttonMessage != null)
            {
                buttonMessage.target = gameObject;
                buttonMessage.trigger = UIButtonMessage.Trigger.OnClick;
            }
        }
        www.Dispose();
    }

    public void OnButtonPressed(GameObject Icon)
    {
        // The index is recovered from the suffix after ICON_PREFIX, so AdsIcon_2 gives 2, which
        // matches the order the ads were added to the lists.
        int index = int.Parse(Icon.name.Replace(ICON_PREFIX,String.Empty));
        Application.OpenURL(m_urlList[index]);
        Native.TrackPageView("/result_ad/" + m_titleList[index]);
    }
}
