/*
 * Tests that a first start registers each scene manager as its static instance, reads the unset ad
 * type and asks the activity once for a banner, and that after a scene reload the ad, pay,
 * language and music managers keep their first copies while the UI and game managers are replaced.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void SceneStartsWithEveryManagerAwakeReadsTheAdTypeAndAsksTheBanner()
    {
        GameScene scene = Play.Start();
        // Steps frames for a tenth of a second so the startup and banner request have run.
        Play.Run(0.1f);
        Assert.Same(scene.ads, ADManager._instance);
        Assert.Same(scene.pay, PayManager._instance);
        Assert.Same(scene.language, LanguageManager._instance);
        Assert.Same(scene.sound, SoundManager.instance);
        Assert.Same(scene.music, Music.instance);
        Assert.Same(scene.ui, UIManager.instance);
        Assert.Same(scene.game, GameManager.instance);
        Assert.Same(scene.player, PlayerController.instance);
        Assert.Same(scene.loader, LevelLoader.instance);
        Assert.Same(scene.discs.shape, DiscManager.shp);
        // Play.Start left AD_TYPE unset, so 3 is the value read without one.
        Assert.Equal(3, scene.ads.ggtype);
        Assert.Equal(1, Play.Printed("[activity] showBanner"));
    }

    [Fact]
    public void SingletonsSurviveASceneLoadAndTheirSecondCopiesDestroyThemselves()
    {
        GameScene first = Play.Start();
        Play.Run(0.1f);
        SceneManager.LoadScene(0);
        Play.Run(0.1f);
        GameScene second = GameScene.Current;
        Assert.NotSame(first, second);
        Assert.Same(first.ads, ADManager._instance);
        Assert.Same(first.pay, PayManager._instance);
        Assert.Same(first.language, LanguageManager._instance);
        Assert.Same(first.music, Music.instance);
        // Unity objects test false once destroyed, so each second copy here has destroyed itself.
        Assert.True(first.ads && first.music && !second.ads && !second.pay && !second.language && !second.music);
        // The UI manager belongs to its scene: the load destroys the first and keeps the second.
        Assert.True(!first.ui && second.ui);
        Assert.Same(second.ui, UIManager.instance);
        Assert.Same(second.game, GameManager.instance);
    }
}
