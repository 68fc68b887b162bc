using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : Play
{
	[Fact]
	public void PressOnPlayShowsActiveTextureAndReleaseOpensLevelList()
	{
		Start(0);
		Run("mouse 640 360", "frames 1", "down 0", "frames 1");
		Assert.Contains(Drawn, d => d.StartsWith("textPlayActive"));
		Run("up 0", "frames 1");
		Assert.Contains("scene 1 loaded", Host.Lines);
	}

	[Fact]
	public void OnAndroidATouchPressesAndReleasesPlay()
	{
		Start(0);
		Run("platform android", "frames 1", "touch 0 640 360", "frames 1");
		Assert.Contains(Drawn, d => d.StartsWith("textPlayActive"));
		Run("lift 0", "frames 1");
		Assert.Contains("scene 1 loaded", Host.Lines);
	}

	[Fact]
	public void ReleaseAwayFromPlayStaysOnTitle()
	{
		Start(0);
		Run("mouse 640 360", "frames 1", "down 0", "frames 1", "mouse 100 100", "up 0", "frames 2");
		Assert.DoesNotContain("scene 1 loaded", Host.Lines);
		Assert.Contains(Drawn, d => d.StartsWith("textPlay "));
	}
}
