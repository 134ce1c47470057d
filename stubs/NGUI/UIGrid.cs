// Replacement of NGUI's UIGrid: lays out its active children in a row or a column of fixed-size cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        Layout(null);
    }

    // Leaves the child out of the layout (the caller destroys or moves it).
    public void RemoveChild(Transform t)
    {
        if (t == null || t.parent != transform) return;
        Layout(t);
    }

    void Layout(Transform skip)
    {
        var children = new List<Transform>();
        foreach (Transform child in transform)
            if (child != skip && child.gameObject.activeSelf) children.Add(child);

        for (int i = 0; i < children.Count; i++)
        {
            Vector3 p = children[i].localPosition;
            children[i].localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * i, 0f, p.z)
                : new Vector3(0f, -cellHeight * i, p.z);
        }
    }
}
