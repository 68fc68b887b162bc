using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : Play
{
	// With the mouse, and on a phone with a finger alone, which the engine turns into button 0.
	[Theory]
	[InlineData("mouse 640 360,frames 1,down 0", "up 0")]
	[InlineData("platform android,frames 1,touch 0 640 360", "lift 0")]
	public void PressOnPlayShowsActiveTextureAndReleaseOpensLevelList(string press, string release)
	{
		Start(0);
		Run(press.Split(','));
		Run("frames 1");
		Assert.Contains(Drawn, d => d.StartsWith("textPlayActive"));
		Run(release, "frames 1");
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
