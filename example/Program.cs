// The start: does Unity's part and no more. It builds the scene (Scene.cs), runs the frame loop, and turns
// typed commands into the player's taps, drags and keys. Debug.Log output is printed as it comes.
//   dotnet run --project example [-- --seed N]     (the save folder comes from GAME_SAVE_DIR)
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--seed")
				UnityEngine.Random.InitState(int.Parse(args[i + 1]));
		}
		Scene.Build(MapPanel.STAGE_NUM);
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			try
			{
				Run(line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine("! " + e.Message);
			}
		}
		return 0;
	}

	public static void Run(string[] w)
	{
		string rest = string.Join(" ", w, 1, w.Length - 1);
		switch (w[0])
		{
		case "click":
			Click(Active(rest));
			break;
		case "drag":
			if (char.IsLetter(w[1][0]))
				DragObject(Active(w[1]), float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
			else
				Drag(int.Parse(w[1]), int.Parse(w[2]), w[3]);
			break;
		case "back":
			Engine.PressKey(KeyCode.Escape);
			Engine.Run(2);
			break;
		case "wait":
			if (w[1].EndsWith("s"))
				Engine.Run((int)Math.Round(float.Parse(w[1].TrimEnd('s'), CultureInfo.InvariantCulture) / Time.deltaTime));
			else
				Engine.Run(int.Parse(w[1]));
			break;
		case "show":
			Show(Active(rest).transform, "");
			break;
		case "board":
			Board();
			break;
		case "where":
			Vector3 p = Active(rest).transform.localPosition;
			Console.WriteLine(rest + " at " + Math.Round(p.x) + ", " + Math.Round(p.y));
			break;
		default:
			Console.WriteLine("! commands: click NAME, drag X Y up|down|left|right, drag NAME DX DY, back, wait N, wait Ns, show PATH, where PATH, board");
			break;
		}
	}

	// An active object by name or by path ("GameView/GameEngine"), anywhere in the scene.
	public static GameObject Active(string path)
	{
		string[] parts = path.Split(new char[] { '/' }, 2);
		foreach (GameObject go in Scene.AllObjects())
		{
			if (go.name != parts[0] || !go.activeInHierarchy || Scene.IsPrefab(go))
				continue;
			Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
			if (t != null && t.gameObject.activeInHierarchy)
				return t.gameObject;
		}
		throw new Exception("no active object " + path);
	}

	// NGUI's tap: the touch goes down on the object, then up; OnPress(true), OnPress(false), OnClick.
	static void Click(GameObject go)
	{
		Engine.Touch(ScreenPos(go.transform));
		go.SendMessage("OnPress", true);
		Engine.Step();
		go.SendMessage("OnPress", false);
		go.SendMessage("OnClick");
		Engine.Step();
		Engine.Release();
	}

	// Press the cube at row X (0 = bottom), column Y (0 = left), move the touch 40 px, release.
	static void Drag(int x, int y, string dir)
	{
		GameObject[,] cubes = (GameObject[,])Get(GameEngine.GetInstance(), "_cubeData");
		GameObject cube = cubes[x, y];
		if (cube == null)
			throw new Exception("no cube at " + x + "," + y);
		Vector2 start = ScreenPos(cube.transform);
		Vector2 move = dir == "up" ? new Vector2(0, 40) : dir == "down" ? new Vector2(0, -40)
			: dir == "left" ? new Vector2(-40, 0) : new Vector2(40, 0);
		Engine.Touch(start);
		cube.SendMessage("OnPress", true);
		Engine.Step();
		Engine.Touch(new Vector2(start.x + move.x, start.y + move.y));
		cube.SendMessage("OnPress", false);
		Engine.Step();
		Engine.Release();
	}

	// NGUI's drag of an object: the touch goes down on it, moves DX, DY pixels in 10 frames (OnDrag), and goes up.
	static void DragObject(GameObject go, float dx, float dy)
	{
		Vector2 start = ScreenPos(go.transform);
		Engine.Touch(start);
		go.SendMessage("OnPress", true);
		Engine.Step();
		for (int i = 1; i <= 10; i++)
		{
			Engine.Touch(new Vector2(start.x + dx * i / 10, start.y + dy * i / 10));
			go.SendMessage("OnDrag", new Vector2(dx / 10, dy / 10));
			Engine.Step();
		}
		go.SendMessage("OnPress", false);
		Engine.Step();
		Engine.Release();
	}

	// Screen pixels, origin at the bottom left; the UI's world units are pixels around the screen's centre.
	static Vector2 ScreenPos(Transform t)
	{
		return new Vector2(t.position.x + Screen.width / 2, t.position.y + Screen.height / 2);
	}

	static void Show(Transform t, string indent)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		string line = indent + t.name;
		UIWidget widget = t.GetComponent(typeof(UIWidget)) as UIWidget;
		UILabel label = widget as UILabel;
		UISprite sprite = t.GetComponent(typeof(UISprite)) as UISprite;
		if (widget != null && widget.alpha <= 0)
			line += "  (hidden)";
		else if (label != null)
			line += "  \"" + label.text.Replace("\n", "\\n") + "\"";
		if (sprite != null && sprite.spriteName != "" && sprite.alpha > 0)
			line += "  [" + sprite.spriteName + "]";
		foreach (Component c in (System.Collections.Generic.List<Component>)Get(t.gameObject, "components"))
		{
			AudioSource source = c as AudioSource;
			if (source != null && source.isPlaying)
				line += "  <" + source.clip.name + " " + source.volume.ToString(CultureInfo.InvariantCulture) + ">";
		}
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), indent + "  ");
	}

	// The board by cell, top row first: each cube's type code, "." where there is none.
	static void Board()
	{
		GameEngine ge = GameEngine.GetInstance();
		GameObject[,] cubes = (GameObject[,])Get(ge, "_cubeData");
		int rows = (int)Get(ge, "row"), cols = (int)Get(ge, "colum");
		for (int x = rows - 1; x >= 0; x--)
		{
			string line = x.ToString().PadLeft(2) + " |";
			for (int y = 0; y < cols; y++)
			{
				GameCube cube = cubes[x, y] == null ? null : cubes[x, y].GetComponent(typeof(GameCube)) as GameCube;
				line += (cube == null ? "." : Get(cube, "_type").ToString()).PadLeft(4);
			}
			Console.WriteLine(line);
		}
		string foot = "    ";
		for (int y = 0; y < cols; y++)
			foot += y.ToString().PadLeft(4);
		Console.WriteLine(foot);
	}

	static object Get(object o, string field)
	{
		return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	}
}
