using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// A run from the menu's Start to the result, and the rules it rests on.
public class RunTests
{
	/// <summary>
	/// Path prefix of the portrait UI root that every button path below starts from.
	/// </summary>
	const string P = "Common/UI Root (2D) Portrait/";

	/// <summary>Start on the menu, the tutorial's Skip on a first run, the start tap: the run is on.</summary>
	internal static void ToGame(bool skip = true)
	{
		// When skip is false, "wait 0" takes the Skip tap's place, so only the start tap is made.
		World.Do("click " + P + "Menu/Panels/Panel Title/Button Start", "wait 3", skip ? "tap 320 100" : "wait 0", "tap 320 600");
	}

	/// <summary>Waits (a second at a time) until the run has ended; the statuses seen.</summary>
	internal static List<string> ToResult()
	{
		List<string> seen = new List<string>();
		// At most 90 one-second waits. The i == 0 test guards the empty list, and the loop stops
		// right after the first status showing app=RESULT. A run that never ends gives 90
		// statuses, none of them RESULT.
		for (int i = 0; i < 90 && (i == 0 || !seen[i - 1].Contains("app=RESULT")); i++)
		{
			seen.Add(World.Do("wait 1", "status"));
		}
		return seen;
	}

	/// <summary>Plays as one who goes for an item (they lie in random lanes): holds the side of the next item ahead
	/// until one is caught (it flies to the counter).</summary>
	internal static void CatchAnItem()
	{
		// Caught items are moved under MoveItemParent, so the loop stops at the first catch.
		// Otherwise it gives up after 300 steps of 0.1 s.
		for (int i = 0; i < 300 && ItemManager.I.MoveItemParent.transform.childCount == 0; i++)
		{
			float y = Player.I.transform.position.y;
			// The nearest item that is active, not yet caught and above the player.
			Item next = Object.FindObjectsOfType<Item>().Where(it => it.gameObject.activeInHierarchy && !it.IsGetItem && it.transform.position.y > y)
				.OrderBy(it => it.transform.position.y).FirstOrDefault();
			// With no item ahead, x is 0, which means release and the middle lane.
			float x = next == null ? 0f : next.transform.position.x;
			// Left of -0.5 holds the left half for lane 1, right of 0.5 holds the right half for
			// lane 3, and anything between lets go for lane 2.
			World.Do(x < -0.5f ? "touch 100 600" : x > 0.5f ? "touch 540 600" : "release", "wait 0.1");
		}
		// Lets go so no touch stays held into later commands.
		World.Do("release");
	}

	internal static int Value(string status, string key)
	{
		// The leading space keeps the key from matching the end of a longer key. Only unsigned
		// digits match. A missing key leaves an empty group, and int.Parse then throws.
		return int.Parse(Regex.Match(status, " " + key + "=(\\d+)").Groups[1].Value);
	}

	[Fact]
	public void StartTutorialTapLanesScoreItemsLivesAndSpeedToTheResult()
	{
		World.Start();
		Assert.Contains("app=GAME game=TUTORIAL", World.Do("click " + P + "Menu/Panels/Panel Title/Button Start", "wait 3", "status"));
		// a first run: the guidance holds the start tap until Skip (which saves the tutorial flag)
		Assert.Contains("game=TUTORIAL", World.Do("tap 320 600", "wait 0.5", "status"));
		// The first tap is Skip; only then does the start tap start the run.
		Assert.Contains("game=GAME", World.Do("tap 320 100", "tap 320 600", "wait 0.5", "status"));
		Assert.True(CustomSaveData.save_field.tutorialFlag);

		// Holding the left half gives lane 1 and the right half gives lane 3. Letting go brings
		// the ninja back to lane 2.
		Assert.Contains("lane=1", World.Do("touch 100 600", "wait 0.3", "status"));
		Assert.Contains("lane=3", World.Do("touch 540 600", "wait 0.3", "status"));
		Assert.Contains("lane=2", World.Do("release", "wait 0.3", "status"));

		// Score taken before the catch, so the result's score can be compared with it.
		string before = World.Do("status");
		Assert.Contains("lives=3", before);
		CatchAnItem();
		string result = ToResult().Last();
		Assert.Contains("app=RESULT game=RESULT", result);
		Assert.Contains("screen Result", result);
		Assert.Contains("lives=0", result);
		Assert.True(Value(result, "score") > Value(before, "score"));
		Assert.True(Value(result, "speed") > 0);
		Assert.True(Value(result, "items") > 0);
	}

	[Fact]
	public void GimmickSetsFollowTheDataTutorialEasyNormalHardAndBonusWithReversedOnesTurned()
	{
		World.Start();
		ToGame();
		GameController.I.IsUltimate = true; // no hits: the run goes on
		// the gimmick on each road, by height: its number (":R" when turned about Y), "C" for the clear line
		SortedDictionary<float, string> roads = new SortedDictionary<float, string>();
		// Set once any moving gimmick's second child changes its local position between two
		// frames.
		bool moved = false;
		Dictionary<GimmickTypeAbstract, Vector3> before = new Dictionary<GimmickTypeAbstract, Vector3>();
		// 2700 steps.
		for (int i = 0; i < 60 * 45; i++)
		{
			Host.Step();
			foreach (GimmickTypeAbstract g in Object.FindObjectsOfType<GimmickTypeAbstract>())
			{
				// Skips gimmicks that are inactive or not placed under a Road.
				if (!g.gameObject.activeInHierarchy || g.transform.parent.GetComponent<Road>() == null)
				{
					continue;
				}
				// Substring(12) drops the 12 characters of "GimmickType_", so GimmickType_5
				// becomes "5".
				string name = g is GimmickType_Clear ? "C" : g is BonusGimmick ? "18" : g.GetType().Name.Substring(12);
				// Only the first gimmick seen at each height is kept. ":R" marks a Y angle within
				// 1 degree of 180.
				roads.TryAdd(g.transform.position.y, name + (Mathf.Abs(g.transform.eulerAngles.y - 180f) < 1f ? ":R" : ""));
				if (g is MoveGimmickTypeAbstract)
				{
					Vector3 child = g.transform.GetChild(1).localPosition;
					// Needs a position from an earlier frame; the first sighting only records one.
					moved |= before.TryGetValue(g, out Vector3 last) && last != child;
					before[g] = child;
				}
			}
		}
		// Joined in height order and cut at each clear line: "3,5,C,7,C" gives "3,5" and ",7", and
		// empty pieces are dropped.
		string[] sets = string.Join(",", roads.Values).Split(",C", System.StringSplitOptions.RemoveEmptyEntries);
		Assert.True(sets.Length > 10);
		string[] order = { "Tutorial", "Easy", "Normal", "Hard" };
		// The last set is left out because it can be cut short when the loop stops.
		for (int i = 0; i < sets.Length - 1; i++)
		{
			// Set 0 comes from Tutorial, 1 from Easy, 2 from Normal, and every later one from
			// Hard. Any set may be a Bonus one.
			string[] lines = Lines(order[System.Math.Min(i, 3)]);
			Assert.True(lines.Contains(sets[i].TrimStart(',')) || Lines("Bonus").Contains(sets[i].TrimStart(',')), sets[i]);
		}
		Assert.Contains(sets, s => s.Contains("18"));
		Assert.True(moved);
		// passing types 14 to 17 now and then shows the ninja's comment
		Assert.NotNull(GameObject.Find("PlayerComment/Comment").GetComponent<SpriteRenderer>().sprite);

		// a set that names a gimmick with no prefab skips it and goes on to its clear line
		string source = Path.Combine(System.AppContext.BaseDirectory, "Resources");
		// A per-process copy, so the tutorial file can be rewritten without touching the built
		// resources.
		string resources = Path.Combine(Path.GetTempPath(), "ninja-tests-" + System.Environment.ProcessId + "-resources");
		foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(resources, Path.GetRelativePath(source, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy, true);
		}
		string tutorial = Path.Combine(resources, "GimmickSet/GimmickSetTutorial.txt");
		// Every tutorial line becomes the same set.
		File.WriteAllLines(tutorial, File.ReadAllLines(tutorial).Select(l => "1,0,20,0,3,0"));
		World.Start(resources: resources);
		ToGame();
		GameController.I.IsUltimate = true;
		// Speed after 15 s shows the run went on past that set.
		Assert.True(Value(World.Do("wait 15", "status"), "speed") > 0);
	}

	// The set lines of a GimmickSet file without the empty roads (0).
	static string[] Lines(string name)
	{
		string text = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources/GimmickSet/GimmickSet" + name + ".txt"));
		// Trim also removes a '\r' left by CRLF files. Zeros are dropped, so "1,0,20,0,3,0"
		// becomes "1,20,3".
		return text.Split('\n').Select(l => string.Join(",", l.Trim().Split(',').Where(v => v != "0"))).ToArray();
	}

	[Fact]
	public void TheHeldHalfPicksTheLaneLettingGoComesBackAndThePauseButtonIsNoLane()
	{
		World.Start();
		// the start tap on the right picks lane 3; let go, the ninja comes back to lane 2
		World.Do("click " + P + "Menu/Panels/Panel Title/Button Start", "wait 3", "tap 320 100", "tap 540 600");
		Assert.Contains("lane=2", World.Do("wait 0.3", "status"));
		// a touch of one frame
		Assert.Contains("lane=2", World.Do("touch 100 600", "release", "wait 0.3", "status"));
		// The pause button's spot picks no lane while held, and letting go there pauses.
		Assert.Contains("lane=2", World.Do("touch 600 1100", "wait 0.3", "status"));
		Assert.Contains("game=PAUSE", World.Do("release", "status"));
	}

	[Fact]
	public void AHitCostsALifeAndArmoursTheNinjaTillTheClipEndsNoLivesEndTheRun()
	{
		World.Start();
		ToGame();
		// Steps until the first hit.
		while (GameController.I.PlayerLife == 3)
		{
			Host.Step();
		}
		Assert.Equal(2, GameController.I.PlayerLife);
		Assert.True(Player.I.IsSuperArmor);
		// armoured, another gimmick costs nothing
		Collider2D syuriken = Object.FindObjectsOfType<CircleCollider2D>().First(c => c.name.StartsWith("Syuriken"));
		// Calls the trigger handler directly instead of waiting for a collision.
		Player.I.SendMessage("OnTriggerEnter2D", syuriken);
		Assert.Equal(2, GameController.I.PlayerLife);
		// the SUPERARMOR clip's end (EndSuperArmor) takes it away; the next two hits end the run
		for (int life = 1; life >= 0; life--)
		{
			float hit = Time.time;
			while (Player.I.IsSuperArmor)
			{
				Host.Step();
			}
			// The armour lasts 1.45 to 1.55 s of game time after a hit.
			Assert.InRange(Time.time - hit, 1.45f, 1.55f);
			Player.I.SendMessage("OnTriggerEnter2D", syuriken);
			// life counts down 1 then 0, so the second hit ends the run.
			Assert.Equal(life, GameController.I.PlayerLife);
		}
		string status = World.Do("status");
		Assert.Contains("app=RESULT game=RESULT", status);
		Assert.Contains("lives=0", status);
	}

	[Fact]
	public void ClearLinesRaiseTheSpeedUpToTheNinjasMaximumAndPushTheInkBackTillItCatchesUp()
	{
		World.Start();
		ToGame();
		GameController.I.IsUltimate = true; // no hits: only the ink can end the run
		int pushedAtMaximum = 0;
		// Stops after two push-backs at maximum speed, or after 10800 frames.
		for (int frame = 0; pushedAtMaximum < 2 && frame < 60 * 180; frame++)
		{
			// Read before the step, so only the frame where the recover effect starts is counted.
			bool recovering = Ink.I.IsRecoverEffect;
			Host.Step();
			// With IsUltimate set, the state must stay GAME throughout.
			Assert.Equal(GameController.STATE.GAME, GameController.I.GetCurrentStateNo());
			if (!recovering && Ink.I.IsRecoverEffect && GameController.I.IsMaxSpeed)
			{
				pushedAtMaximum++;
			}
		}
		// NORMAL: 6.3 and 0.5 a level passes its maximum 9.3 at level 7, which then stays; each clear line still
		// pushes the ink back
		Assert.Equal(2, pushedAtMaximum);
		Assert.Equal(7, GameController.I.PlayerSpeedIndex);
		// 6.3 + 7 × 0.5 = 9.8, capped to 9.3, compared to 3 decimals.
		Assert.Equal(9.3f, Player.I.GetComponent<Rigidbody2D>().velocity.y, 3);

		// twenty seconds without a clear line: the ink catches up and ends the run
		Ink.I.IsRecoverEffect = false;
		// Moves the ink's start back 20 s, so it catches up on the next frame.
		Ink.I.VirticalMoveStartTime = Time.time - 20f;
		string status = World.Do("wait 0.1", "status");
		Assert.Contains("app=RESULT", status);
		// Lives untouched: the ink, not a hit, ended the run.
		Assert.Contains("lives=3", status);
	}
}
