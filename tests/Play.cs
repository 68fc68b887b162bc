using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's scenes as the host does: typed commands through Program.Run.
public abstract class Play
{
	protected static void Start(int scene, int level = 1, int unlocked = 0, params (string key, int value)[] saved)
	{
		Host.Reset();
		Host.Echo = false;
		PlayerPrefs.DeleteAll();
		if (unlocked > 0) PlayerPrefs.SetInt("unlock_Level", unlocked);
		foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
		GameMaster.GameLevel = level;
		Scenes.Register();
		Host.Load(scene);
	}

	protected static GameController Game => GameController.staticScript;

	// A battle with no waves, so each test sets up the few objects it needs.
	protected static void Quiet(int level = 1)
	{
		Start(2, level);
		Run("frames 1");
		foreach (var t in GameController.ListEnemy().ToList()) { GameController.RemoveEnemy(t); Object.Destroy(t.gameObject); }
		Game.SoldierNumber = 0;
		Run("frames 1");
	}

	// A soldier placed as GameController spawns one: tagged, on the enemy layer, in the enemy list.
	protected static Transform SpawnSoldier(Vector3 at)
	{
		var t = (Transform)Object.Instantiate(Game.prefabEnemy, at, Quaternion.identity);
		t.gameObject.tag = "Soldier";
		t.gameObject.layer = 9;
		GameController.ListEnemy().Add(t);
		return t;
	}

	protected static int FramesUntil(System.Func<bool> done, int max)
	{
		for (int i = 1; i <= max; i++) { Run("frames 1"); if (done()) return i; }
		return -1;
	}

	protected static void Run(params string[] commands)
	{
		foreach (var c in commands) Program.Run(c);
	}

	protected static void Click(int button, float x, float y) =>
		Run($"mouse {x} {y}", "frames 1", $"down {button}", "frames 1", $"up {button}", "frames 1");

	protected static T Find<T>(string name = null) where T : Component =>
		Host.Objects.Where(o => name == null || o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

	protected static string[] Drawn => Host.Drawn.Select(d => d.ToString()).ToArray();
}
