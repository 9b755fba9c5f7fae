/*
 * Checks UIManager's time formatting as a plain function, and checks its fade by stepping time
 * with Program's wait command.
 */
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UITests
{
	[Fact]
	public void TimeStringShowsMinutesAndSeconds()
	{
		Assert.Equal("02:05", UIManager.GetTimeString(125));
		Assert.Equal("00:00", UIManager.GetTimeString(0));
		// The minutes field is not capped at two digits.
		Assert.Equal("100:00", UIManager.GetTimeString(6000));
	}

	[Fact]
	public void FadeTakesThePanelToItsAlphaOverTheDuration()
	{
		Program.Start();
		// Fades to alpha 1 over 2 seconds, so it reads 0.5 after one second.
		UIManager.Instance.Fade(1, 2);
		Assert.Contains("fade: 0.5\n", Program.Do("wait 1"));
		Assert.Contains("fade: 1\n", Program.Do("wait 1"));
	}
}
