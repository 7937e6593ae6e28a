/*
 * Plays the wood-carving loop through a running scene. The pointer position moves the tools,
 * Play.Carve holds the blade in a disc for a given time, and trigger messages sent by the test
 * play the part of collisions with the wanted shape. Stars are lost on contact with the wanted
 * shape, carved discs lead to smoothing, furnishing and painting, and a win saves the next level
 * and loads a new scene. Flags on PlayerController, GameManager and DiscManager are static, so the
 * tests read them directly and check that a new scene starts with them cleared.
 */
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// The wanted shape's collider, passed as the other collider in the trigger messages below.
    /// </summary>
    static Collider Wanted => Play.Find("DiscManager/Vase/WantedShape").GetComponent<Collider>();

    static bool On(string path) => Play.Find(path).activeSelf;

    /// <summary>The tip closed, the tool picked and the first touch of the lathe.</summary>
    static GameScene StartCarving(System.Action<GameScene> setUp = null)
    {
        GameScene scene = Play.Start(setUp);
        // Puts the pointer 192 pixels right of (540, 960); the pointer test shows this offset
        // places the tools at x = 1.
        Input.mousePosition = new Vector3(540 + 192, 960, 0);
        Play.Run(0.1f);
        Play.Click("Canvas/TipPanel/Start");
        Play.Click("Canvas/Buttons/Tool");
        scene.player.BeginErase();
        return scene;
    }

    static void CarveEveryDisc()
    {
        // The carving test shows about one unit of scale lost per second, so 1.1 seconds empties
        // each of the five discs.
        for (int i = 0; i < 5; i++) Play.Carve(Play.Find("DiscManager/Vase/Disc" + i), 1.1f);
        Play.Run(0.04f);
    }

    /// <summary>Every disc carved, the smoother picked and the shape smoothed.</summary>
    static void CarveAndSmooth()
    {
        CarveEveryDisc();
        Play.Click("Canvas/SmootherButton");
        // Three touches of the wanted shape with the smoother; the later tests expect them to
        // finish the shape.
        for (int i = 0; i < 3; i++) Play.Find("Smoother").SendMessage("OnTriggerEnter", Wanted);
        Play.Run(0.04f);
    }

    [Fact]
    public void TheToolsFollowThePointerTwoLower()
    {
        GameScene scene = Play.Start();
        // At 192 pixels to a unit from the centre (540, 960), this pointer maps to (1, 2). The
        // tools are expected two units lower, at (1, 0, 0).
        Input.mousePosition = new Vector3(540 + 192, 960 + 384, 0);
        Play.Run(0.02f);
        Assert.Equal(new Vector3(1, 0, 0), scene.tool.transform.position);
        Assert.Equal(new Vector3(1, 0, 0), scene.smoother.transform.position);
    }

    [Fact]
    public void TheBladeInADiscStartsTheGameShrinksTheDiscAndPlacesAndPlaysTheParticles()
    {
        GameScene scene = StartCarving();
        Assert.Equal(GameManager.GameState.Game, scene.game.gameState);
        GameObject disc = Play.Find("DiscManager/Vase/Disc0");
        // Half a second in the disc leaves its x scale near 0.5. A further second brings it to 0
        // and not below, so the scale stops at zero.
        Play.Carve(disc, 0.5f);
        Assert.InRange(disc.transform.localScale.x, 0.49f, 0.51f);
        ParticleSystem particles = scene.player.eraseParticles;
        Assert.False(particles.isStopped);
        Assert.Equal(new Vector3(0, 90, 0), particles.transform.localEulerAngles);
        Assert.Equal(new Vector3(1, -2, 0), particles.transform.position);
        // Leaving the disc clears the erase flag at once, while the particles need the following
        // 0.2 seconds to stop.
        disc.SendMessage("OnTriggerExit", Play.Find("Tool/Blade").GetComponent<Collider>());
        Assert.False(PlayerController.erase);
        Play.Run(0.2f);
        Assert.True(particles.isStopped);
        Play.Carve(disc, 1);
        Assert.InRange(disc.transform.localScale.x, -0.01f, 0.01f);
        scene.player.EndErase();
        Assert.False(scene.player.touchVisualizer.gameObject.activeSelf);
    }

    [Fact]
    public void ErasingForPointTimeSendsAScorePopupThatFliesToTheScoreAndAddsAPoint()
    {
        GameScene scene = StartCarving();
        Play.Carve(Play.Find("DiscManager/Vase/Disc0"), 0.2f);
        // The popup is a clone under the canvas, aimed at the score animation. A second later it
        // has been destroyed and the Update trigger has been set.
        Transform popup = scene.canvas.transform.Find("ScorePopup(Clone)");
        Assert.Same(scene.ui.scoreAnim.transform, popup.GetComponent<CollectedPopup>().target);
        Play.Run(1);
        Assert.Null(scene.canvas.transform.Find("ScorePopup(Clone)"));
        Assert.Contains("Update", scene.ui.scoreAnim.triggersSet);
    }

    [Fact]
    public void TouchingTheWantedShapeForSafeTimeCostsAStarThenGivesHalfASecondOfGraceAndLeavingItCostsNone()
    {
        StartCarving();
        Play.Find("Tool/Blade").SendMessage("OnTriggerEnter", Wanted);
        // In constant contact, stars go between 0.4 and 0.6 seconds and again between 1.4 and 1.7.
        // That is the safe time plus half a second of grace, about one star a second. After the
        // blade leaves, two more seconds cost nothing.
        Play.Run(0.4f);
        Assert.True(On("Canvas/Star2/On"));
        Play.Run(0.2f);
        Assert.False(On("Canvas/Star2/On"));
        Play.Run(0.8f);
        Assert.True(On("Canvas/Star1/On"));
        Play.Run(0.3f);
        Assert.False(On("Canvas/Star1/On"));
        Play.Find("Tool/Blade").SendMessage("OnTriggerExit", Wanted);
        Play.Run(2);
        Assert.True(On("Canvas/Star0/On"));
    }

    [Fact]
    public void WithNoStarLeftTheGameOverPanelShowsAndNoMoreStarsAreLost()
    {
        GameScene scene = StartCarving();
        Play.Find("Tool/Blade").SendMessage("OnTriggerEnter", Wanted);
        // The third loss comes before 2.6 seconds; the two seconds after game over must not try to
        // set stars to -1.
        Play.Run(2.6f);
        Assert.True(On("Canvas/GameOverPanel"));
        Assert.False(On("Canvas/Star0/On"));
        Assert.Equal(GameManager.GameState.Over, scene.game.gameState);
        Play.Run(2);
        Assert.Equal(0, Play.Printed("Can't update stars to value -1"));
    }

    [Fact]
    public void CarvedDiscsShowTheSmootherButtonWhoseSmootherCountsFurnishLeftDown()
    {
        GameScene scene = StartCarving();
        CarveEveryDisc();
        // isEmpty is set once all five discs are carved.
        Assert.True(PlayerController.isEmpty);
        Play.Click("Canvas/SmootherButton");
        Play.Run(0.02f);
        Assert.True(GameManager.isSmoother);
        Assert.False(On("Canvas/Buttons"));
        Play.Find("Smoother").SendMessage("OnTriggerEnter", Wanted);
        // Each touch of the wanted shape with the smoother takes one from furnishLeft, starting
        // from furnishCount.
        Assert.Equal(scene.discs.furnishCount - 1, DiscManager.furnishLeft);
    }

    [Fact]
    public void ASmoothedShapeIsFurnishedAndPaintedAndTheNextButtonShowsFifteenSecondsLater()
    {
        GameScene scene = StartCarving();
        CarveAndSmooth();
        Assert.True(On("PlayerController/Paint"));
        Assert.False(scene.smoother.gameObject.activeSelf || On("Canvas/Hint"));
        Assert.False(On("DiscManager/Vase"));
        Assert.True(On("DiscManager/Vase Furnished"));
        // Next is still hidden 14.8 seconds after smoothing and shown by 15.1.
        Play.Run(14.8f);
        Assert.False(On("Canvas/Next"));
        Play.Run(0.3f);
        Assert.True(On("Canvas/Next"));
    }

    [Fact]
    public void AWhiteShapeWinsAtOnceWithoutPainting()
    {
        // A furnished shape named White Vase skips painting and saves level 2 immediately.
        StartCarving(s => s.discs.furnishedShape.name = "White Vase");
        CarveAndSmooth();
        Assert.False(On("PlayerController/Paint"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void WinningSavesTheNextLevelAndLoadsItFresh()
    {
        GameScene scene = StartCarving();
        CarveAndSmooth();
        // Next is clicked after it has appeared. The level is saved within the click, the loader's
        // Load trigger is set within 0.04 seconds, and a new scene is built in the next half
        // second.
        Play.Run(15.1f);
        Play.Click("Canvas/Next");
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Play.Run(0.04f);
        Assert.Contains("Load", scene.loader.GetComponentInChildren<Animator>().triggersSet);
        Play.Run(0.5f);
        Assert.NotSame(scene, GameScene.Current);
        Assert.True(On("Canvas/LevelProgress0/Activated") && On("Canvas/LevelProgress1/Selected"));
        Assert.True(On("DiscManager/Vase"));
        Assert.False(On("DiscManager/Vase Furnished") || On("Canvas/SmootherButton"));
        Assert.False(PlayerController.isTool || PlayerController.isPaint);
    }

    [Fact]
    public void HideTipShowsTheToolButtonsAndTheShapeCameraGoesOffAfterATenthOfASecond()
    {
        GameScene scene = Play.Start();
        // The shape camera is on at 0.06 seconds and off by 0.12.
        Play.Run(0.06f);
        Assert.True(On("Canvas/ShapeCamera"));
        Play.Run(0.06f);
        Assert.False(On("Canvas/ShapeCamera"));
        scene.ui.HideTip();
        Assert.False(On("Canvas/TipPanel"));
        Assert.True(On("Canvas/Buttons"));
        Assert.True(On("Canvas/LevelProgress0/Selected"));
    }

    [Fact]
    public void LevelProgressShowsGroupsOfFiveAndStarsTakeZeroToThree()
    {
        GameScene scene = Play.Start();
        Play.Run(0.02f);
        // Progress marks a level's place in its group of five. Level 7 is second in 6 to 10, so
        // mark 0 is activated and mark 1 selected. Level 10 is fifth, so marks 0 to 3 are
        // activated and mark 4 selected.
        scene.ui.UpdateLevelProgress(7);
        Assert.True(On("Canvas/LevelProgress0/Activated") && On("Canvas/LevelProgress1/Selected"));
        Assert.False(On("Canvas/LevelProgress2/Activated") || On("Canvas/LevelProgress2/Selected"));
        scene.ui.UpdateLevelProgress(10);
        Assert.True(On("Canvas/LevelProgress3/Activated") && On("Canvas/LevelProgress4/Selected"));
        scene.ui.UpdateStars(1);
        Assert.True(On("Canvas/Star0/On"));
        Assert.False(On("Canvas/Star1/On") || On("Canvas/Star2/On"));
        // An out-of-range value only prints a message and leaves the stars as they were.
        scene.ui.UpdateStars(4);
        Assert.Equal(1, Play.Printed("Can't update stars to value 4"));
        Assert.False(On("Canvas/Star1/On"));
    }

    [Fact]
    public void SoundPlaysClipsAndTheSettingMutesItsMixerParameterAcrossAStart()
    {
        GameScene scene = Play.Start();
        Play.Run(0.02f);
        AudioClip clip = new AudioClip();
        scene.sound.PlayClip(clip);
        Assert.Equal(new[] { clip }, scene.sound.sfxSource.oneShotsPlayed);
        // The sound setting drives the mixer's Sound parameter to -80 and saves 0 under Sound; the
        // restarted scene reads that back and mutes again.
        Play.Click("Canvas/SoundSetting");
        Assert.True(scene.sound.mainMixer.GetFloat("Sound", out float volume) && volume == -80);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        scene = Play.Restart();
        Play.Run(0.02f);
        Assert.True(scene.sound.mainMixer.GetFloat("Sound", out volume) && volume == -80);
    }
}
