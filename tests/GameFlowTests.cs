/*
 * Drives wins, losses, pausing and the pause menu's buttons in the battle scene, checking saved
 * best scores, unlocked levels, time scale, menu state and scene loads. Battle starts a level and
 * runs two frames so its behaviours have started.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameFlowTests : Play
{
	static PauseMenu Menu => Game.MenuObject.GetComponent<PauseMenu>();

	static void Battle(int level = 1, int unlocked = 1)
	{
		Start(2, level, unlocked);
		Run("frames 2");
	}

	[Fact]
	public void WinSavesTheBestScoreUnlocksTheNextLevelAndShowsClearedAfterThreeSeconds()
	{
		Battle(1, 1);
		InputController.Score = 50;
		GameController.EnemyHP = 0;
		// Setting EnemyHP to 0 ends the level at once: best score and unlocked level are saved
		// before any frame runs.
		Assert.Equal(50, PlayerPrefs.GetInt("max_score_level_1"));
		Assert.Equal(2, GameMaster.UnlockLevel);
		Assert.Contains("ad: full-screen banner shown", Host.Lines);
		// The cleared menu is still hidden after 140 frames and shown by 160, with time stopped
		// and PauseStatus 1.
		Run("frames 140");
		Assert.False(Game.MenuObject.activeInHierarchy);
		Run("frames 20");
		Assert.True(Game.MenuObject.activeInHierarchy);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, Menu.PauseStatus);
		Assert.Contains(Drawn, d => d == "label \"50\" (540,335 200x50)");
		Assert.Contains(Drawn, d => d.StartsWith("textBtnPlay "));
	}

	[Fact]
	public void ALowerScoreKeepsTheBestAndAWinOnAnOlderLevelUnlocksNothing()
	{
		Start(2, 1, 3, ("max_score_level_1", 80));
		Run("frames 2");
		InputController.Score = 50;
		GameController.EnemyHP = 0;
		// 50 is below the saved 80, and winning level 1 while 3 is unlocked leaves the unlock
		// level at 3.
		Assert.Equal(80, PlayerPrefs.GetInt("max_score_level_1"));
		Assert.Equal(3, GameMaster.UnlockLevel);
	}

	[Fact]
	public void LossShowsFailedWithoutPlay()
	{
		Battle();
		GameController.HP = 0;
		Run("frames 160");
		// Status 2 is the failed menu, drawn without a Play button.
		Assert.Equal(2, Menu.PauseStatus);
		Assert.DoesNotContain(Drawn, d => d.StartsWith("textBtnPlay "));
		Assert.Equal(1, GameMaster.UnlockLevel);
	}

	[Fact]
	public void PauseStopsTimeAndPlayResumes()
	{
		Battle();
		Click(0, 1225, 665);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Game.MenuObject.activeInHierarchy);
		Assert.False(Game.InputObject.activeInHierarchy);
		float t = Time.time;
		Run("frames 10");
		// With timeScale at 0, Time.time does not move over ten frames.
		Assert.Equal(t, Time.time);
		Assert.Contains(Drawn, d => d.StartsWith("textBackground"));
		Click(0, 840, 210);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Game.InputObject.activeInHierarchy);
		Assert.False(Game.MenuObject.activeInHierarchy);
	}

	[Fact]
	public void PauseMenuReplayHomeAndRate()
	{
		Battle(4, 4);
		Click(0, 1225, 665);
		// (940, 500) is rate, which opens a link, and (640, 210) is replay; Skip(1) passes over
		// the first load line so the match must be the reload.
		Click(0, 940, 500);
		Assert.Contains(Host.Lines, l => l.StartsWith("open url: https://"));
		Click(0, 640, 210);
		Assert.Contains("scene 2 loaded", Host.Lines.Skip(1));
		Assert.Equal(4, GameMaster.GameLevel);
		Run("frames 2");
		Click(0, 1225, 665);
		// Home loads the level list and puts timeScale back to 1.
		Click(0, 440, 210);
		Assert.Contains("scene 1 loaded", Host.Lines);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PlayAfterAWinStartsTheNextLevel()
	{
		Battle(1, 1);
		GameController.EnemyHP = 0;
		Run("frames 160");
		Click(0, 840, 210);
		Assert.Equal(2, GameMaster.GameLevel);
		Run("frames 1");
		// Level 2 starts with 220 rounds, 10 more than level 1.
		Assert.Equal(220, Game.BulletNumber);
	}

	[Fact]
	public void NightLevelsSwitchOnSceneAndShotLights()
	{
		Battle(5, 5);
		Assert.Equal(2, Host.Objects.Count(o => o.name == "Lamp"));
		WeaponController.Fire();
		Run("frames 2");
		Assert.Contains(Host.Objects, o => o.name == "ShotLight" && o.transform.parent.name == "Bullet(Clone)");
		Battle(4, 4);
		Assert.DoesNotContain(Host.Objects, o => o.name == "Lamp");
	}

	[Fact]
	public void LevelConfigTakesTheFileValues()
	{
		Start(3);
		var config = new GameObject("Config").AddComponent<LevelConfig>();
		config.LoadInfoFromFile(Resources.Load("Data/Level/level_07") as TextAsset);
		Assert.Equal(new[] { 100, 270, 27, 4, 20, 2, 1, 0 },
			new[] { config.hp, config.Bullet, config.Projectile, config.Missile, config.Soldier, config.Tank, config.HelicopterGun, config.HelicopterRocket });
	}
}
