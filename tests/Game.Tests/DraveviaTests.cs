/*
 * Checks how TextHandler and ConfigHandler read tab-separated text. Keys match in any case, and a
 * label or key the text lacks gives "@@@@" or zero.
 */
using Dravevia;
using Xunit;

public class DraveviaTests : GameTest
{
	[Fact]
	public void TextHandlerReadsTheLanguageColumnAndMarksMissingLabels()
	{
		// The first row names the columns, so "French" picks the third field: "D'accord".
		TextHandler.SetUpTextFile("languagefilenames\tEnglish\tFrench\t1\n// comment\tx\nokMess\tOK\tD'accord\n", "French");

		Assert.Equal("D'accord", TextHandler.GetString("OKMess"));
		Assert.Equal("@@@@", TextHandler.GetString("cancelMess"));
	}

	[Fact]
	public void ConfigHandlerKeysIgnoreCaseAndMissingKeysGiveZero()
	{
		ConfigHandler.Init("NumTokensForFaceBookPost\t2\n//Comment\t9\nday1coinsrewards\t50\n");

		Assert.Equal(2, ConfigHandler.GetInt("NumTokensForFacebookPost"));
		Assert.Equal(50, ConfigHandler.GetInt("day1coinsrewards"));
		Assert.Equal(0, ConfigHandler.GetInt("comment"));
		Assert.Equal(0, ConfigHandler.GetInt("day6coinsrewards"));
	}
}
