/*
 * Checks damage and scoring in a battle emptied of waves: shots and splash killing soldiers, a
 * tank shrugging off weak hits, death below a depth, and enemy rounds and shells striking the
 * board. Aim points the camera at a spot so WeaponController.Fire shoots there.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : Play
{
	static void Aim(Vector3 at) { Game.mainCamera.forward = at - Game.mainCamera.position; }

	[Fact]
	public void GunShotThatReachesASoldierKillsItForFivePointsAndShrinksTheEnemyBar()
	{
		Quiet();
		var soldier = SpawnSoldier(new Vector3(0, -3, 20));
		Run("frames 20");
		Aim(soldier.position + new Vector3(0, 1, 0));
		WeaponController.Fire();
		Run("frames 40");
		// A destroyed object compares equal to null, so this shows the soldier is gone; the kill
		// is worth 5 points.
		Assert.True(soldier == null);
		Assert.Equal(5, InputController.Score);
		Assert.Equal(7, Game.enemyHP);
		Assert.Contains(Host.Objects, o => o.name == "Explosion(Clone)");
	}

	[Fact]
	public void ProjectileSplashDamagesEverySoldierInRange()
	{
		Quiet();
		var a = SpawnSoldier(new Vector3(1.5f, -3, 15));
		var b = SpawnSoldier(new Vector3(-1.5f, -3, 15));
		Run("frames 20");
		// The second gun fires a projectile whose splash, aimed between two soldiers 3 apart,
		// kills both for 5 points each.
		WeaponController.ChangeWeapon();
		Aim(new Vector3(0, -3, 15));
		WeaponController.Fire();
		Run("frames 60");
		Assert.True(a == null && b == null);
		Assert.Equal(10, InputController.Score);
	}

	[Fact]
	public void WeakHitsOnlyShowTheDefenseEffectAndTheBarNeverGoesBelowZero()
	{
		Quiet();
		var tank = (Transform)Object.Instantiate(Game.prefabTank, new Vector3(0, -3, 30), Quaternion.identity);
		var enemy = tank.GetComponent<Enemy>();
		// A 1-point hit leaves the tank's HP at 5 and only spawns an Impact effect.
		enemy.Damage(Game.mainCamera, 1);
		Assert.Equal(5, enemy.HP);
		Run("frames 1");
		Assert.Contains(Host.Objects, o => o.name == "Impact(Clone)");
		Game.enemyHP = 3;
		// With enemyHP at 3 a 5-point kill clamps the bar at 0 and adds 30 points; hitting the
		// dead tank again adds nothing.
		enemy.Damage(Game.mainCamera, 5);
		Assert.Equal(0, Game.enemyHP);
		Assert.Equal(30, InputController.Score);
		enemy.Damage(Game.mainCamera, 5);
		Assert.Equal(30, InputController.Score);
	}

	[Fact]
	public void AnythingBelowMinusTwentyDies()
	{
		Quiet();
		// At y -25, below the -20 limit, the boat dies within two frames for 50 points and its
		// object is gone within 30 more.
		var boat = (Transform)Object.Instantiate(Game.prefabBoat, new Vector3(60, -25, 0), Quaternion.identity);
		Run("frames 2");
		Assert.Equal(50, InputController.Score);
		Run("frames 30");
		Assert.True(boat == null);
	}

	[Fact]
	public void SoldierRunsInStopsAndItsBulletsCostTheBoardHpAndPoints()
	{
		Quiet();
		InputController.Score = 10;
		foreach (float x in new[] { -2f, 2f })
		{
			var round = (Transform)Object.Instantiate(Game.prefabEnemy.GetComponent<EnemyAtackController>().PrefabBullet, new Vector3(x, 2, 20), Quaternion.identity);
			// Rounds tagged Board, sent at each other from x -2 and 2, must leave the board's HP
			// at 100.
			round.gameObject.tag = "Board";
			round.GetComponent<Rigidbody>().velocity = new Vector3(-10 * x, 0, 0);
		}
		Run("frames 10");
		Assert.Equal(100, Game.hp);
		var soldier = SpawnSoldier(new Vector3(0, -3, 25));
		Run("frames 400");
		Assert.True((soldier.position - new Vector3(0, -3, 0)).magnitude < 20f);
		Assert.True(Game.hp < 100);
		// Every HP the soldier's bullets take also takes one point, and the green bar is 292 wide
		// at full HP.
		Assert.Equal(100 - Game.hp, 10 - InputController.Score);
		Assert.Equal(292f * Game.hp / 100f, Host.Drawn.First(d => d.Texture == "textHPBarGreen").Rect.width, 2);
	}

	[Fact]
	public void ProjectileControllerAndRocketCostFiveHpAndTwoPoints()
	{
		Quiet();
		InputController.Score = 10;
		var shell = Game.prefabTank.GetComponent<TankAttackController>().PrefabBullet;
		var s = (Transform)Object.Instantiate(shell, new Vector3(0, 2, 6), Quaternion.identity);
		s.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -30);
		Run("frames 10");
		Assert.Equal(95, Game.hp);
		Assert.Equal(8, InputController.Score);
		// From 3 HP a 5-point hit stops at 0, while the score still drops by 2.
		Game.hp = 3;
		var r = (Transform)Object.Instantiate(shell, new Vector3(0, 2, 6), Quaternion.identity);
		r.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -30);
		Run("frames 10");
		Assert.Equal(0, Game.hp);
		Assert.Equal(6, InputController.Score);
	}
}
