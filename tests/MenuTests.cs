/*
 * Drives the main menu scene through MainMenuController. The tests check the splash, restored
 * progress and quality, level select with its rate prompt and ads, level loading, the rewarded
 * unlock, settings, links, the exit popup and the ads sample's delayed start. Progress is seeded
 * in PlayerPrefs before Menu loads the scene. Logged captures the console lines that the ad, link
 * and quit calls write.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashPlacesTheLogoFadesInAndOutOnFirstLoadOnly()
    {
        // A new application run: the splash has not played yet.
        typeof(PiranhaScript).GetField("GameStart", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        Menu();
        Image logo = GameObject.Find("Logo").GetComponent<Image>();
        // The logo starts transparent. Moved to (3, 3, 0), it is back at zero and opaque by 1.1 s,
        // and faded out again by 6.1 s.
        Assert.Equal(0f, logo.color.a);
        logo.transform.localPosition = new Vector3(3, 3, 0);
        Engine.Run(1.1f);
        Assert.Equal(Vector3.zero, logo.transform.localPosition);
        Assert.Equal(1f, logo.color.a);
        Engine.Run(5f);
        Assert.Equal(0f, logo.color.a);

        // The second load plays no splash, so the logo is opaque at once.
        Menu();
        Assert.Equal(1f, GameObject.Find("Logo").GetComponent<Image>().color.a);
    }

    [Fact]
    public void MainMenuRestoresUnlockedLevelsStarsAndQuality()
    {
        // Three unlocks make indexes 0 to 2 playable. Two stars on level 2 light star children 0
        // and 1 of allLevels[1]. Graphics 0 means low quality, so its button is the disabled one.
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        PlayerPrefs.SetInt("Level2Stars", 2);
        PlayerPrefs.SetInt("Graphics", 0);
        MainMenuController menu = Menu();
        Assert.True(menu.allLevels[2].GetComponent<Button>().interactable);
        Assert.False(menu.allLevels[3].GetComponent<Button>().interactable);
        Transform stars = menu.allLevels[1].transform.Find("FilledStars");
        Assert.True(stars.GetChild(1).gameObject.activeSelf);
        Assert.False(stars.GetChild(2).gameObject.activeSelf);
        Assert.False(menu.lowQ.interactable);
        Assert.True(menu.highQ.interactable);
        Assert.False(menu.FadePanel.activeSelf);
        Assert.False(menu.MMItems[1].activeSelf);
        // The second main-menu item appears only after half a second.
        Engine.Run(0.5f);
        Assert.True(menu.MMItems[1].activeSelf);
    }

    [Fact]
    public void PlayOpensLevelSelectWithRatePromptAndAdThenBackReturns()
    {
        // A count of 2 brings the rate prompt, which resets the count to 0.
        PlayerPrefs.SetInt("NUMBER", 2);
        MainMenuController menu = Menu();
        string log = Logged(() => { menu.PlayButton(); Engine.Run(6f); });
        Assert.Contains("interstitial", log);
        Assert.True(menu.LSPanel.activeSelf);
        Assert.True(menu.LSItems[0].activeSelf);
        Assert.False(menu.MMPanel.activeSelf || menu.loading.activeSelf || menu.FadePanel.activeSelf);
        Assert.True(menu.rateUsPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("NUMBER"));
        // Level select moves the cross-promo image to (0, 120, 0), and BackToMM returns it to
        // zero.
        Assert.Equal(new Vector3(0, 120, 0), menu.crossPromoImage.transform.localPosition);

        menu.BackToMM();
        Engine.Run(1.5f);
        Assert.True(menu.MMPanel.activeSelf);
        Assert.False(menu.LSPanel.activeSelf);
        Assert.Equal(Vector3.zero, menu.crossPromoImage.transform.localPosition);
    }

    [Fact]
    public void RatePromptIsSkippedWhenRatedOrTooFewLoads()
    {
        // At 1 the prompt is skipped and the count kept. With RATED set, the prompt is skipped but
        // the count still resets.
        PlayerPrefs.SetInt("NUMBER", 1);
        MainMenuController menu = Menu();
        menu.PlayButton();
        Engine.Run(6f);
        Assert.False(menu.rateUsPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("NUMBER"));

        PlayerPrefs.SetInt("NUMBER", 2);
        PlayerPrefs.SetInt("RATED", 1);
        menu = Menu();
        menu.PlayButton();
        Engine.Run(6f);
        Assert.False(menu.rateUsPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("NUMBER"));
    }

    [Fact]
    public void LoadLevelAsksForAdCountsTheLoadAndLoadsTheSceneAfterLoading()
    {
        MainMenuController menu = Menu();
        // At 10.5 s the menu still shows its loading panel. Level1 is active by 11.5 s, and the
        // load count has gone from 0 to 1.
        string log = Logged(() => { menu.LoadLevel(1); Engine.Run(10.5f); });
        Assert.Contains("interstitial", log);
        Assert.Contains("banner hidden", log);
        Assert.True(menu.loading.activeSelf);
        Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
        Engine.Run(1f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("NUMBER"));
        // The ad instance is expected to outlive the scene change.
        Assert.True(ConsoliAds.Instance);
    }

    [Fact]
    public void RewardedLevelFailsWithoutARewardAndLoadsWithOne()
    {
        MainMenuController menu = Menu();
        // Level 6 offers the throwing reward. Without a reward, the fail panel shows 12 s later
        // and the menu stays.
        menu.levelSelected = 6;
        menu.ShowRewardedPopup();
        Assert.True(menu.rewardPanel.activeSelf);
        Assert.Equal("Watch video to unlock throwing ability!", TextOf(menu.rewardPanel));
        menu.WatchVideoPressed();
        Engine.Run(12f);
        Assert.True(menu.rewardFailPanel.activeSelf);
        Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);

        // Only a test sets the reward: the ad stand-in never does. One that came too late counts
        // for no later press.
        ConsoliAds.rewardWatched = true;
        menu.WatchVideoPressed();
        Engine.Run(12.5f);
        Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
        // Here the flag is set after the press, so Level6 loads and the flag is cleared again.
        menu.WatchVideoPressed();
        ConsoliAds.rewardWatched = true;
        Engine.Run(12.5f);
        Assert.Equal("Level6", SceneManager.GetActiveScene().name);
        Assert.False(ConsoliAds.rewardWatched);
    }

    [Fact]
    public void RewardTextIsKeptForLevelsWithoutAReward()
    {
        MainMenuController menu = Menu();
        menu.rewardPanel.GetComponentInChildren<Text>().text = "Play";
        // Level 11 sets no reward text, so the panel keeps what it had.
        menu.levelSelected = 11;
        menu.ShowRewardedPopup();
        Assert.Equal("Play", TextOf(menu.rewardPanel));
    }

    [Fact]
    public void SettingsToggleAndQualityIsSaved()
    {
        MainMenuController menu = Menu();
        menu.Settings();
        Assert.True(menu.SettingsPanel.activeSelf);
        // A second Settings call closes the panel. Each quality button disables itself and enables
        // the other.
        menu.Settings();
        Assert.False(menu.SettingsPanel.activeSelf);
        menu.LowQ();
        Assert.Equal(0, PlayerPrefs.GetInt("Graphics"));
        Assert.False(menu.lowQ.interactable);
        Assert.True(menu.highQ.interactable);
        menu.HighQ();
        Assert.Equal(1, PlayerPrefs.GetInt("Graphics"));
        Assert.True(menu.lowQ.interactable);
        Assert.False(menu.highQ.interactable);
    }

    [Fact]
    public void LinksGoToOpenURLAndRateIsRemembered()
    {
        MainMenuController menu = Menu();
        string log = Logged(() => { menu.More(); menu.Rate(); menu.PrivacyPolicy(); });
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=DEVELOPER_ID", log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=APP_PACKAGE_ID", log);
        Assert.Contains("OpenURL http://www.studio.example/privacy.html", log);
        Assert.Equal(1, PlayerPrefs.GetInt("RATED"));
        // Each of the three link calls plays one Tap.
        Assert.Equal(3, Played(menu, "Tap"));
    }

    [Fact]
    public void ExitPopupOpensClosesAndYesQuitsWithALog()
    {
        MainMenuController menu = Menu();
        Assert.Contains("interstitial", Logged(() => menu.AppExitClicked("popup")));
        Assert.True(menu.appExitPopUp.activeSelf);
        // A choice other than popup, No or Yes, such as Maybe, leaves the popup open.
        menu.AppExitClicked("Maybe");
        Assert.True(menu.appExitPopUp.activeSelf);
        menu.AppExitClicked("No");
        Assert.False(menu.appExitPopUp.activeSelf);
        Assert.Contains("Application ending after", Logged(() => menu.AppExitClicked("Yes")));
    }

    [Fact]
    public void UnityAdsInitialiseAfterThreeSecondsOnceAndShowWhenReady()
    {
        Make("Ads").AddComponent<UnityAdsSample>();
        UnityAdsSample second = Make("Ads2").AddComponent<UnityAdsSample>();
        // In the first 2.5 s nothing asks for an ad, even after ShowUnityVideo. By 3.5 s the
        // request appears, with a single initialized line for the two samples.
        string log = Logged(() => { Engine.Frame(); second.ShowUnityVideo(); Engine.Run(2.5f); });
        Assert.DoesNotContain("asked for", log);
        log = Logged(() => Engine.Run(1f));
        Assert.Contains("asked for", log);
        Assert.Single(Regex.Matches(log, "initialized"));

        // Loading the menu keeps the first sample's object and not the second's.
        SceneManager.LoadScene(Scenes.Menu);
        Assert.True(GameObject.Find("Ads"));
        Assert.False(GameObject.Find("Ads2"));
    }
}
