/*
 * Checks that SignedAngleBetween reports turns about the up axis as 0 to 360 degrees, so a left
 * turn reads 270.
 */
using UnityEngine;
using Xunit;

public class UtilityTests
{
	[Fact]
	public void SignedAngleBetweenMapsBothTurnsIntoZeroTo360()
	{
		Assert.Equal(90f, Utility.SignedAngleBetween(Vector3.forward, Vector3.right, Vector3.up), 3);
		Assert.Equal(270f, Utility.SignedAngleBetween(Vector3.right, Vector3.forward, Vector3.up), 3);
		Assert.Equal(0f, Utility.SignedAngleBetween(Vector3.forward, Vector3.forward, Vector3.up), 3);
	}
}
