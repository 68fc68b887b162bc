/*
 * Checks the level list: tile scores and locks from saved preferences, clicking a tile, drag
 * scrolling within its limits, and the older menu scene's drawing and Play button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	static LevelMenuController Tile(int level) =>
		Host.Objects.Select(o => o.GetComponent<LevelMenuController>()).First(t => t != null && t.level == level);

	static string Text(Transform t) => t.GetComponent<TextMesh>().text;

	[Fact]
	public void LevelListShowsFortyFiveTilesWithScoresUpToTheUnlockLevelAndLocksAfter()
	{
		Start(1, 1, 3, ("max_score_level_2", 40));
		Run("frames 1");
		// With unlock level 3, tile 2 shows its saved best of 40, tile 3 is open and tile 4 is
		// locked with a LockIcon child.
		Assert.Equal(45, Host.Objects.Count(o => o.GetComponent<LevelMenuController>() != null));
		Assert.Equal("40", Text(Tile(2).TextMaxScore));
		Assert.Equal("3", Text(Tile(3).TextLevel));
		Assert.False(Tile(3).IsLocked);
		Assert.True(Tile(4).IsLocked);
		Assert.Contains(Host.Objects, o => o.name.StartsWith("LockIcon") && o.transform.parent == Tile(4).transform);
		Assert.DoesNotContain(Host.Objects, o => o.name.StartsWith("LockIcon") && o.transform.parent == Tile(3).transform);
	}

	[Fact]
	public void ClickOnAnOpenTilePlaysThatLevel()
	{
		Start(1);
		Run("frames 1");
		// (125, 532) lands on the level 1 tile.
		Click(0, 125, 532);
		Assert.Contains("scene 2 loaded", Host.Lines);
		Assert.Equal(1, GameMaster.GameLevel);
		Assert.NotNull(Find<GameController>());
	}

	[Fact]
	public void LockedTileOrALongDragStartsNothing()
	{
		Start(1, unlocked: 1);
		Run("frames 1");
		// (239, 532) is the level 2 tile, locked at unlock level 1; then a 20-pixel drag that
		// starts on the open tile cancels its click.
		Click(0, 239, 532);
		Assert.DoesNotContain("scene 2 loaded", Host.Lines);
		Run("mouse 125 532", "frames 1", "down 0", "frames 1", "mouse 145 532", "frames 1", "up 0", "frames 1");
		Assert.DoesNotContain("scene 2 loaded", Host.Lines);
	}

	[Fact]
	public void DragScrollsThePanelWithinItsLimits()
	{
		Start(1);
		Run("frames 1", "mouse 300 300", "frames 1", "down 0", "frames 1");
		var panel = Find<ScrollHorizontal>().transform;
		for (int i = 0; i < 20; i++) Run($"mouse {300 + 40 * i} 300", "frames 1");
		Run("up 0", "frames 60");
		// Dragged right the panel settles between -9 and 0.6; dragged left, between -35.5 and -9,
		// that is -9 + 9.6 - 36 less a 0.1 margin.
		Assert.True(panel.position.x > -9f && panel.position.x <= -9f + 9.6f, panel.position.x.ToString());
		Run("mouse 1200 300", "frames 1", "down 0", "frames 1");
		for (int i = 0; i < 30; i++) Run($"mouse {1200 - 40 * i} 300", "frames 1");
		Run("up 0", "frames 60");
		Assert.True(panel.position.x >= -9f + 9.6f - 36f - 0.1f && panel.position.x < -9f, panel.position.x.ToString());
	}

	[Fact]
	public void OlderMenusDrawAndPlayButtonOpensTheLevelList()
	{
		Start(3);
		Run("frames 1");
		// Scene 3 draws 40 level backgrounds; pressing Play shows its active texture and releasing
		// it opens scene 1.
		Assert.Equal(40, Drawn.Count(d => d.StartsWith("LevelBg")));
		Assert.Contains(Drawn, d => d.StartsWith("textBg"));
		Run("mouse 640 360", "frames 1", "down 0", "frames 1");
		Assert.Contains(Drawn, d => d.StartsWith("textBtnPlayActive"));
		Run("up 0", "frames 1");
		Assert.Contains("scene 1 loaded", Host.Lines);
	}
}
