/*
 * Loads a list of pause-screen ads from the server and shows one at a time as an icon with its
 * title. Next and previous buttons cycle through the ads, and a press opens the current ad's link.
 * Start hides the ad parts and the panel. requestJSON fills AdList and enables the panel, and
 * requestImage loads the icon for m_Index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class UIPauseAds : MonoBehaviour {

	public class AdModel {
		public string title;
		public string icon;
		public string url;
	};
	public List <AdModel> AdList = new List <AdModel>();

	string m_url;
	bool m_requested;
	int m_Index;

	Transform m_SpriteBg;
	UITexture m_AdTexture;
	TextMesh m_Text;
	UIPanel m_Panel;

	private static readonly string ICON_PREFIX = "AdsIcon_";

	// Use this for initialization
	void Start () {
		// Skipped once an ad list has been received.
		if( m_requested ) {
			return;
		}
		m_SpriteBg = this.transform.FindChild ("Sprite (BackGround)");
		m_AdTexture = this.transform.FindChild ("AdSprite").GetComponent<UITexture> ();
		m_Text = this.transform.FindChild ("Text").GetComponent<TextMesh> ();
		m_AdTexture.gameObject.SetActive( false );
		m_Text.gameObject.SetActive( false );
		m_Panel = this.GetComponent<UIPanel> ();
		m_Panel.enabled = false;
		StartCoroutine( requestJSON() );
	}

	IEnumerator requestJSON() {
		// 本番
		m_url = Property.ApiUrl + "ads/recommendations?app=" + Property.BundleIdentifier + "&window=landscape&market=" + GameControllerBase.MarketName() + "&type=interstitial&version=2&lang=" + ApplicationManager.CurrentLangQuery;
		WWW www = new WWW( m_url );
		yield return www;
		if (string.IsNullOrEmpty(www.text) == false) {
			m_requested = true;
			IDictionary jsonData = (IDictionary)Json.Deserialize(www.text);
			if (jsonData != null && jsonData ["ads"] != null) {
				m_Panel.enabled = true;
				int index = 0;
				IList ads = (IList)jsonData ["ads"];
				foreach( IDictionary ad in ads ){
					AdModel adModel		= new AdModel();
					adModel.icon		= (string)ad["icon"];
					adModel.url			= (string)ad["url"];
					adModel.title		= (string)ad["title"];
					AdList.Add( adModel );

					// Only the first entry's icon is fetched now; the others load when the buttons
					// reach them.
					if( index == 0 ){
						StartCoroutine( requestImage( 0 ) );
					}
					index++;
				}
			}
		}
		// A request error hides the panel even if some text came back.
		if (string.IsNullOrEmpty(www.error) == false) {
			m_Panel.enabled = false;
		}
		www.Dispose();
	}

	IEnumerator requestImage( int index ) {
		WWW www = new WWW( AdList[ index ].icon );
		yield return www;
		Texture2D tex = www.texture;
		// A response for an index the buttons have since moved past is dropped.
		if (tex != null && index == m_Index) {
			// jpgの場合は 8 * 8 で読みこまれるので省く
			if(tex.width == 8 && tex.height == 8 ){
				www.Dispose();
				yield break;
			}
			m_AdTexture.gameObject.SetActive( true );
			m_Text.gameObject.SetActive( true );

			m_AdTexture.mainTexture = tex;
			m_AdTexture.SetDimensions(370,174);
			m_Text.text = AdList[ index ].title;
		}
		www.Dispose();
	}

	public void OnAddButtonIndex( int step ) {
		if (AdList.Count == 0) {
			return;
		}
		m_Index += step;

		// Stepping past either end wraps: with 3 ads, 2 + 1 gives 0 and 0 - 1 gives 2.
		if (m_Index < 0) {
			m_Index = AdList.Count - 1;
		} else if (m_Index >= AdList.Count) {
			m_Index = 0;
		}

		StartCoroutine( requestImage( m_Index ) );
	}

	public void OnPushNext (){
		OnAddButtonIndex (1);
	}

	public void OnPushPrev (){
		OnAddButtonIndex (-1);
	}

	public void OnAdButtonPressed(){
        Application.OpenURL (AdList [m_Index].url);
		// Also records a page view named by the ad title.
		Native.TrackPageView( "/pause_ad/" + AdList [m_Index].title );
	}

}
