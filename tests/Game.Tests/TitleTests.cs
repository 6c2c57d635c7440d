/*
 * Checks that a title object hides the cursor and loads its configured level only after an input
 * press.
 */
using UnityEngine;
using Xunit;

public class TitleTests : EngineTest
{
	[Fact]
	public void J01_TitleScreen_HidesCursorAndAnyKeyLoadsTheLevel()
	{
		Make<StartGameKey>("Title", k => k.levelToLoad = "Intro");
		Host.RunFrames(5);
		Assert.False(Screen.showCursor);
		// Five frames without input must leave no level loaded.
		Assert.Null(Host.LoadedLevel);

		Host.Press("Jump");
		// One frame after the press must be enough to load "Intro".
		Host.Frame();
		Assert.Equal("Intro", Host.LoadedLevel);
	}
}
