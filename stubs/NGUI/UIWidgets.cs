// Replacement of NGUI's widgets (UIWidget, UILabel, UISprite, UITexture) and UIAtlas: plain state, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Material material;
    public Texture mainTexture;
}

[Serializable]
public class UISpriteData
{
    public string name;
}

// An atlas's sprite data by name (the host's atlases hold none: there is no art here).
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        return spriteList.Find(s => s.name == name);
    }
}
