/*
 * Animates the Syuriken sprite on the title screen. Awake picks a random sprite, shows it and
 * records its parent's local position. TitleGimmickStart fires one of the trigger names at random,
 * and TitleGimmickStop puts the parent back at the recorded position before firing NONE.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UITitleGimmick : UIController
{
    public List<Sprite> SyurikenSprites = new List<Sprite>();
    public SpriteRenderer SyurikenSprite;
    Animator m_Animator;
    List<String> m_TriggerList = new List<string>() { "SYURIKEN_MOVE_1", "SYURIKEN_MOVE_2" };
    Vector3 m_DefaultSyurikenPosition;

    void Awake()
    {
        m_Animator = GetComponent<Animator>();
        SyurikenSpriteChange();
        SyurikenSprite.enabled = true;
        m_DefaultSyurikenPosition = SyurikenSprite.transform.parent.localPosition;
    }

    public void TitleGimmickStart()
    {
        // Integer Range excludes its maximum, so with two trigger names the index is 0 or 1.
        int nextTriggerIndex = UnityEngine.Random.Range(0, m_TriggerList.Count);
        m_Animator.SetTrigger(m_TriggerList[nextTriggerIndex]);
    }

    public void TitleGimmickStop()
    {
        SyurikenSprite.transform.parent.localPosition = m_DefaultSyurikenPosition;
        m_Animator.SetTrigger("NONE");
    }

    public void SyurikenSpriteChange()
    {
        int i = UnityEngine.Random.Range(0, SyurikenSprites.Count);
        SyurikenSprite.sprite = SyurikenSprites[i];
    }
}
