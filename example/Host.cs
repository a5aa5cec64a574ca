using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the part of Unity's player. It loads scene 0, runs frames of 1/60 s and reads one
/// command a line from standard input (wait S, mouse X Y, down, up, key K, press NAME METHOD, show,
/// show NAME); each command runs at least one frame, and a line it cannot read runs none. PlayerPrefs
/// are saved at the end of input.
/// </summary>
public static class Host
{
	public const float FrameTime = 1 / 60f;
	static bool registered;

	public static void Main()
	{
		Start(0);
		string line;
		while ((line = Console.ReadLine()) != null) Run(line, Console.Out);
		PlayerPrefs.Save();
	}

	/// <summary>Loads a scene and runs its first frame.</summary>
	public static void Start(int level)
	{
		if (!registered) Scenes.Register();
		registered = true;
		Application.LoadLevel(level);
		Step();
	}

	/// <summary>Runs a frame; a scene that it loaded runs its first frame too.</summary>
	static void Step()
	{
		if (Engine.Frame(FrameTime)) Engine.Frame(FrameTime);
	}

	public static void Run(string line, TextWriter output)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "wait" when words.Length > 1 && Number(words[1], out float seconds):
				for (int i = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i > 0; i--) Engine.Frame(FrameTime);
				return;
			case "mouse" when words.Length > 2 && Number(words[1], out float x) && Number(words[2], out float y):
				Engine.SetMouse(new Vector2(x, y));
				break;
			case "down": Engine.SetMouseButton(true); break;
			case "up": Engine.SetMouseButton(false); break;
			case "key" when words.Length > 1 && Enum.TryParse(words[1], out KeyCode key): Engine.PressKey(key); break;
			case "press" when words.Length > 2: Press(words[1], words[2], output); break;
			case "show":
				if (words.Length > 1) ShowObject(words[1], output);
				else Show(output);
				break;
			default:
				output.WriteLine("unknown command: " + line);
				return;
		}
		Step();
	}

	static bool Number(string word, out float value)
	{
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>The scene's object of that name, an active one first.</summary>
	public static GameObject Find(string name)
	{
		GameObject found = null;
		foreach (GameObject go in Engine.sceneObjects)
			if (go.name == name && (found == null || go.activeInHierarchy && !found.activeInHierarchy)) found = go;
		return found;
	}

	/// <summary>A UI button's click: calls the method on the object, as NGUI's hook would.</summary>
	static void Press(string name, string method, TextWriter output)
	{
		GameObject target = Find(name);
		if (target != null)
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
			{
				MethodInfo hook = behaviour.GetType().GetMethod(method, Type.EmptyTypes);
				if (hook == null) continue;
				hook.Invoke(behaviour, null);
				return;
			}
		output.WriteLine("no " + method + " on " + name);
	}

	static void Show(TextWriter output)
	{
		output.WriteLine("scene " + Engine.loadedLevelName);
		if (Engine.loadedLevelName == "room" && GameManager.instance != null)
		{
			output.WriteLine(Text("mode {0}, input {1}, score {2}, box score {3}, boxes sent {4}", GameManager.gameMode,
				GameManager.inputMode, GameManager.score, GameManager.boxScore, GameManager.instance.boxesSent));
			foreach (GameObject junk in GameObject.FindGameObjectsWithTag("Junk"))
				output.WriteLine(Text("junk {0} at {1}, scale {2:F2}{3}", junk.name, (Vector2)junk.transform.position,
					junk.transform.localScale.x, GameManager.boxContentsTriggerList.junkList.Contains(junk) ? ", in the box" : ""));
		}
		foreach (GameObject go in Engine.sceneObjects)
			if (go.activeInHierarchy && go.GetComponent<UILabel>() is UILabel label && label.text != "")
				output.WriteLine("label " + go.name + ": " + label.text);
	}

	static void ShowObject(string name, TextWriter output)
	{
		GameObject go = Find(name);
		if (go == null)
		{
			output.WriteLine("no object " + name);
			return;
		}
		output.WriteLine(Text("{0}: {1}, position {2}, scale {3}", go.name, go.activeInHierarchy ? "active" : "inactive",
			go.transform.position, go.transform.localScale));
		foreach (Component c in go.GetComponents<Component>())
		{
			string state = c switch
			{
				UILabel label => "text \"" + label.text + "\"",
				TextMesh mesh => "text \"" + mesh.text + "\"",
				SpriteRenderer sprite => Text("enabled {0}, colour {1}, sprite {2}", sprite.enabled, sprite.color, sprite.sprite?.name),
				UI2DSprite sprite => Text("colour {0}, fill {1:F2}", sprite.color, sprite.fillAmount),
				UIPanel panel => "clip offset " + panel.clipOffset,
				UIButton button => "sprite " + button.normalSprite2D?.name,
				UITweener tween => Text("enabled {0}, factor {1:F2}", tween.enabled, tween.tweenFactor),
				Camera camera => Text("enabled {0}, rect {1}, size {2:F2}", camera.enabled, camera.rect, camera.orthographicSize),
				ParticleSystem particles => "playing " + particles.isPlaying,
				AudioSource audio => Text("playing {0}, volume {1:F2}", audio.isPlaying, audio.volume),
				LineRenderer line => "vertices " + line.positions.Length,
				Renderer renderer => Text("sorting {0} {1}", renderer.sortingLayerName, renderer.sortingOrder),
				Behaviour behaviour => "enabled " + behaviour.enabled,
				_ => null
			};
			if (state != null) output.WriteLine("  " + c.GetType().Name + ": " + state);
		}
	}

	static string Text(string format, params object[] args)
	{
		return string.Format(CultureInfo.InvariantCulture, format, args);
	}
}
