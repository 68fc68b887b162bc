/*
 * Exercises the weapons through the Play harness: every test calls Quiet, fires by screen click or
 * direct WeaponController call, advances time with Run frame scripts, then checks counters, HUD
 * text and clone-named objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Play
{
	[Fact]
	public void RocketButtonSpendsAMissileThatHomesOnAHelicopterInItsCone()
	{
		Quiet();
		var heli = (Transform)Object.Instantiate(Game.prefabHelicopterGun, new Vector3(8, 12, 40), Quaternion.identity);
		heli.gameObject.layer = 9;
		// Steering and the gun attack are turned off so the helicopter stays where it was placed.
		heli.GetComponent<SimpleSteer.Vehicle>().enabled = false;
		heli.GetComponent<HelicopterGunAttack>().enabled = false;
		GameController.ListHelicopter().Add(heli);
		Click(0, 1224, 360);
		Assert.Equal(2, Game.MissileNumber);
		// The untextured HUD label at y 400 shows the remaining missiles.
		Assert.Equal("2", Host.Drawn.First(d => d.Texture == null && d.Rect.y == 400).Text);
		var missile = Host.Objects.Single(o => o.name == "Missile(Clone)").GetComponent<Missile>();
		// A helicopter target is picked after a frame, not at launch.
		Run("frames 1");
		Assert.Same(heli, missile.target);
		Run("frames 300");
		Assert.Equal(0, heli.GetComponent<Enemy>().HP);
	}

	[Fact]
	public void MissileIgnoresHelicoptersOutsideItsConeAndLocksOnTheEnemyUnderTheCrosshair()
	{
		Quiet();
		var heli = (Transform)Object.Instantiate(Game.prefabHelicopterGun, new Vector3(40, 12, 10), Quaternion.identity);
		GameController.ListHelicopter().Add(heli);
		WeaponController.useRocket();
		Run("frames 1");
		Assert.Null(Host.Objects.Single(o => o.name == "Missile(Clone)").GetComponent<Missile>().target);
		var soldier = SpawnSoldier(new Vector3(-20, -3, 20));
		Game.mainCamera.forward = soldier.position - Game.mainCamera.position;
		WeaponController.useRocket();
		// Unlike the helicopter case, an enemy under the crosshair is set as target at launch,
		// with no frame run.
		Assert.Same(soldier, Host.Objects.Last(o => o.name == "Missile(Clone)").GetComponent<Missile>().target);
	}

	[Fact]
	public void FlareFliesSlowsOnceFallingAndGoesOnLand()
	{
		Quiet();
		Game.mainCamera.forward = new Vector3(0, 1, 1);
		Click(0, 1224, 510);
		Assert.Equal(1, Game.FlareNumber);
		var flare = Host.Objects.Single(o => o.name == "Flare(Clone)").GetComponent<Rigidbody>();
		// Drag is 0 while rising and 2 once falling; after landing the flare is destroyed, which
		// Unity's null check shows.
		Assert.Equal(0f, flare.drag);
		Run("frames 250");
		Assert.Equal(2f, flare.drag);
		Run("frames 1000");
		Assert.True(flare == null);
	}

	[Fact]
	public void ChooseGunAndChooseCannonShowTheNamedGunOnly()
	{
		Quiet();
		var guns = WeaponController.staticScript.listGun;
		WeaponController.ChooseCannon();
		// listGun holds gun, cannon and a third weapon in that order.
		Assert.Equal(new[] { false, true, false }, guns.Select(g => g.gameObject.activeInHierarchy));
		WeaponController.ChooseGun();
		Assert.Equal(new[] { true, false, false }, guns.Select(g => g.gameObject.activeInHierarchy));
	}

	[Fact]
	public void GrenadeLandingKillsTheSoldiersNearby()
	{
		Quiet();
		var near = SpawnSoldier(new Vector3(0, -3, 10));
		var far = SpawnSoldier(new Vector3(12, -3, 10));
		foreach (var s in new[] { near, far }) s.GetComponent<SimpleSteer.Vehicle>().MaxSpeed = 0;
		// Aims at a point 5.4 units short of the near soldier and about 13.2 from the far one.
		Game.mainCamera.forward = new Vector3(0, -3, 4.6f) - Game.mainCamera.position;
		WeaponController.useGrenade();
		Run("frames 60");
		// A killed soldier loses its tag, plays diehard and leaves the enemy list; its body is
		// destroyed later.
		Assert.Equal("Untagged", near.gameObject.tag);
		Assert.Equal("diehard", near.GetComponent<SoldierController>().Player.GetComponent<Animation>().playing);
		Assert.DoesNotContain(near, GameController.ListEnemy());
		Assert.Equal("Soldier", far.gameObject.tag);
		Run("frames 160");
		Assert.True(near == null);
	}
}
