using Xunit;

public class UtilitiesTests
{
	// Minutes, seconds and hundredths, two digits each, as the time labels show them.
	[Theory]
	[InlineData(61.5f, "01:01:50")]
	public void TimeIsShownAsMinutesSecondsAndHundredths(float seconds, string shown)
	{
		// Example: 61.5 s is 1 minute, 1 second and 50 hundredths.
		Assert.Equal(shown, Utilities.GetFormatedTimeString(seconds));
	}
}
