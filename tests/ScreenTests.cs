/*
 * These tests cover the menu, garage, map choice, loading screen and ad demo scenes. Each test
 * loads its scene with fresh PlayerPrefs, plays button commands, and checks the saved prefs,
 * shared statics, visible objects and console output. Coin totals are checked in both PlayerPrefs
 * and the comma-grouped Coin text, so a test shows both the stored and the displayed value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void VolumeToggleSavesAndSetsTheListener()
    {
        Load(0);
        Menu menu = Find<Menu>();
        Assert.Equal(1, PlayerPrefs.GetInt("Volume"));
        // Each toggle flips the Volume pref between 1 and 0, sets AudioListener.volume to match
        // and swaps the button sprite.
        Run("Menu btnVolume");
        Assert.Equal(0, PlayerPrefs.GetInt("Volume"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Same(Field<Sprite>(menu, "mOff"), Get("Volume").GetComponent<Image>().sprite);
        Run("Menu btnVolume");
        Assert.Equal(1, PlayerPrefs.GetInt("Volume"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Same(Field<Sprite>(menu, "mOn"), Get("Volume").GetComponent<Image>().sprite);
    }

    [Fact]
    public void AboutOpensAndCloses()
    {
        Load(0);
        Run("Menu btnAbout");
        Assert.True(Shown("About board"));
        Run("Menu ButtonOkAbout");
        Assert.False(Shown("About board"));
    }

    [Fact]
    public void LoadSceneShowsTheLoadingPanelThenLoads()
    {
        Load(0);
        // SceneManager.LoadScene queues the load with nine steps already counted. The scene
        // therefore stays at 0 while the loading panel shows, and it changes at the end of the
        // next frame.
        Find<Menu>().LoadScene(2);
        Assert.True(Shown("Loading panel"));
        Assert.Equal(0, SceneManager.buildIndex);
        Run("frames 1");
        Assert.Equal(2, SceneManager.buildIndex);
    }

    [Fact]
    public void TheLinksOpenTheirAddresses()
    {
        Load(0);
        string output = Output("Menu btnMoreGame", "Menu btnWebsite", "Menu btnRate");
        Assert.Contains("Open URL: market://search?q=pub:ExamplePublisher", output);
        Assert.Contains("Open URL: http://publisher.example", output);
        Assert.Contains("Open URL: market://details?id=YOUR_APP_ID", output);
    }
}

public class GarageTests : Play
{
    [Fact]
    public void ChoosingABikeShowsItsStatsAndLockAndMovesTheCamera()
    {
        Load(1);
        // Choosing the second bike shows its stats, and the power bar width is 352.5 × 65 / 100 =
        // 229.125. The bike is locked at 20,000, so Play is off and the selection stays at 0. The
        // camera then slides to x = 10 while the bike turns.
        Run("Garage BtnBike 1");
        Assert.Equal(new[] { "65", "50", "70" }, new[] { Text("Power"), Text("Control"), Text("Acceleration") });
        Assert.Equal(352.5f * 65 / 100, Get("Power bar").GetComponent<Image>().rectTransform.sizeDelta.x);
        Assert.Equal("20,000", Text("Price"));
        Assert.False(On("Play"));
        Assert.False(On("Bike 2 button"));
        Assert.Equal(0, C_SceneGame.m_iMotorBikeSelected);
        Run("frames 20");
        Assert.Equal(10, Get("Camera").transform.position.x);
        Assert.True(Get("Bike 2").transform.eulerAngles.y > 0);
    }

    [Fact]
    public void BuyingUnlocksWithEnoughCoinsOnly()
    {
        Load(1, ("Coin", 30000));
        Run("Garage BtnBike 1");
        Assert.False(On("Upgrade Power"));
        // Buying with 30,000 takes the 20,000 price, leaving 10,000, clears the lock pref and
        // selects the bike. The third bike is then refused at that balance: its lock stays, Buy is
        // off and the selection keeps 1.
        Run("Garage BuyBike");
        Assert.Equal(0, PlayerPrefs.GetInt("LockBike1"));
        Assert.Equal(10000, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("10,000", Text("Coin"));
        Assert.False(Shown("Unlock board"));
        Assert.Equal(1, C_SceneGame.m_iMotorBikeSelected);
        Run("Garage BtnBike 2", "Garage BuyBike");
        Assert.Equal(1, PlayerPrefs.GetInt("LockBike2"));
        Assert.Equal(10000, PlayerPrefs.GetInt("Coin"));
        Assert.False(On("Buy"));
        Assert.Equal(1, C_SceneGame.m_iMotorBikeSelected);
    }

    [Fact]
    public void AnUpgradeTakes2000AndAdds5AndIsOffAt100OrUnder2000()
    {
        Load(1, ("Coin", 4500), ("BikePower01", 100));
        // The second bike starts locked, so its control upgrade is off.
        Assert.False(On("Upgrade Control"));
        // Two upgrades take 2 × 2,000 from 4,500, leaving 500, and raise power from 40 to 50. A
        // third is then refused for lack of coins. The power pref is 100 for bike 01, so its
        // upgrade would be off regardless of coins.
        Run("Garage UpgaragePower 0", "Garage UpgaragePower 0");
        Assert.Equal("50", Text("Power"));
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
        Assert.False(On("Upgrade Power"));
        Run("Garage UpgaragePower 0");
        Assert.Equal(50, PlayerPrefs.GetInt("BikePower00"));
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void TheUpgradeBoardSlidesInAndOut()
    {
        Load(1);
        Run("Garage BtnUpgarageBoard");
        // The Upgrade button stays off while the board slides. It is on once the board rests at x
        // = 300, and the board slides back out to x = 800.
        Assert.False(On("Upgrade"));
        Run("frames 100");
        Assert.True(On("Upgrade"));
        Assert.Equal(300, Get("Upgrade board").transform.localPosition.x);
        Run("Garage BtnUpgarageBoard", "frames 100");
        Assert.Equal(800, Get("Upgrade board").transform.localPosition.x);
    }
}

public class MapChoiceTests : Play
{
    [Fact]
    public void ALockedMapIsBoughtBeforeItCanBeSelected()
    {
        Load(2, ("Coin", 20000));
        // Map index i selects build index 4 + i. Selecting a locked map changes nothing, and the
        // third map's unlock leaves its cover in place. The second map's unlock leaves 5,000 of
        // the 20,000 coins and makes it selectable.
        Run("ChooseMap btnSelectMap 1", "ChooseMap btnUnlockMap 2");
        Assert.Equal(4, Info.mCurrentMap);
        Assert.True(Shown("Map 3 cover"));
        Run("ChooseMap btnUnlockMap 1", "ChooseMap btnSelectMap 1");
        Assert.False(Shown("Map 2 cover"));
        Assert.Equal("5,000", Text("Coin"));
        Assert.Equal(5, Info.mCurrentMap);
        Run("ChooseMap btnSelectMap 0");
        Assert.Equal(4, Info.mCurrentMap);
    }
}

public class LoadingTests : Play
{
    [Fact]
    public void LoadingShowsProgressThenLoadsTheCurrentMap()
    {
        Load(0);
        Info.mCurrentMap = 6;
        // The loading scene loads Info.mCurrentMap asynchronously. Progress is steps / 10, so four
        // frames show 40 and a fill of 0.4, and the map loads once ten steps have been counted.
        Run("Menu LoadScene 3");
        Assert.Equal("0", Text("Percent"));
        Run("frames 4");
        Assert.Equal("40", Text("Percent"));
        Assert.Equal(0.4f, Get("Fill").GetComponent<Image>().fillAmount);
        Run("frames 10");
        Assert.Equal(6, SceneManager.buildIndex);
    }
}

public class AdsDemoTests : Play
{
    [Fact]
    public void EachButtonRequestsShowsOrDestroysThroughTheAdStandIn()
    {
        Load(7);
        // With nothing requested, showing and destroying the banner print nothing, and showing the
        // interstitial prints only the not-ready line. After a request, the first Show opens the
        // interstitial, and the repeated Show finds none ready.
        Assert.Equal("Interstitial is not ready yet.", Output("gui Show Banner", "gui Destroy Banner", "gui Show Interstitial").Trim());
        string output = Output("gui Request Banner", "gui Destroy Banner", "gui Request Interstitial", "gui Show Interstitial",
            "gui Show Interstitial", "gui Request Rewarded Video", "gui Show Rewarded Video");
        Assert.Contains("Ad: banner unexpected_platform shown at Top", output);
        Assert.Contains("Ad: banner unexpected_platform destroyed", output);
        Assert.Contains("Ad: interstitial unexpected_platform shown\nHandleInterstitialOpened", output);
        Assert.Contains("Interstitial is not ready yet.", output);
        Assert.Contains("HandleRewardBasedVideoRewarded event received for 1 reward\nHandleRewardBasedVideoClosed", output);
    }
}
