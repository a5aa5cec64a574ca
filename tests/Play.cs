using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start's scenes with its own commands. Each test starts a scene afresh, as a new run of
/// the game would: no saved preferences, the game's statics as at launch, a fixed random seed.
/// </summary>
static class Play
{
	public const float SpawnerX = 1.8f, SpawnerY = 3;

	public static void Title() { Start(0); }
	public static void Room() { Start(1); }

	static void Start(int level)
	{
		PlayerPrefs.DeleteAll();
		Engine.SetMouseButton(false);
		GameManager.score = 0;
		GameManager.boxScore = 0;
		GameManager.inputMode = GameManager.InputMode.drag;
		SoundManager.currentSong = SoundManager.Songs.normal;
		Random.seed = 7;
		Host.Start(level);
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines) Host.Run(line, TextWriter.Null);
	}

	public static string Show(string name = null)
	{
		StringWriter output = new StringWriter();
		Host.Run(name == null ? "show" : "show " + name, output);
		return output.ToString();
	}

	public static void Mouse(float x, float y)
	{
		Run(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", x, y));
	}

	public static void Click(float x, float y)
	{
		Mouse(x, y);
		Run("down", "up");
	}

	/// <summary>Drags what lies at the spawner (the newest item) to x, y and lets go.</summary>
	public static GameObject DragTop(float x, float y)
	{
		GameObject top = System.Array.FindLast(Junk, junk => junk.transform.position == new Vector3(SpawnerX, SpawnerY, 0));
		Mouse(SpawnerX, SpawnerY);
		Run("down");
		Mouse(x, y);
		Run("up");
		return top;
	}

	public static GameObject Find(string name) { return Host.Find(name); }
	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	public static GameObject[] Junk { get { return GameObject.FindGameObjectsWithTag("Junk"); } }

	/// <summary>Packs the three opening items into the box, side by side: 62.5 % full.</summary>
	public static GameObject[] PackThree()
	{
		Run("wait 2");
		return new[] { DragTop(-2.2f, -1.2f), DragTop(-0.7f, -1.2f), DragTop(-2.2f, 0.3f) };
	}

	/// <summary>Waits for four items, so that two are of one kind, and packs those two side by side
	/// at the bottom of the box; the others go to the floor.</summary>
	public static GameObject[] PackPair()
	{
		Run("wait 7.1");
		GameObject[] junk = Junk;
		GameObject first = null, second = null;
		for (int i = 0; i < junk.Length && second == null; i++)
			for (int j = i + 1; j < junk.Length && second == null; j++)
				if (junk[i].name == junk[j].name)
				{
					first = junk[i];
					second = junk[j];
				}
		for (int i = junk.Length - 1; i >= 0; i--)
		{
			if (junk[i] == first) DragTop(-0.7f, -1.2f);
			else if (junk[i] == second) DragTop(-2.2f, -1.2f);
			else DragTop(-6 + 2 * i, -4);
		}
		return new[] { first, second };
	}

	public static void Near(float x, float y, Vector3 position)
	{
		Assert.InRange(position.x, x - 0.01f, x + 0.01f);
		Assert.InRange(position.y, y - 0.01f, y + 0.01f);
	}

	/// <summary>A crystal of that type, from the spawner's prefabs, placed at x, y.</summary>
	public static GameObject Crystal(PowerUpType type, float x, float y)
	{
		PowerUpSpawner spawner = Get<PowerUpSpawner>("PowerUpSpawner");
		GameObject prefab = spawner.powerUpPrefabs.Find(p => p.GetComponent<PowerUpCollector>().powerUpType == type);
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
	}
}
