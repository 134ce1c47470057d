// The example's commands: input delivered to the frame loop, NGUI clicks and messages, and the status print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Commands
{
	/// <summary>
	/// Numbers are parsed and printed with '.' as the decimal point whatever the system culture.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// Release lifts the mouse where the last touch left it.
	/// </summary>
	static Vector3 s_LastTouch;

	/// <summary>Runs one command line; what it has to say goes to output (the game's own prints go to the console).</summary>
	public static void Run(string line, TextWriter output)
	{
		line = line.Trim();
		if (line.Length == 0)
		{
			return;
		}
		// A line without a space is a bare command: rest is "" and args is empty.
		// RemoveEmptyEntries drops the blanks left by repeated spaces.
		int space = line.IndexOf(' ');
		string name = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Missing arguments throw IndexOutOfRangeException, bad numbers FormatException and an
		// unknown key ArgumentException. Each becomes one error line; any other exception
		// propagates.
		try
		{
			switch (name)
			{
				case "wait":
					Host.Run(Number(args, 0));
					break;
				case "touch":
					Touch(Number(args, 0), Number(args, 1));
					break;
				case "release":
					Release();
					break;
				case "tap":
					// A finger's tap lasts a few frames (the tutorial reads the touch in the fixed steps, 0.02 s apart).
					for (int i = 0; i < 3; i++)
					{
						Touch(Number(args, 0), Number(args, 1));
					}
					Release();
					break;
				case "key":
					Host.PressKey(Enum.Parse<KeyCode>(rest, true));
					Host.Step();
					Host.Step();
					break;
				case "click":
					Click(rest, output);
					break;
				case "type":
					TypeText(rest, output);
					break;
				case "send":
					Send(rest, output);
					break;
				case "status":
					Status(output);
					break;
				default:
					output.WriteLine("error: unknown command " + name);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			output.WriteLine("error: " + line + ": " + e.Message);
		}
	}

	static float Number(string[] args, int i)
	{
		return float.Parse(args[i], Inv);
	}

	/// <summary>Holds the mouse (the touch) at a screen point for one frame.</summary>
	static void Touch(float x, float y)
	{
		s_LastTouch = new Vector3(x, y, 0);
		Host.SetMouse(true, s_LastTouch);
		Host.Step();
	}

	static void Release()
	{
		Host.SetMouse(false, s_LastTouch);
		Host.Step();
	}

	static void Click(string path, TextWriter output)
	{
		GameObject go = Active(path, output);
		if (go == null)
		{
			return;
		}
		// NGUI's camera does not hit a switched-off collider
		BoxCollider box = go.GetComponent<BoxCollider>();
		// An object with no BoxCollider still gets OnClick.
		if (box != null && !box.enabled)
		{
			output.WriteLine("error: collider off " + path);
			return;
		}
		// DontRequireReceiver: no error when nothing handles OnClick.
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.Step();
	}

	/// <summary>type PATH TEXT: the text into the UIInput at PATH (its label shows it).</summary>
	static void TypeText(string rest, TextWriter output)
	{
		string text;
		// With minWords 0 the path may take every word, leaving an empty text that clears the
		// input.
		GameObject go = Active(SplitPath(rest, 0, out text), output);
		if (go == null)
		{
			return;
		}
		UIInput input = go.GetComponent<UIInput>();
		if (input == null)
		{
			output.WriteLine("error: no UIInput at " + PathOf(go.transform));
			return;
		}
		input.value = text;
	}

	/// <summary>send PATH METHOD [ARG]: SendMessage with an optional argument (true/false, a number, "x,y" for a
	/// Vector2, else a string), then one frame.</summary>
	static void Send(string rest, TextWriter output)
	{
		string after;
		// minWords 1 keeps at least the method name out of the path.
		GameObject go = Active(SplitPath(rest, 1, out after), output);
		if (go == null)
		{
			return;
		}
		// At most two parts: the method name, then the rest as one argument, so a string argument
		// may hold spaces.
		string[] parts = after.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
		{
			output.WriteLine("error: send needs a method");
			return;
		}
		if (parts.Length == 1)
		{
			go.SendMessage(parts[0], SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			go.SendMessage(parts[0], Argument(parts[1].Trim()), SendMessageOptions.DontRequireReceiver);
		}
		Host.Step();
	}

	/// <summary>
	/// Order matters. "3" becomes an int rather than a float, and "1.5" a float. "1,2" fails the
	/// float parse (no thousands separator is allowed) and becomes Vector2(1, 2). Anything else
	/// stays a string, and bool.TryParse ignores case, so "True" is a bool.
	/// </summary>
	static object Argument(string text)
	{
		if (bool.TryParse(text, out bool b))
		{
			return b;
		}
		if (int.TryParse(text, NumberStyles.Integer, Inv, out int i))
		{
			return i;
		}
		if (float.TryParse(text, NumberStyles.Float, Inv, out float f))
		{
			return f;
		}
		string[] xy = text.Split(',');
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, Inv, out float x) && float.TryParse(xy[1], NumberStyles.Float, Inv, out float y))
		{
			return new Vector2(x, y);
		}
		return text;
	}

	//===================================================================================
	// Paths
	//===================================================================================

	/// <summary>Paths hold spaces ("Common/UI Root (2D) Portrait/..."): the path is the longest prefix of words that
	/// names an object, leaving at least minWords words after it.</summary>
	static string SplitPath(string text, int minWords, out string after)
	{
		// Empty words are kept, so a double space stays inside a path. E.g. "Menu/Button Right
		// hello" with minWords 0 tries three words, then two, and returns "Menu/Button Right" with
		// after = "hello". If no prefix names an object, the whole text comes back with nothing
		// after it, and the caller reports it as missing.
		string[] words = text.Split(' ');
		for (int n = words.Length - minWords; n >= 1; n--)
		{
			string path = string.Join(" ", words, 0, n);
			if (Find(path) != null)
			{
				after = string.Join(" ", words, n, words.Length - n);
				return path;
			}
		}
		after = "";
		return text;
	}

	/// <summary>The scene object at path: a full path from its root, or the end of one (e.g. "Menu/Button Right");
	/// active objects first.</summary>
	public static GameObject Find(string path)
	{
		// GameObject.Find sees active objects only. Inactive ones are found by the scan below,
		// where the first active match wins over the first inactive one.
		GameObject go = GameObject.Find(path);
		if (go != null)
		{
			return go;
		}
		GameObject inactive = null;
		foreach (GameObject candidate in Host.SceneObjects)
		{
			string full = PathOf(candidate.transform);
			// The "/" makes the suffix match whole names, so "Button" does not match
			// ".../MyButton".
			if (full == path || full.EndsWith("/" + path))
			{
				if (candidate.activeInHierarchy)
				{
					return candidate;
				}
				inactive ??= candidate;
			}
		}
		return inactive;
	}

	static GameObject Active(string path, TextWriter output)
	{
		GameObject go = Find(path);
		if (go == null)
		{
			output.WriteLine("error: no object " + path);
			return null;
		}
		// Commands act only on active objects, though Find may return an inactive one.
		if (!go.activeInHierarchy)
		{
			output.WriteLine("error: inactive " + PathOf(go.transform));
			return null;
		}
		return go;
	}

	public static string PathOf(Transform t)
	{
		string path = t.name;
		for (Transform p = t.parent; p != null; p = p.parent)
		{
			path = p.name + "/" + path;
		}
		return path;
	}

	//===================================================================================
	// Status
	//===================================================================================

	public static void Status(TextWriter output)
	{
		GameController game = GameController.I;
		Player player = Player.GetInstance();
		StringBuilder head = new StringBuilder();
		head.Append("app=").Append(App.State != null ? App.State.CurrentStateNo.ToString() : "-");
		if (game != null)
		{
			head.Append(" game=").Append(game.GetCurrentStateNo());
			head.Append(" pause=").Append(GameController.IsPause);
			head.Append(" score=").Append(game.Score);
			head.Append(" best=").Append(CustomSaveData.save_field.bestScore);
			head.Append(" items=").Append(game.ItemCount);
			head.Append(" lives=").Append(game.PlayerLife);
			head.Append(" lane=").Append(game.CurrentLane);
			head.Append(" y=").Append(player != null ? player.transform.position.y.ToString("0.0", Inv) : "-");
			head.Append(" speed=").Append(game.PlayerSpeedIndex);
			head.Append(" ninja=").Append(game.CurrentNinjaType);
		}
		// "0.##" prints 1 as "1" and 0.5 as "0.5".
		head.Append(" timeScale=").Append(Time.timeScale.ToString("0.##", Inv));
		UISprite fade = App.UI != null ? App.UI.Fade : null;
		if (fade != null && fade.color.a > 0f)
		{
			head.Append(" fade=").Append(fade.color.a.ToString("0.00", Inv));
		}
		if (player != null)
		{
			head.Append(" v=").Append(player.GetComponent<Rigidbody2D>().velocity.y.ToString("0.0", Inv));
		}
		output.WriteLine(head.ToString());

		// The open screens: the active controllers directly under the UI root.
		if (Scene.UIRootObject != null)
		{
			// Only direct children count, not screens nested deeper.
			foreach (Transform child in Scene.UIRootObject.transform)
			{
				if (child.gameObject.activeInHierarchy && child.GetComponent<UIController>() != null)
				{
					output.WriteLine("screen " + child.name + ": " + Shown(child.gameObject));
				}
			}
		}

		foreach (GameObject go in Host.SceneObjects)
		{
			WebViewObject view = go.GetComponent<WebViewObject>();
			if (view != null && view.Visible)
			{
				output.WriteLine("webview " + view.Url);
			}
		}

		SoundManager sound = App.Sound;
		if (sound != null)
		{
			foreach (SoundObject playing in sound.m_Object)
			{
				if (playing != null && !playing.IsReady())
				{
					// its state unless playing; while cross-fading (FADE2_OUT) the key is the next BGM's: the clip still heard
					object state = Scene.Get(playing, "m_State");
					// A playing sound adds nothing; any other state is printed after the volume.
					string fading = state.ToString() == "PLAY" ? "" : " " + state;
					if (state.ToString() == "FADE2_OUT")
					{
						fading += " " + ((AudioSource)Scene.Get(playing, "m_AudioSource")).clip.name;
					}
					output.WriteLine("sound " + Scene.Get(playing, "m_Key") + " vol=" + playing.GetVolume().ToString("0.00", Inv) + fading);
				}
			}
		}
	}

	/// <summary>A screen's labels (name=text) and sprite names that are shown: active, enabled, not transparent, and
	/// on the screen (a carousel panel moved aside is not).</summary>
	static string Shown(GameObject screen)
	{
		List<string> labels = new List<string>();
		// false leaves out widgets on inactive objects.
		foreach (UILabel label in screen.GetComponentsInChildren<UILabel>(false))
		{
			if (label.enabled && OnScreen(label) && !string.IsNullOrEmpty(label.text))
			{
				labels.Add(label.name + "=" + label.text);
			}
		}
		List<string> sprites = new List<string>();
		foreach (UISprite sprite in screen.GetComponentsInChildren<UISprite>(false))
		{
			if (sprite.enabled && OnScreen(sprite) && sprite.color.a > 0f && !string.IsNullOrEmpty(sprite.spriteName))
			{
				sprites.Add(sprite.spriteName);
			}
		}
		return "labels[" + string.Join(" ", labels) + "] sprites[" + string.Join(" ", sprites) + "]";
	}

	static bool OnScreen(UIWidget widget)
	{
		if (!widget.gameObject.activeInHierarchy)
		{
			return false;
		}
		Vector3 p = Scene.NGUICamera.WorldToScreenPoint(widget.transform.position);
		// Bounds are inclusive and tested on the transform position: a widget whose position is
		// off-screen counts as hidden even if part of it shows.
		return p.x >= 0f && p.x <= UnityEngine.Screen.width && p.y >= 0f && p.y <= UnityEngine.Screen.height;
	}
}
