/*
 * Plays the battle scene through typed commands and checks GameController and the HUD: counts
 * taken from level data, waves spawned within their caps, firing and weapon cycling by mouse and
 * touch, camera turning and the HP bars. Each test begins with Play.Start, which resets the host
 * and saved preferences first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
	/// <summary>
	/// Counts only draws without a texture, so index 2 is the score label and index 3 the ammo
	/// count of the selected gun, as the tests below expect.
	/// </summary>
	static string Label(int index) => Host.Drawn.Where(d => d.Texture == null).Select(d => d.Text).ElementAt(index);

	[Fact]
	public void LevelDataSetsCountsNightModeAndHudMaxima()
	{
		Start(2, level: 5);
		var game = Find<GameController>();
		Assert.Equal(new[] { 100, 250, 25, 4, 16, 1, 0, 1, 0, 1, 2 },
			new[] { game.hp, game.BulletNumber, game.ProjectileNumber, game.MissileNumber, game.SoldierNumber, game.TankNumber,
				game.BoatNumber, game.HelicopterGunNumber, game.HelicopterRocketNumber, game.HelicopterTransportNumber, game.FlareNumber });
		Assert.Equal(16 + 5 + 10, game.enemyHPMax);
		Assert.Equal(100, InputController.HPPlayerMax);
		Assert.Equal(31, InputController.HPEnemyMax);
		Run("frames 1");
		Assert.Equal(1, GameController.IsNightMode);
	}

	[Fact]
	public void WavesSpawnWithinTheirCapsUntilEachCountIsSpent()
	{
		Start(2, level: 45);
		Run("frames 2");
		// Two frames into level 45 the caps hold the field at 3 soldiers and 2 each of tanks,
		// helicopters and jets, and the soldiers left to spawn drop from 96 to 93.
		Assert.Equal(3, GameController.ListEnemy().Count);
		Assert.Equal(2, GameController.ListTank().Count);
		Assert.Equal(2, GameController.ListHelicopter().Count);
		Assert.Equal(2, GameController.ListJet().Count);
		Assert.Equal(96 - 3, Game.SoldierNumber);
		Assert.Empty(GameController.ListHelicopterTransport());
		// The board gets a huge HP so it outlasts the 1520 frames in which waves refill toward
		// their caps and a transport appears.
		Game.hpMax = Game.hp = 100000;
		Run("frames 1520");
		Assert.InRange(GameController.ListEnemy().Count, 1, 4);
		Assert.InRange(GameController.ListTank().Count, 1, 3);
		Assert.Single(GameController.ListHelicopterTransport());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RightClickFiresOneShotAndTheWeaponButtonCyclesGuns()
	{
		Start(2);
		Run("frames 2");
		// The level 1 gun starts with 210 rounds; one right click at (900, 400) fires exactly one,
		// leaving 209 in the label and in BulletNumber.
		Assert.Equal("210", Label(3));
		Click(1, 900, 400);
		Assert.Equal("209", Label(3));
		Assert.Equal(209, Game.BulletNumber);
		Assert.Contains(Host.Objects, o => o.name == "Bullet(Clone)");
		var weapons = WeaponController.staticScript;
		// (114, 556) is the change-weapon button; the second gun shows 21 and only its object is
		// active.
		Click(0, 114, 556);
		Assert.Equal(1, weapons.gunSelectedIndex);
		Assert.Equal("21", Label(3));
		Assert.True(weapons.listGun[1].gameObject.activeInHierarchy);
		Assert.False(weapons.listGun[0].gameObject.activeInHierarchy);
		Click(1, 900, 400);
		Assert.Equal(20, Game.ProjectileNumber);
		// Two more presses from index 1 land on index 0, so the cycle wraps after three guns.
		Click(0, 114, 556);
		Click(0, 114, 556);
		Assert.Equal(0, weapons.gunSelectedIndex);
	}

	[Fact]
	public void NoAmmoNoShot()
	{
		Start(2);
		Run("frames 2");
		GameController.BulletNumberValue = 0;
		Click(1, 900, 400);
		Assert.Equal(0, Game.BulletNumber);
		Assert.DoesNotContain(Host.Objects, o => o.name == "Bullet(Clone)");
	}

	[Fact]
	public void OnAndroidARightTouchFiresAndALeftTouchTurnsTheCamera()
	{
		Start(2);
		Run("platform android", "frames 2", "touch 0 900 400", "frames 1", "lift 0", "frames 2");
		Assert.Equal(209, Game.BulletNumber);
		var camera = Game.mainCamera;
		// A finger on the left half, moved 80 pixels, must turn the camera by over a degree
		// without firing.
		Run("touch 0 300 400", "frames 1");
		var before = camera.forward;
		Run("touch 0 340 400", "frames 1", "touch 0 380 400", "frames 1");
		Assert.True(Vector3.Angle(before, camera.forward) > 1f);
		Assert.Equal(209, Game.BulletNumber);
		// Fingers are found by id: the gun finger 1 goes on firing once finger 0 lifts, and the
		// camera finger 1 goes on turning.
		Run("touch 1 900 400", "frames 1", "lift 0", "frames 40", "lift 1", "frames 1");
		// Finger 1 keeps firing through the 40 frames after finger 0 lifts: 209 down to 206.
		Assert.Equal(206, Game.BulletNumber);
		Run("touch 0 900 400", "frames 1", "touch 1 300 400", "frames 1", "lift 0", "frames 1");
		before = camera.forward;
		Run("touch 1 340 400", "frames 1", "touch 1 380 400", "frames 1");
		Assert.True(Vector3.Angle(before, camera.forward) > 1f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OnAndroidAButtonActsOnlyWhenItsFingerLiftsOnIt()
	{
		Start(2);
		Run("platform android", "frames 2", "touch 0 1224 510", "frames 1", "touch 0 900 300", "frames 1", "lift 0", "frames 1");
		Assert.Contains(Host.Drawn, d => d.Texture == "textBtnFlare");
		Run("touch 0 1224 360", "frames 1", "touch 0 1224 510", "frames 1", "lift 0", "frames 1");
		Assert.Equal(2, Game.FlareNumber);
		Assert.Equal(3, Game.MissileNumber);
	}

	[Fact]
	public void LeftDragTurnsTheCameraWithPitchHeldWithinLimits()
	{
		Start(2);
		Run("frames 2", "mouse 600 300", "frames 1", "down 0", "frames 1");
		for (int i = 1; i <= 40; i++) Run($"mouse {600 + 10 * i} {300 + 40 * i}", "frames 1");
		Run("up 0", "frames 100");
		var e = Game.mainCamera.rotation.eulerAngles;
		// An eulerAngles.x of 280 is a pitch of -80 degrees, where the clamp holds it after a drag
		// of 400 pixels across and 1600 down; yaw must have turned, but by no more than a quarter
		// turn.
		Assert.InRange(e.x, 279.5f, 280.5f);
		Assert.InRange(e.y, 1f, 90f);
	}

	[Fact]
	public void HudShowsButtonsBarsScoreCountsAndHelpForTwoSeconds()
	{
		Start(2);
		Run("frames 2");
		var names = Host.Drawn.Select(d => d.Texture).ToList();
		Assert.Equal(new[] { "textPause", "textBtnRocket", null, "textBtnFlare", null, "textBtnChangeWeapon", "textHPBarBorder", "textHPBarBorder",
			"textHPBarRed", "textHPBarGreen", null, null, "textHelp1", "textHelp2" }, names);
		Assert.Equal("Score: 0", Label(2));
		Run("frames 100");
		Assert.DoesNotContain(Host.Drawn, d => d.Texture == "textHelp1");
		GameController.MissileNumberValue = 0;
		// UpdateAmmoNumber makes the HUD see the zeroed missile count, after which a press on the
		// rocket button's spot draws neither of its textures.
		WeaponController.UpdateAmmoNumber();
		Run("mouse 1224 360", "frames 1", "down 0", "frames 1");
		Assert.DoesNotContain(Host.Drawn, d => d.Texture == "textBtnRocket" || d.Texture == "textBtnRocketActive");
		Run("up 0", "mouse 1224 510", "frames 1", "down 0", "frames 1");
		Assert.Contains(Host.Drawn, d => d.Texture == "textBtnFlareActive");
	}

	[Fact]
	public void HpBarsFollowTheirShareOfTheMaximum()
	{
		Start(2);
		Run("frames 1");
		InputController.SetHPPlayerValue(50);
		InputController.HPEnemyMax = 8;
		InputController.SetHPEnemyValue(2);
		Run("frames 1");
		var bars = Host.Drawn.Where(d => d.Texture == "textHPBarGreen" || d.Texture == "textHPBarRed").ToDictionary(d => d.Texture, d => d.Rect);
		// The green bar is 292 wide at full HP, so 50 of 100 gives 146; the red bar at 2 of 8 is
		// 74 wide and keeps its right edge at 1087 as it shrinks.
		Assert.Equal(146f, bars["textHPBarGreen"].width, 2);
		Assert.Equal(74f, bars["textHPBarRed"].width, 2);
		Assert.Equal(1087f, bars["textHPBarRed"].x + bars["textHPBarRed"].width, 1);
	}
}
