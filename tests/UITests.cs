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
		Assert.Equal("100:00", UIManager.GetTimeString(6000));
	}
}
