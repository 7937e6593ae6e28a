/*
 * Drives the ad manager through whole game scenes: a test starts a scene with Play.Start,
 * optionally changing it before it runs, advances game time with Play.Run, and then checks objects
 * found by path and the lines printed for calls to the activity. Answers from the activity come
 * back to ADManager only after time is run, and a test can also send them itself with
 * UnitySendMessage. Those answers reach the callbacks given to showVideo, exitGame or the game
 * center. The locale and the adType argument choose between the overseas and China branches, and
 * the pay_noad key turns ads off.
 */
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class AdTests
{
    /// <summary>
    /// Passed to Play.Start as the set-up action, so the scene takes the China branch from its
    /// first frame.
    /// </summary>
    static void China(GameScene s) => s.ads.Locale_area = ADManager.gnhw.CN;

    /// <summary>
    /// Records every video answer in the order it arrives, tagged with its index, so a test can
    /// compare the whole sequence at once.
    /// </summary>
    class Callback : ADCallback
    {
        public readonly List<string> heard = new List<string>();
        public void onVideoComplete(int index) => heard.Add("complete " + index);
        public void onVideoFailed(int index) => heard.Add("failed " + index);
        public void onVideoClose(int index) => heard.Add("close " + index);
        public void onVideoShow(int index) => heard.Add("show " + index);
    }

    [Fact]
    public void OverseasForcesTypeThreePutsTheBannerOnTheBottomEdgeAndAsksIt()
    {
        // Asked for type 1, the overseas branch still ends with type 3; within a tenth of a second
        // the banner is placed at height 80 and requested exactly once.
        Play.Start(adType: "1");
        Play.Run(0.1f);
        Assert.Equal(3, ADManager._instance.ggtype);
        Assert.Equal(80, Play.Find("ADManager/Canvas/ADTest/bannerTest").transform.position.y);
        Assert.False(Play.Find("ADManager/Canvas/Image").activeSelf);
        Assert.True(Play.Find("Canvas/AdBadge").activeSelf);
        Assert.Equal(1, Play.Printed("[activity] showBanner"));
    }

    [Fact]
    public void InChinaTheLogoShowsForTwoAndAHalfSecondsAndTypeZeroHidesTheAdObjectAndAsksNoBanner()
    {
        // The logo is still shown at 2.4 seconds and gone at 2.6, which brackets two and a half
        // seconds; type 0 means no banner is ever requested.
        Play.Start(China);
        Play.Run(2.4f);
        Assert.True(Play.Find("ADManager/Canvas/Image").activeSelf);
        Assert.False(Play.Find("Canvas/AdBadge").activeSelf);
        Play.Run(0.2f);
        Assert.False(Play.Find("ADManager/Canvas/Image").activeSelf);
        Assert.Equal(0, Play.Printed("[activity] showBanner"));
    }

    [Fact]
    public void TheBannerIsAskedAgainEveryFifteenSeconds()
    {
        Play.Start();
        // One request has come by 14.9 seconds and a second by 15.1, so the repeat period is
        // fifteen seconds.
        Play.Run(14.9f);
        Assert.Equal(1, Play.Printed("[activity] showBanner"));
        Play.Run(0.2f);
        Assert.Equal(2, Play.Printed("[activity] showBanner"));
    }

    [Fact]
    public void InterstitialsAreThrottledByTheGapOfTheirType()
    {
        GameScene scene = Play.Start(China, adType: "2");
        // After ten seconds one interstitial has been requested. An immediate call is dropped by
        // the gap, and a call made after a further 10.1 seconds gets through.
        Play.Run(10);
        Assert.Equal(1, Play.Printed("[activity] showInsert"));
        scene.ads.showInsert();
        Assert.Equal(1, Play.Printed("[activity] showInsert"));
        Play.Run(10.1f);
        scene.ads.showInsert();
        Assert.Equal(2, Play.Printed("[activity] showInsert"));
    }

    [Fact]
    public void InterstitialsAreSkippedWhenRemoveAdsIsPaidOrTheTypeIsZero()
    {
        // Two fresh scenes check the two skip conditions: first a paid remove-ads flag, then the
        // China branch with type 0. Neither prints a request.
        GameScene scene = Play.Start(s => PlayerPrefs.SetInt("pay_noad", 1));
        Play.Run(2);
        scene.ads.showInsert();
        Assert.Equal(0, Play.Printed("[activity] showInsert"));
        scene = Play.Start(China);
        Play.Run(2);
        scene.ads.showInsert();
        Assert.Equal(0, Play.Printed("[activity] showInsert"));
    }

    [Fact]
    public void InertEnableAsksOnEnableOnceStartAdtimeEnablesHappened()
    {
        // With startAdtime raised to 2, no interstitial has come by 1.1 seconds, so the single
        // request counted after the toggle is caused by re-enabling the object.
        Play.Start(s => s.ads.startAdtime = 2);
        Play.Run(1.1f);
        Assert.Equal(0, Play.Printed("[activity] showInsert"));
        Play.Find("Canvas/InsertOnShow").SetActive(false);
        Play.Find("Canvas/InsertOnShow").SetActive(true);
        Play.Run(0.1f);
        Assert.Equal(1, Play.Printed("[activity] showInsert"));
    }

    [Fact]
    public void AnInterstitialIsAskedEveryHasInsertSecondsTimeOverseas()
    {
        // With a five-second period, three requests are expected within 10.1 seconds.
        Play.Start(s => s.ads.hasInsert_Seconds_time = 5);
        Play.Run(10.1f);
        Assert.Equal(3, Play.Printed("[activity] showInsert"));
    }

    [Fact]
    public void VideoAnswersReachTheADCallbackWithItsIndexAndToasts()
    {
        GameScene scene = Play.Start();
        Play.Run(0.1f);
        Callback callback = new Callback();
        // Within 0.02 seconds the activity answers with show and then complete. Failure and close
        // are then sent by hand, and each answer must reach the callback with index 7 and show its
        // own toast.
        scene.ads.showVideo(callback, 7);
        Play.Run(0.02f);
        UnityPlayer.UnitySendMessage("ADManager", "onVideoFailed", "");
        UnityPlayer.UnitySendMessage("ADManager", "onVideoClose", "");
        Play.Run(0.02f);
        Assert.Equal(new[] { "show 7", "complete 7", "failed 7", "close 7" }, callback.heard);
        Assert.Equal(1, Play.Printed("[activity] androidToast Watch the full video for a reward"));
        Assert.Equal(1, Play.Printed("[activity] androidToast Reward for success"));
        Assert.Equal(1, Play.Printed("[activity] androidToast No advertising for the time being"));
        Assert.Equal(1, Play.Printed("[activity] androidToast No reward for not watching full video"));
    }

    [Fact]
    public void VideoAnswersReachTheDelegates()
    {
        GameScene scene = Play.Start();
        Play.Run(0.1f);
        int rewarded = 0, missed = 0;
        // The reward delegate runs on the answer that arrives during the short run, while the miss
        // delegate waits for the close message.
        scene.ads.showVideo(() => rewarded++, () => missed++);
        Play.Run(0.02f);
        Assert.Equal((1, 0), (rewarded, missed));
        UnityPlayer.UnitySendMessage("ADManager", "onVideoClose", "");
        Play.Run(0.02f);
        Assert.Equal((1, 1), (rewarded, missed));
    }

    [Fact]
    public void VideoRewardsAtOnceWhenRemoveAdsIsPaidOrTheTypeIsZero()
    {
        // With ads off, the reward is given inside the call, before any time is run, and no video
        // is asked of the activity.
        GameScene scene = Play.Start(s => PlayerPrefs.SetInt("pay_noad", 1));
        Play.Run(0.1f);
        Callback callback = new Callback();
        scene.ads.showVideo(callback, 3);
        Assert.Equal(new[] { "complete 3" }, callback.heard);
        scene = Play.Start(China);
        Play.Run(0.1f);
        bool rewarded = false;
        scene.ads.showVideo(() => rewarded = true);
        Assert.True(rewarded);
        Assert.Equal(0, Play.Printed("[activity] showVideo"));
    }

    [Fact]
    public void SetTimeOutRunsTheActionOnceLater()
    {
        GameScene scene = Play.Start();
        int runs = 0;
        // A one-second delay has not fired at 0.9 seconds and has fired exactly once by 2.1.
        scene.ads.setTimeOut(() => runs++, 1);
        Play.Run(0.9f);
        Assert.Equal(0, runs);
        Play.Run(1.2f);
        Assert.Equal(1, runs);
    }

    [Fact]
    public void ExitAsksAnInterstitialAndTheActivityWhoseAnswerRunsTheExitCallback()
    {
        GameScene scene = Play.Start();
        // By 1.5 seconds one interstitial has already been requested, so exitGame adds the second.
        // The exit callback waits for the activity's answer in the next run.
        Play.Run(1.5f);
        bool exited = false;
        scene.ads.reigstExitCb(() => exited = true);
        scene.ads.exitGame();
        Assert.Equal(2, Play.Printed("[activity] showInsert"));
        Assert.Equal(1, Play.Printed("[activity] exitGame"));
        Play.Run(0.02f);
        Assert.True(exited);
    }

    [Fact]
    public void PrivacyAndMoreGamesCallTheActivityInChinaAndHideOverseas()
    {
        Play.Start();
        Play.Run(0.1f);
        // Overseas both buttons are hidden; in China each click reaches the activity once.
        Assert.False(Play.Find("Canvas/Privacy").activeSelf || Play.Find("Canvas/MoreGames").activeSelf);
        Play.Start(China);
        Play.Run(0.1f);
        Play.Click("Canvas/Privacy");
        Play.Click("Canvas/MoreGames");
        Assert.Equal(1, Play.Printed("[activity] yszc"));
        Assert.Equal(1, Play.Printed("[activity] more"));
    }

    [Fact]
    public void VivoGameCenterRunsTheCallbackWhenTheActivityAnswers()
    {
        GameScene scene = Play.Start();
        bool entered = false;
        // The callback does not run inside the call, only once the activity answers during the
        // following run.
        scene.ads.enterVivoGameCenter(() => entered = true);
        Assert.False(entered);
        Play.Run(0.02f);
        Assert.True(entered);
    }

    [Fact]
    public void CleanDataClearsTheSavedDataAtStart()
    {
        Play.Start();
        PlayerPrefs.SetInt("Level", 4);
        // Restart builds a new scene with cleanData set, and that wipes the Level key written
        // after the first start.
        Play.Restart(s => s.ads.cleanData = true);
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
    }
}
