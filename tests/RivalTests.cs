/*
 * Each test starts a level through Play.Begin, optionally seeding PlayerPrefs in its callback. It
 * then advances simulated time with Engine.Run or Engine.Frame and asserts on rival cars' path
 * progress, speed, braking and wheel placement.
 */
using UnityEngine;
using Xunit;

public class RivalTests
{
	[Fact]
	public void RivalsRaceThePathMoveThePlayersPositionAndStopAtTheEnd()
	{
		Play.Begin("Level 1", () => PlayerPrefs.SetInt("InstructionDisplayed", 1));
		// The second coinsLabelStyle label goes 1/5 at start, 5/5 after checkpoint 1, then back to
		// 1/5 once checkpoints 2 through 5 are reached.
		Assert.Equal(new[] { "0", "1/5" }, Play.Labels("coinsLabelStyle"));
		Engine.Run(12);
		for (int n = 1; n <= 4; n++)
			Assert.InRange(Play.Rival(n).currentPathObj, 2, 4);
		Play.ToCheckpoint(1);
		Assert.Equal("5/5", Play.Labels("coinsLabelStyle")[1]);
		for (int cp = 2; cp <= 5; cp++)
			Play.ToCheckpoint(cp);
		Assert.Equal("1/5", Play.Labels("coinsLabelStyle")[1]);
		// After 45 more seconds every rival sits on path object 8 with zero speed.
		Engine.Run(45);
		for (int n = 1; n <= 4; n++)
		{
			Assert.Equal(8, Play.Rival(n).currentPathObj);
			Assert.Equal(0, Play.Rival(n).currentSpeed);
		}
	}

	[Fact]
	public void BrakeSectorBrakesAFastRivalInsideAndReleasesItOnLeaving()
	{
		Play.Begin("Level 1");
		var rival = Play.Rival(1);
		// Putting rival 1 on path object 4 at z 428 with speed 25 lands it inside the brake sector
		// within 0.1 seconds.
		rival.currentPathObj = 4;
		rival.transform.position = new Vector3(0, 0.5f, 428);
		rival.rigidbody.speed = 25;
		Engine.Run(0.1f);
		Assert.True(rival.inSector);
		Assert.Equal(150, rival.wheelRR.brakeTorque);
		Assert.Equal(150, rival.wheelRL.brakeTorque);
		Assert.Equal(0, rival.wheelRL.motorTorque);
		// After 4 more seconds it has passed z 470, left the sector, and rear brake torque is back
		// to 0.
		Engine.Run(4);
		Assert.True(rival.transform.position.z > 470);
		Assert.False(rival.isBreaking);
		Assert.Equal(0, rival.wheelRR.brakeTorque);
	}

	[Fact]
	public void RivalWheelsSitOnTheRoadAndHangOffIt()
	{
		Play.Begin("Level 1");
		Engine.Run(1);
		var wheel = Engine.Find("WheelFL Visual").transform;
		Assert.Equal(0.5f, wheel.position.y, 2);
		Assert.NotEqual(0, wheel.localEulerAngles.x);
		// Moving the rival to x 100 takes the wheel off the road, so one frame later the visual
		// wheel drops from 0.5 to 0.
		Play.Rival(1).transform.position = new Vector3(100, 0.5f, 0);
		Engine.Frame();
		Assert.Equal(0, wheel.position.y, 2);
	}
}
