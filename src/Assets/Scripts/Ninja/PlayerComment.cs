/*
 * Shows a random comment sprite beside the player when certain gimmicks are hit. The bubble is
 * kept on the side that matches GameController's current lane. PlayComment fires the animation,
 * and Update repositions the bubble every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerComment : Singleton<PlayerComment>
{
	[SerializeField]
	private SpriteRenderer m_CommentSpriteRenderer;
	[SerializeField]
	private Animator m_CommentAnimator;
	[SerializeField]
	private List<Sprite> m_CommentSprites;
	[SerializeField]
	private GameObject m_BackGround;
	protected override void Init(){
		m_CommentSpriteRenderer.sprite = null;
	}

	public void PlayComment(string gimmickName){
		// Integer Random.Range excludes its maximum, so values 0–4 give a one-in-five chance.
		if(UnityEngine.Random.Range(0,5) == 1){
			// This is a substring match, so any name containing one of these four tags qualifies.
			if(gimmickName.IndexOf("GimmickType_14") >= 0 ||  gimmickName.IndexOf("GimmickType_15") >= 0 ||  gimmickName.IndexOf("GimmickType_16") >= 0 ||  gimmickName.IndexOf("GimmickType_17") >= 0){
				float x = 0;
				// Lane 1 puts the bubble at x 0.89 with its background turned 180° about Y, and
				// every other lane mirrors it to -0.89.
				if(GameController.I.CurrentLane == 1){
					x = 0.89f;
					m_BackGround.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
				}else{
					x = -0.89f;
					m_BackGround.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
				}
				this.transform.localPosition = new Vector3(x,0.3f,0.0f);

				m_CommentSpriteRenderer.sprite = m_CommentSprites[UnityEngine.Random.Range(0,m_CommentSprites.Count)];
				m_CommentAnimator.SetTrigger("COMMENT");
			}
		}
	}

	public void Update(){
		float x = 0;
		if(GameController.I.CurrentLane == 1){
			x = 0.89f;
			m_BackGround.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
		}else{
			x = -0.89f;
			m_BackGround.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
		}
		this.transform.localPosition = new Vector3(x,0.3f,0.0f);
	}
}
