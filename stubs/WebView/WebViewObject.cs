// Stand-in for the web view plug-in's WebViewObject: no browser here; it keeps the URL and visibility and prints each call.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public string Url { get; private set; }
    public bool Visible { get; private set; }

    /// <summary>
    /// cb is dropped here, while the plug-in calls it with messages from the page.
    /// </summary>
    public void Init(Action<string> cb)
    {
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
        Console.WriteLine("WebView SetMargins " + left + " " + top + " " + right + " " + bottom);
    }

    // Not run: no page here.
    public void EvaluateJS(string js)
    {
        Console.WriteLine("WebView EvaluateJS " + js);
    }
}
