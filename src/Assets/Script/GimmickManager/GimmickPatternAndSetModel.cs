/*
 * Serializable data for gimmick sequences. A GimmickSet is one parsed line of a set file, holding
 * an Id and its ordered GimmickStatus entries. Each GimmickStatus pairs a gimmick type with a pass
 * direction, and GimmickPrefabModel pairs a type with its inspector-assigned prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GimmickSet
{
    [SerializeField]
    private int m_Id;
    [SerializeField]
    private List<GimmickStatus> m_GimmickStatusList;

    /// <summary>
    /// The given list is stored as is, not copied.
    /// </summary>
    public GimmickSet( int id, List<GimmickStatus> gimmickStatusList )
    {
        Id = id;
        GimmickStatusList = gimmickStatusList;
    }

    public int Id
    {
        get { return m_Id; }
        set { m_Id = value; }
    }

    /// <summary>
    /// GimmickManager walks this list by position, one entry per road, so order matters.
    /// </summary>
    public List<GimmickStatus> GimmickStatusList
    {
        get { return m_GimmickStatusList; }
        set { m_GimmickStatusList = value; }
    }
}

// ギミックのステータス
[Serializable]
public class GimmickStatus
{
    [SerializeField]
    private GimmickType m_GimmickType;
    [SerializeField]
    private GimmickReverse m_GimmickReverse;

    public GimmickStatus( GimmickType type, GimmickReverse reverse )
    {
        m_GimmickType = type;
        m_GimmickReverse = reverse;
    }

    public GimmickType GimmickType
    {
        get { return m_GimmickType; }
        set { m_GimmickType = value; }
    }

    public GimmickReverse GimmickReverse
    {
        get { return m_GimmickReverse; }
        set { m_GimmickReverse = value; }
    }
}

// GimmickManager用
[Serializable]
public class GimmickPrefabModel
{
    [SerializeField]
    private GimmickType m_GimmickType;
    [SerializeField]
    private GimmickTypeAbstract m_GimmickTypePrefab;

    /// <summary>
    /// GimmickManager turns a list of these into a type-keyed lookup, so each type should appear
    /// once.
    /// </summary>
    public GimmickType GimmickType
    {
        get { return m_GimmickType; }
        set { m_GimmickType = value; }
    }

    public GimmickTypeAbstract GimmickTypePrefab
    {
        get { return m_GimmickTypePrefab; }
        set { m_GimmickTypePrefab = value; }
    }
}
