/*
 * Makes a sprite twinkle by moving its color back and forth between its starting color and an
 * alpha-shifted copy over 0.5 seconds each way. The start time and direction are random, so stars
 * fall out of step.
 */
using UnityEngine;

public class UIStar : MonoBehaviour
{
	UISprite m_Sprite;

	float m_Time;
	bool m_IsFadingBack;
	
	Color m_BaseColor = Color.white;
	Color m_EndColor = Color.white;

	float m_TimeMax = 0.50f;

	void Init()
	{
		if(m_Sprite != null)
			return;
			
		m_Sprite = GetComponent<UISprite>();
		
		// 基本パラメータ初期化
		if(m_Sprite != null)
		{
			m_BaseColor = m_Sprite.color;
			m_EndColor = m_BaseColor;
		}
		
		// An alpha of 0.5 or less is raised by half, otherwise it is halved: 0.4 becomes 0.6 and
		// 1.0 becomes 0.5.
		if(Mathf.Abs(Color.white.a - m_BaseColor.a) >= 0.5f)
		{
			m_EndColor.a = Mathf.Clamp( m_BaseColor.a * 1.5f, 0.0f, 1.0f);
		}else
		{
			m_EndColor.a = Mathf.Clamp( m_BaseColor.a * 0.5f, 0.0f, 1.0f);
		}
		
		// 増減する方向
		if(Random.Range(0, 2) <= 0)
		{
			m_IsFadingBack = true;
		}else{
			m_IsFadingBack = false;
		}
		
		// 開始時間
		m_Time = Random.Range(0.0f, m_TimeMax);

	}
	
	// Use this for initialization
	void Start ()
	{
		Init();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While no UISprite is found, Init retries here each frame; once one is cached it returns
		// at once.
		Init();
		
		if(m_Sprite == null)
			return;
			
		if(m_IsFadingBack == false)
		{
			m_Time = Mathf.Clamp(m_Time + Time.deltaTime, 0.0f, m_TimeMax);
		
			m_Sprite.color = Color.Lerp(m_BaseColor, m_EndColor, m_Time / m_TimeMax);
		
			if(m_Time >= m_TimeMax)
			{
				m_IsFadingBack = true;
			}
		}else
		{
			m_Time = Mathf.Clamp(m_Time - Time.deltaTime, 0.0f, m_TimeMax);
		
			m_Sprite.color = Color.Lerp(m_BaseColor, m_EndColor, m_Time / m_TimeMax);
			
			if(m_Time <= 0)
			{
				m_IsFadingBack = false;
			}
		}
	}
}
