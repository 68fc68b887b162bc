/*
 * Tests the scenes begun by Start(2) or Start(3): rescue plane and crates, radar and steering
 * forces, a sandbox vehicle, a driven car and timed effects. Time moves only through Run scripts
 * of frames and key presses, and results are read from Host objects, log lines, drawn HUD rects
 * and errors.
 */
using System.Linq;
using SimpleSteer;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
	[Fact]
	public void LowHpCallsTheRescuePlaneWhichDropsEightCratesThatVanishOnLanding()
	{
		Start(2);
		Run("frames 1");
		Game.SoldierNumber = 0;
		// The list is copied with ToList because RemoveEnemy removes from it inside the loop.
		foreach (var t in GameController.ListEnemy().ToList()) { GameController.RemoveEnemy(t); Object.Destroy(t.gameObject); }
		Game.hp = 15;
		// With hp at 15 the rescue call is rolled each frame; numberRescue is reset per try and
		// must reach 1, for up to 20 frames until the plane shows.
		for (int roll = 0; roll < 20 && !Game.AirPlane.gameObject.activeInHierarchy; roll++)
		{
			Game.numberRescue = 0;
			Run("frames 1");
			Assert.Equal(1, Game.numberRescue);
		}
		Assert.True(Game.AirPlaneActive);
		Assert.True(FramesUntil(() => Host.Objects.Any(o => o.tag == "Box"), 600) > 0);
		Assert.True(FramesUntil(() => !Game.AirPlane.gameObject.activeInHierarchy, 1000) > 0);
		Assert.False(Game.AirPlaneActive);
		Assert.True(FramesUntil(() => !Host.Objects.Any(o => o.tag == "Box"), 300) > 0);
		// Each of the eight crates logs one landing before it vanishes.
		Assert.Equal(8, Host.Lines.Count(l => l.StartsWith("log: BoxRescue OnCollisionEnter Land")));
	}

	[Fact]
	public void ShotCratesRefillUpToTheMaximumAndRefreshTheHud()
	{
		Start(2);
		Run("frames 2");
		Game.hp = 90;
		Game.BulletNumber = 100;
		var rescue = Game.AirPlane.GetComponent<AirPlaneRescue>();
		// With gravity off, the HP crate at z 10 hangs before the bullet crate at z 14, so the
		// first shot takes the HP crate and the second the bullet crate.
		foreach (var (crate, z) in new[] { (rescue.BoxHP, 10f), (rescue.BoxBullet, 14f) })
		{
			var box = (Transform)Object.Instantiate(crate, new Vector3(0, 2.5f, z), Quaternion.identity);
			box.GetComponent<Rigidbody>().useGravity = false;
		}
		WeaponController.Fire();
		Run("frames 10");
		// Health is capped at 100 from 90, and the full green bar is 292 wide.
		Assert.Equal(100, Game.hp);
		Assert.DoesNotContain(Host.Objects, o => o.name == "BoxHP(Clone)");
		Assert.Contains(Host.Objects, o => o.name == "RecoveryBall(Clone)");
		Assert.Equal(292f, Host.Drawn.First(d => d.Texture == "textHPBarGreen").Rect.width, 2);
		WeaponController.Fire();
		Run("frames 10");
		// Bullets rise from 100 to 148; the count is the fourth untextured label.
		Assert.Equal(148, Game.BulletNumber);
		Assert.Equal("148", Host.Drawn.Where(d => d.Texture == null).ElementAt(3).Text);
	}

	[Fact]
	public void RadarSortsNeighboursIntoVehiclesAndWallsThatSteeringAvoids()
	{
		Start(2);
		Run("frames 1");
		var soldiers = GameController.ListEnemy();
		var a = soldiers[0];
		var b = soldiers[1];
		// Puts b 1.5 units beside a and the wall 2 units ahead of a.
		b.position = a.position + new Vector3(1.5f, 0, 0);
		var wall = Host.Objects.First(o => o.name == "Wall");
		wall.transform.position = a.position + a.forward * 2f;
		Run("frames 30");
		var radar = a.GetComponent<Radar>();
		Assert.Contains(b.GetComponent<SimpleSteer.Vehicle>(), radar.Vehicles);
		Assert.Contains(wall.GetComponent<Wall>(), radar.Walls);
		Assert.NotEqual(Vector3.zero, a.GetComponent<SteerSeparation>().Force);
		a.forward = Vector3.forward;
		wall.transform.position = a.position + Vector3.forward;
		// With the wall 1 unit straight ahead, avoidance force has magnitude 2, read without
		// running a frame.
		Assert.Equal(2f, a.GetComponent<SteerWallAvoidance>().Force.magnitude, 3);
	}

	[Fact]
	public void SandboxVehicleMovesUnderItsBehavioursThroughItsTickedQueue()
	{
		Start(3);
		var drone = Host.Objects.First(o => o.name == "Drone").transform;
		var start = drone.position;
		Run("frames 200");
		Assert.True((drone.position - start).magnitude > 5f);
		Assert.NotEqual(Vector3.zero, drone.GetComponent<AutonomousVehicle>().SteeringForce);
		// An empty path must raise no errors, and disabling AutonomousVehicle must freeze the
		// drone.
		drone.GetComponent<SteerPathFollow>().Path = new Vector3[0];
		Run("frames 20");
		Assert.Empty(Host.Errors);
		drone.GetComponent<AutonomousVehicle>().enabled = false;
		var stopped = drone.position;
		Run("frames 20");
		Assert.Equal(stopped, drone.position);
	}

	[Fact]
	public void CarDrivesSteersBrakesAndSpinsItsWheels()
	{
		Start(3);
		var car = Find<Car>();
		Run("frames 5", "key UpArrow", "frames 60");
		Assert.True(car.transform.position.z > 1f);
		Assert.NotEqual(Quaternion.identity, car.WheelModelBL.localRotation);
		Run("key RightArrow", "frames 20");
		// Steering right for 20 frames turns yaw to between 5 and 180 degrees with the front wheel
		// at 20.
		Assert.True(car.transform.rotation.eulerAngles.y > 5f && car.transform.rotation.eulerAngles.y < 180f);
		Assert.Equal(20f, car.WheelFR.steerAngle);
		Run("unkey RightArrow", "unkey UpArrow", "frames 1");
		// Speed after releasing the keys is the baseline the brake must cut by more than 0.4 in 50
		// frames.
		float coast = car.GetComponent<Rigidbody>().velocity.magnitude;
		Run("key Space", "frames 50");
		Assert.Contains("log: Breaking", Host.Lines);
		Assert.Equal(20f, car.WheelBR.brakeTorque);
		Assert.True(car.GetComponent<Rigidbody>().velocity.magnitude < coast - 0.4f);
		Run("unkey Space", "frames 1");
		Assert.Equal(0f, car.WheelBR.brakeTorque);
	}

	[Fact]
	public void EffectsSpinFadeAndStartParticlesAFrameLate()
	{
		Start(3);
		var sparks = Host.Objects.First(o => o.name == "Particles" && o.transform.parent.name == "Sparks").GetComponent<ParticleSystem>();
		// Particles start off and begin emitting only after the first frame.
		Assert.False(sparks.enableEmission || sparks.isPlaying);
		Run("frames 1");
		Assert.True(sparks.enableEmission && sparks.isPlaying);
		var fan = Find<RotateSelf>().transform;
		var light = Find<TimerLight>().GetComponent<Light>();
		Run("frames 74");
		Assert.NotEqual(Quaternion.identity, fan.localRotation);
		// After 75 frames the light is at half intensity, and 80 frames later it is destroyed.
		Assert.Equal(0.5f, light.intensity, 2);
		Run("frames 80");
		Assert.True(light == null);
	}
}
