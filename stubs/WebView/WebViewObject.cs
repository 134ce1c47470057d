// Stand-in for the web view plug-in's WebViewObject: no browser here; it keeps the URL, visibility and margins and prints each call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    Action<string> callback;

    public string Url { get; private set; }
    public bool Visible { get; private set; }
    public (int left, int top, int right, int bottom) Margins { get; private set; }
    public List<string> EvaluatedJS { get; } = new List<string>();

    public void Init(Action<string> cb)
    {
        callback = cb;
        Console.WriteLine("WebView Init");
    }

    public void LoadURL(string url)
    {
        Url = url;
        Console.WriteLine("WebView LoadURL " + url);
    }

    public void SetVisibility(bool v)
    {
        Visible = v;
        Console.WriteLine("WebView SetVisibility " + v);
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        Margins = (left, top, right, bottom);
        Console.WriteLine($"WebView SetMargins {left} {top} {right} {bottom}");
    }

    // Kept, not run.
    public void EvaluateJS(string js)
    {
        EvaluatedJS.Add(js);
        Console.WriteLine("WebView EvaluateJS " + js);
    }

    // What the page sends to the game (the plug-in's CallFromJS); the host may call it.
    public void CallFromJS(string message)
    {
        Console.WriteLine("WebView CallFromJS " + message);
        if (callback != null) callback(message);
    }
}
