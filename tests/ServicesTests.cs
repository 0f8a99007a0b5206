/*
 * Builds small objects directly, with no scene loaded, and checks four areas: text lookup by key
 * and by language, Play Games reporting through GPSManager, frame capture by Screenshoot, and how
 * audio effects and the menu sound behave. Objects are wired by hand, and a frame is run wherever
 * a component is expected to act on start.
 */
using System.Collections.Generic;
using System.IO;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using SmartLocalization;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

/// <summary>Text by key, Play Games reports, frame capture and sound.</summary>
public class ServicesTests : GameTest
{
    /// <summary>
    /// Adds the Text before T, so the Text already exists when T is added. The key is set after
    /// AddComponent, so it is read later than Awake, which is why callers run a frame before
    /// checking.
    /// </summary>
    static Text Localized<T>(string key) where T : MonoBehaviour
    {
        GameObject go = new GameObject(typeof(T).Name);
        Text text = go.AddComponent<Text>();
        T c = go.AddComponent<T>();
        if (c is Localization) (c as Localization).name = key;
        if (c is text_scr) (c as text_scr).name = key;
        if (c is LocalizedText) (c as LocalizedText).localizedKey = key;
        return text;
    }

    [Fact]
    public void Text_components_show_their_key_and_follow_the_language()
    {
        Text a = Localized<Localization>("Magazine_Bonus");
        Text b = Localized<text_scr>("Magazine_Player");
        Text c = Localized<LocalizedText>("Magazine_Donate");
        EngineHost.Frame();
        Assert.Equal(new[] { "Boosts", "Commander", "Store" }, new[] { a.text, b.text, c.text });

        // LocalizedText follows the language change at once. The other two are made anew after the
        // change and are only expected to show the new language once they start.
        LanguageManager.Instance.ChangeLanguage("ru");
        Assert.Equal("Магазин", c.text);
        a = Localized<Localization>("Magazine_Bonus");
        b = Localized<text_scr>("Magazine_Player");
        EngineHost.Frame();
        Assert.Equal(new[] { "Усиления", "Командир" }, new[] { a.text, b.text });
    }

    [Fact]
    public void Text_is_in_the_system_language_when_there_is_a_file_for_it()
    {
        // With the system language set before the text starts, the Russian file is used without
        // any ChangeLanguage call.
        EngineHost.SystemLanguage = SystemLanguage.Russian;
        Text a = Localized<Localization>("tower_0");
        EngineHost.Frame();
        Assert.Equal("Пулемёт", a.text);
    }

    [Fact]
    public void Scores_and_achievements_are_posted_only_when_signed_in()
    {
        Social.Active = new Local();
        // The sign-in on the Local platform is expected to fail.
        Social.localUser.Authenticate(ok => Assert.False(ok));

        PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build());
        // Play Games is now active but not yet signed in, so neither call reports anything.
        PlayGamesPlatform.Activate();
        GPSManager.ReportToRewardTable(3);
        GPSManager.TowerMagazine(1);
        Assert.Empty(PlayGamesPlatform.Instance.ReportedScores);
        Assert.Empty(PlayGamesPlatform.Instance.ReportedProgress);

        // Once signed in, the same two calls report a score of 3 and progress of 100 for the tower
        // achievement.
        Social.localUser.Authenticate(ok => Assert.True(ok));
        GPSManager.ReportToRewardTable(3);
        GPSManager.TowerMagazine(1);
        Assert.Equal(3, PlayGamesPlatform.Instance.ReportedScores["LEADERBOARD_REWARD_DAYS"]);
        Assert.Equal(100, PlayGamesPlatform.Instance.ReportedProgress["ACHIEVEMENT_TOWER_MAGAZINE_1"]);
    }

    [Fact]
    public void Screenshoot_writes_a_png_per_frame()
    {
        Directory.CreateDirectory("Render");
        // The old file is removed, so the read below shows that a new one was written; two frames
        // are run before reading the first frame's file.
        File.Delete("Render/r_0.png");
        GameObject cam = new GameObject("Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<Screenshoot>();
        EngineHost.Frame();
        EngineHost.Frame();

        byte[] png = File.ReadAllBytes("Render/r_0.png");
        // Only the first eight bytes are compared with a fixed header; the image itself is not
        // checked.
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, png[..8]);
        Directory.Delete("Render", true);
    }

    static AudioSource Effect()
    {
        GameObject go = new GameObject("effect");
        // The object is kept inactive while the source and container are wired, so the manager's
        // start-up code runs on activation with both already set.
        go.SetActive(false);
        AudioEffectManager effect = go.AddComponent<AudioEffectManager>();
        effect.source = go.AddComponent<AudioSource>();
        effect.container = go.AddComponent<AudioContainer>();
        effect.container.audio = new List<AudioClip> { new AudioClip() };
        go.SetActive(true);
        return effect.source;
    }

    [Fact]
    public void Effect_plays_only_with_effects_on_and_is_muted_off_normal_speed()
    {
        try
        {
            GameParametrs.ISEFFECT = true;
            AudioSource normal = Effect();
            Assert.True(normal.isPlaying && !normal.mute);
            // At a time scale of 2, the effect still plays, but muted.
            Time.timeScale = 2;
            AudioSource fast = Effect();
            Assert.True(fast.isPlaying && fast.mute);

            GameParametrs.ISEFFECT = false;
            AudioSource off = Effect();
            // With effects off, the effect does not play and is muted.
            Assert.False(off.isPlaying);
            Assert.True(off.mute);
        }
        finally
        {
            GameParametrs.ISEFFECT = true;
        }
    }

    [Fact]
    public void Menu_sound_outlives_the_scene_load()
    {
        GameObject sound = new GameObject("menu sound");
        sound.AddComponent<AudioInterfaceController>();
        EngineHost.Frame();
        SceneManager.LoadScene("another");
        EngineHost.Frame();
        // Unity's == reports a destroyed object as null, so this passes only if the object
        // survived the load.
        Assert.True(sound != null);
    }
}
