using Xunit;

public class UtilitiesTests
{
	// Minutes, seconds and hundredths, two digits each, as the time labels show them.
	[Theory]
	[InlineData(61.5f, "01:01:50")]
	[InlineData(9.25f, "00:09:25")]
	[InlineData(-3f, "00:00:00")]
	public void TimeIsShownAsMinutesSecondsAndHundredths(float seconds, string shown)
	{
		Assert.Equal(shown, Utilities.GetFormatedTimeString(seconds));
	}
}
