/*
 * Tests open the mechanic shop from the main menu with coins and stat levels seeded in
 * PlayerPrefs. They click its buttons, then check the saved values, the drawn labels and logged
 * platform messages.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// The prefs are set in the Begin callback. The extra frame after the click lets the shop draw
	/// its labels and buttons before tests read them.
	/// </summary>
	static void OpenShop(int coins, int speed, int acceleration, int handling)
	{
		Play.Begin("Main Menu", () =>
		{
			PlayerPrefs.SetInt("TotalCoins", coins);
			PlayerPrefs.SetInt("speed", speed);
			PlayerPrefs.SetInt("acceleration", acceleration);
			PlayerPrefs.SetInt("handling", handling);
		});
		Play.Click("mechanicShopButtonStyle");
		Engine.Frame();
	}

	[Fact]
	public void BarsShowTheSavedLevelsAndAStatAtTenHasNoPriceOrButton()
	{
		OpenShop(0, 5, 2, 10);
		// Each bar has one dot per level, padded with spaces to ten. Handling at 10 gets no price
		// label and no button, leaving two prices and two buttons.
		Assert.Equal("TOP SPEED\n•••••     \n\nACCELERATION\n••        \n\nHANDLING\n••••••••••", Play.Get<GUIText>("Mechanic Shop").text);
		Assert.Equal(new[] { "5000", "1800" }, Play.Labels("labelStyle"));
		Assert.Equal(2, Play.Buttons("buttonStyle").Length);
	}

	[Fact]
	public void BoostBuysOnlyWhenTheCoinsCoverThePrice()
	{
		// Speed at level 3 costs 3000, so 5000 becomes 2000. A second click fails because the next
		// price, 4000, exceeds 2000. Handling at level 1 costs 750, leaving 1250.
		OpenShop(5000, 3, 2, 1);
		Play.Click(Play.Buttons("buttonStyle")[0]);
		Assert.Equal(2000, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(4, PlayerPrefs.GetInt("speed"));
		Assert.True(Play.Said("Play Games: unlocked ACHIEVEMENT_FIRST_UPGRADE_ID"));
		Play.Click(Play.Buttons("buttonStyle")[0]);
		Assert.Equal(4, PlayerPrefs.GetInt("speed"));
		Play.Click(Play.Buttons("buttonStyle")[2]);
		Assert.Equal(1250, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(2, PlayerPrefs.GetInt("handling"));
		Engine.Frame();
		Assert.Equal(new[] { "4000", "1800", "1500" }, Play.Labels("labelStyle"));
		Assert.Equal(new[] { "1250" }, Play.Labels("coinsLabelStyle"));
	}

	[Fact]
	public void MainMenuClosesTheShopWithAnInterstitialAndShowsTheNewTotal()
	{
		OpenShop(5000, 3, 2, 1);
		Play.Click(Play.Buttons("buttonStyle")[0]);
		// Closing hides the shop and logs an interstitial. One frame later the menu shows the new
		// total, 2000.
		Play.Click("mainMenuButtonStyle");
		Assert.False(Engine.Find("Mechanic Shop").activeInHierarchy);
		Assert.True(Play.Said("AdMob: interstitial shown"));
		Engine.Frame();
		Assert.Equal(new[] { "2000" }, Play.Labels("labelStyle"));
		Assert.Contains(GUI.drawn, d => d.texture == "coinsTexture");
		Assert.StartsWith("spriteTextures", Play.Get<GUITexture>("Overlay").texture.name);
	}
}
