/*
 * Checks the attack cycles of enemy vehicles in an emptied battle: tanks and boats seek, stop, aim
 * and shell the board, gun and rocket helicopters fire, and a transport lands soldiers and leaves.
 * Spawn places a vehicle tagged and layered for the test, and FramesUntil waits for each phase up
 * to a frame limit, giving -1 if it never comes.
 */
using System.Linq;
using SimpleSteer;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
	/// <summary>
	/// Tags the clone Vehicle and puts it on layer 9, the layer SpawnSoldier also uses.
	/// </summary>
	static Transform Spawn(Transform prefab, Vector3 at, Vector3 facing)
	{
		var t = (Transform)Object.Instantiate(prefab, at, Quaternion.LookRotation(facing));
		t.gameObject.tag = "Vehicle";
		t.gameObject.layer = 9;
		return t;
	}

	static bool Shell() => Host.Objects.Any(o => o.name == "EnemyShell(Clone)");

	[Fact]
	public void TankFromItsSpawnPointSeeksStopsWithinThirtyAimsShellsTheBoardAndWandersAgain()
	{
		Quiet(level: 3);
		var tank = GameController.ListTank().Single();
		// The level 3 tank starts more than 50 units from the board's vertical axis, so it must
		// drive in before it can shell.
		Assert.True((tank.position - new Vector3(0, tank.position.y, 0)).magnitude > 50f);
		InputController.Score = 100;
		Assert.True(FramesUntil(Shell, 6000) > 0);
		var attack = tank.GetComponent<TankAttackController>();
		Vector3 aim = attack.target - attack.Turret.position, gun = attack.Turret.forward;
		Assert.True((tank.position - attack.target).magnitude < 30f);
		// Turret heading is compared on the ground plane alone, with y zeroed, so barrel elevation
		// does not count.
		Assert.True(Vector3.Angle(new Vector3(gun.x, 0, gun.z), new Vector3(aim.x, 0, aim.z)) < 10f);
		Assert.NotEqual(0f, tank.GetComponent<Tank>().WheelLs[0].rpm);
		Assert.True(FramesUntil(() => Game.hp < 100, 300) > 0);
		// A shell costs 5 HP and 2 points: 100 and 100 become 95 and 98.
		Assert.Equal((95, 98), (Game.hp, InputController.Score));
		Assert.True(FramesUntil(() => tank.GetComponent<SteerWander>().enabled, 400) > 0);
	}

	[Fact]
	public void TankHoldsFireWhileAWallBlocksTheLineToTheBoard()
	{
		Quiet();
		var wall = new GameObject("Blocker");
		wall.transform.position = new Vector3(0, 0, 12);
		// A 20 by 12 wall at z 12 stands between the tank at z 20 and the board; -1 means no shell
		// within 1500 frames.
		wall.AddComponent<BoxCollider>().size = new Vector3(20, 12, 1);
		Spawn(Game.prefabTank, new Vector3(0, -3, 20), -Vector3.forward);
		Assert.Equal(-1, FramesUntil(Shell, 1500));
	}

	[Fact]
	public void BoatRunsTheSameAttackCycleOnTheWater()
	{
		Quiet();
		var boat = Spawn(Game.prefabBoat, new Vector3(0, -1.9f, 25), -Vector3.forward);
		Assert.True(FramesUntil(Shell, 1500) > 0);
		Assert.True(FramesUntil(() => Game.hp < 100, 300) > 0);
		// The boat keeps its water height of -1.9 through the whole cycle.
		Assert.Equal(-1.9f, boat.position.y, 2);
	}

	[Fact]
	public void GunHelicopterChargesAndFiresBothGunsAtTheTarget()
	{
		Quiet();
		var heli = Spawn(Game.prefabHelicopterGun, new Vector3(0, 8, 50), -Vector3.forward);
		Assert.True(FramesUntil(() => Host.Objects.Count(o => o.name == "HeliBullet(Clone)") >= 2, 600) > 0);
		var attack = heli.GetComponent<HelicopterGunAttack>();
		var right = Host.Objects.Where(o => o.name == "HeliBullet(Clone)").Select(o => o.transform)
			.OrderBy(t => (t.position - attack.GunRight.position).magnitude).First();
		// The bullet nearest the right gun must point within 2 degrees of the target.
		Assert.True(Vector3.Angle(right.forward, attack.target - right.position) < 2f);
		Assert.True(heli.GetComponent<SteerSeekOrigin>().enabled);
	}

	[Fact]
	public void RocketHelicopterRocketsSpeedUpAndCostFiveHpAndTwoPoints()
	{
		Quiet();
		InputController.Score = 10;
		Spawn(Game.prefabHelicopterRocket, new Vector3(0, 9, 50), -Vector3.forward);
		Assert.True(FramesUntil(() => Host.Objects.Any(o => o.name == "EnemyRocket(Clone)"), 800) > 0);
		var rocket = Host.Objects.First(o => o.name == "EnemyRocket(Clone)").GetComponent<EnemyRocket>();
		float speed = rocket.moveSpeed;
		Run("frames 10");
		// Enemy rockets speed up: the speed after 10 frames must exceed the speed at launch.
		Assert.True(rocket.moveSpeed > speed);
		Assert.True(FramesUntil(() => Game.hp < 100, 300) > 0);
		Assert.Equal(95, Game.hp);
		Assert.Equal(8, InputController.Score);
	}

	[Fact]
	public void TransportLandsDropsThreeSoldiersClimbsAndLeaves()
	{
		Quiet();
		Game.hpMax = Game.hp = 100000;
		var t = Spawn(Game.prefabHelicopterTransport, new Vector3(60, 10, 0), -Vector3.forward);
		var landing = new Vector3(25, 10, 0);
		t.GetComponent<SteerArrive>().Target = landing;
		t.GetComponent<HelicopterTransport>().targetPos = landing;
		// Spawn does not list the transport, so it is added here for the empty-list check at the
		// end.
		GameController.ListHelicopterTransport().Add(t);
		int enemyHP = Game.enemyHP;
		Assert.True(FramesUntil(() => GameController.ListEnemy().Count == 3, 3000) > 0);
		// Each of the three landed soldiers adds 1 to enemyHP, and the red bar stays within its
		// full width.
		Assert.Equal(enemyHP + 3, Game.enemyHP);
		Assert.True(Host.Drawn.Single(d => d.Texture == "textHPBarRed").Rect.width <= 293f);
		Assert.True(GameController.ListEnemy().All(s => s.gameObject.tag == "Soldier" && s.GetComponent<SteerContact>().enabled));
		Assert.True(FramesUntil(() => t == null, 6000) > 0);
		Assert.Empty(GameController.ListHelicopterTransport());
	}
}
