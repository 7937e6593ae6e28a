/*
 * Checks translation from the English source texts. The languageType argument to Play.Start picks
 * the language, and Play.Png places image files under resource folders before the scene starts.
 * LanguageManager then swaps texts, fonts, images and sprite-swap button states using a text table
 * and the Chinese sprite folders. The tests also cover exporting source texts to a file and two
 * build helpers that rewrite the Android manifest and the project settings in place.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LanguageTests
{
    /// <summary>
    /// The file written by the text export, read back as raw lines.
    /// </summary>
    const string Export = "E:/languageconfig.txt";

    static string TextOf(string path) => Play.Find(path).GetComponent<Text>().text;

    [Fact]
    public void LanguageManagerReadsTheLanguageAndLoadsTheSpritesOfAllFourChineseFolders()
    {
        GameScene scene = Play.Start(s =>
        {
            // Two of the Chinese folders get one image each, and spriteArr is expected to hold
            // both in this order.
            Play.Png("chinese/Textures/logo", 64, 32);
            Play.Png("chinese/UI 2.0/2.0/play", 10, 20);
        }, languageType: "1");
        Assert.Equal(1, scene.language.languagType);
        Assert.Equal(new[] { "logo", "play" }, scene.language.spriteArr.Select(s => s.name));
    }

    [Fact]
    public void TranslatingAPartChangesTextsFontsImagesAndSpriteSwapButtons()
    {
        GameScene scene = Play.Start(s =>
        {
            Play.Png("chinese/Textures/icon", 32, 32);
            Play.Png("chinese/UI 2.0/pressed", 40, 20);
            Play.Png("english/icon", 32, 32);
            Play.Png("english/pressed", 40, 20);
        }, languageType: "1");
        Play.Run(0.1f);
        // In Chinese the label gets the table's text for PAUSE and the manager's font.
        Assert.Equal("暂停", TextOf("Canvas/Title/Label"));
        Assert.Same(scene.language.font, Play.Find("Canvas/Title/Label").GetComponent<Text>().font);
        Assert.Equal("简单", TextOf("Canvas/Hint"));

        // An image and a sprite-swap button receive English sprites after start; changeText is
        // expected to replace each with the sprite at the same position in spriteArr.
        UnityEngine.Object[] english = Resources.LoadAll("english", typeof(Sprite));
        GameObject icon = new GameObject("Icon");
        icon.transform.SetParent(scene.canvas.transform);
        icon.AddComponent<Image>().sprite = (Sprite)english[0];
        GameObject buy = new GameObject("Buy");
        buy.transform.SetParent(scene.canvas.transform);
        Button button = buy.AddComponent<Button>();
        button.transition = Selectable.Transition.SpriteSwap;
        button.spriteState = new SpriteState { pressedSprite = (Sprite)english[1] };
        scene.language.changeText();
        Assert.Same(scene.language.spriteArr[0], icon.GetComponent<Image>().sprite);
        Assert.Same(scene.language.spriteArr[1], button.spriteState.pressedSprite);
    }

    [Fact]
    public void NothingIsTranslatedInTheSourceLanguage()
    {
        GameScene scene = Play.Start();
        Play.Run(0.1f);
        scene.language.changeText();
        Assert.Equal("PAUSE", TextOf("Canvas/Title/Label"));
        // In English, changeText leaves both the text and the unset font alone.
        Assert.Null(Play.Find("Canvas/Title/Label").GetComponent<Text>().font);
    }

    [Fact]
    public void GetLanguageTextLooksTheTextUpInLanguageConfig()
    {
        Play.Start(languageType: "1");
        Assert.Equal("暂停", LanguageManager.getLanguageText("PAUSE"));
        // A text missing from the table comes back unchanged.
        Assert.Equal("Not in the table", LanguageManager.getLanguageText("Not in the table"));
    }

    [Fact]
    public void ChineseShowsTheChineseObjectsTheLoadingOnceAndTheItemText()
    {
        GameScene scene = Play.Start(languageType: "1");
        Play.Run(0.1f);
        Assert.True(Play.Find("Canvas/ChineseOnly").activeSelf && Play.Find("Canvas/ChinaOnly").activeSelf);
        Assert.True(Play.Find("Canvas/Loading").activeSelf);
        Assert.Equal("帽子", TextOf("Canvas/ItemName"));
        Assert.Same(scene.language.font, Play.Find("Canvas/ItemName").GetComponent<Text>().font);
        // Loading hides after two seconds and stays hidden when scene 0 is loaded again.
        Play.Run(2);
        Assert.False(Play.Find("Canvas/Loading").activeSelf);
        SceneManager.LoadScene(0);
        Play.Run(0.1f);
        Assert.False(Play.Find("Canvas/Loading").activeSelf);
    }

    [Fact]
    public void EnglishHidesTheChineseObjectsAndKeepsTheItemText()
    {
        Play.Start();
        Play.Run(0.1f);
        Assert.False(Play.Find("Canvas/ChineseOnly").activeSelf || Play.Find("Canvas/ChinaOnly").activeSelf);
        Assert.Equal("Hat", TextOf("Canvas/ItemName"));
    }

    [Fact]
    public void TextExportWritesEachNewTextOnceWhilePrintTextArrrIsSet()
    {
        Directory.CreateDirectory("E:");
        GameScene scene = Play.Start();
        // Without printTextArrr, no file is written.
        scene.language.changeText();
        Assert.False(File.Exists(Export));

        scene = Play.Start(s => s.language.printTextArrr = true);
        Play.Run(0.1f);
        // Each row wraps one source text, here Easy Room and PAUSE, in the form shown.
        Assert.Equal(new[] { "{\"1.0\",\"\",\"Easy Room\"},", "{\"1.0\",\"\",\"PAUSE\"}," }, File.ReadAllLines(Export));
        GameObject number = new GameObject("Number");
        number.transform.SetParent(scene.canvas.transform);
        number.AddComponent<Text>().text = "42";
        scene.language.changeText();
        // The later call rewrites the file with only texts not exported before. Easy Room and
        // PAUSE are not repeated, and 42 is not written.
        Assert.Equal(new[] { "{\"1.0\",\"\",\"Hat\"}," }, File.ReadAllLines(Export));
    }

    /// <summary>
    /// Builds the path under the current directory and deletes any earlier copy, so the test reads
    /// only the lines it wrote.
    /// </summary>
    static string Beside(string path)
    {
        string file = Environment.CurrentDirectory + path;
        File.Delete(file);
        return file;
    }

    [Fact]
    public void ManifestHelperRewritesPackageNameUmengKeyAndOrientation()
    {
        string manifest = Beside("\\Assets\\Plugins\\Android\\AndroidManifest.xml");
        File.WriteAllLines(manifest, new[]
        {
            "<meta-data android:name=\"Package_Name\" android:value=\"com.old.game\"/>",
            "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"oldkey\"/>",
            "<activity android:name=\"UnityMainActivity\" android:screenOrientation=\"portrait\">",
        });
        // Replaces the Package_Name and UMENG_APPKEY values and turns portrait into landscape,
        // keeping the rest of each line.
        AndroidMainfestScript.getInstance().init_pkg_value("com.wood.lathe", "KEY123");
        Assert.Equal(new[]
        {
            "<meta-data android:name=\"Package_Name\" android:value=\"com.wood.lathe\"/>",
            "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"KEY123\"/>",
            "<activity android:name=\"UnityMainActivity\" android:screenOrientation=\"landscape\">",
        }, File.ReadAllLines(manifest));
    }

    [Fact]
    public void ProjectSettingsHelperRewritesItsValuesAndOnlyTheApplicationIdentifiersAndroidEntry()
    {
        string settings = Beside("\\ProjectSettings\\ProjectSettings.asset");
        File.WriteAllLines(settings, new[]
        {
            "  companyName: OldCo", "  productName: OldGame", "  bundleVersion: 0.9", "  applicationIdentifier:",
            "    Android: com.old.game", "  AndroidBundleVersionCode: 7", "  scriptingBackend:", "    Android: 1",
        });
        // Sets the company and product names, resets bundleVersion to 1.0 and the version code to
        // 1, and changes only the Android line under applicationIdentifier; the one under
        // scriptingBackend keeps its value.
        AndroidMainfestScript.getInstance().init_pkg_value1("Lathe", "WoodCo", "com.wood.lathe");
        Assert.Equal(new[]
        {
            "  companyName: WoodCo", "  productName: Lathe", "  bundleVersion: 1.0", "  applicationIdentifier:",
            "    Android: com.wood.lathe", "  AndroidBundleVersionCode: 1", "  scriptingBackend:", "    Android: 1",
        }, File.ReadAllLines(settings));
    }
}
