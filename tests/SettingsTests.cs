/*
 * Checks that options and audio settings reach the audio sources at once, are written to
 * PlayerPrefs, and return in a later run. Separately tests ElementPrefs texture storage, the
 * Gradient mesh effect and platform-restricted objects. A later run is a new Host made without
 * Play.Start, so the earlier Host's prefs stay while the scene starts again.
 */
using System.Collections.Generic;
using Audio;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Xunit;

/// <summary>Options, audio channels, saved values and the labels.</summary>
public class SettingsTests
{
    [Fact]
    public void OptionsStoreTheVolumesThatMusicAndEffectsUse()
    {
        Host host = Play.Start("options");
        Assert.Equal(0.5f, Play.Get<Slider>("OptionsPanel/Music").value);
        Assert.Equal(0.5f, Play.Get<Slider>("OptionsPanel/SFX").value);
        Assert.False(Play.Shown("Menu/Buttons"));
        Play.Run(host, "music 0.2", "sfx 0.8", "close", "players +");
        Assert.True(Play.Shown("Menu/Buttons"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("Music"));
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("SFX"));
        // The Play button's last one-shot is expected at the 0.8 effects level, not the 0.2 music
        // level.
        Assert.Equal(0.8f, Play.Get<AudioSource>("Menu/Buttons/Play").lastOneShotVolume);
        Play.Run(host, "play 0", "pause", "menu");
        Assert.Equal(0.2f, Play.Get<AudioSource>("MenuMusic").volume);

        // The second Host waits the same 3.5 seconds Play.Start does and finds both sliders
        // restored from prefs.
        Play.Run(new Host(), "wait 3.5", "options");
        Assert.Equal(0.2f, Play.Get<Slider>("OptionsPanel/Music").value);
        Assert.Equal(0.8f, Play.Get<Slider>("OptionsPanel/SFX").value);
    }

    [Fact]
    public void AudioChannelsAreSavedOnCloseAndQuitAndRestoredByTheNextRun()
    {
        // Volume and mute act at once. After muting SFX, its Sound toggle is off, because the
        // toggle shows sound on rather than mute.
        Host host = Play.Start("options", "volume BGM 0.3", "mute SFX on");
        Assert.Equal(0.3f, Singleton<AudioManager>.Instance.GetVolume(AudioManager.Audio.BGM));
        Assert.Equal(0.3f, Play.Get<AudioSource>("MenuMusic").volume);
        Assert.True(Singleton<AudioManager>.Instance.GetMute(AudioManager.Audio.SFX));
        Assert.False(Play.Get<Toggle>("OptionsPanel/AudioPanel/SFX/Sound").isOn);
        Assert.False(Play.Shown("OptionsPanel/AudioPanel/BGMVolume"));
        Play.Run(host, "close", "main", "wait 4", "options");
        // The label shows the volume to two decimals once the panel is reopened from the main
        // menu.
        Assert.Equal("BGM 0.30", Play.Text("OptionsPanel/AudioPanel/BGMVolume"));
        Assert.True(Singleton<AudioManager>.Instance.GetMute(AudioManager.Audio.SFX));
        // Quitting without close still saves: BGM.volume holds 0.6, and SFX.mute holds 1 for true.
        Play.Run(host, "volume BGM 0.6", "quit");
        Assert.True(Engine.HasQuit);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("BGM.volume"));
        Assert.Equal(1, PlayerPrefs.GetInt("SFX.mute"));

        Play.Run(new Host(), "wait 3.5", "options");
        Assert.Equal(0.6f, Singleton<AudioManager>.Instance.GetVolume(AudioManager.Audio.BGM));
        Assert.Equal(0.6f, Play.Get<Slider>("OptionsPanel/AudioPanel/BGM/Volume").value);
        // The SFX volume was never set, so its slider comes back at 1.
        Assert.Equal(1f, Play.Get<Slider>("OptionsPanel/AudioPanel/SFX/Volume").value);
        Assert.False(Play.Get<Toggle>("OptionsPanel/AudioPanel/SFX/Sound").isOn);
        Assert.True(Play.Get<Toggle>("OptionsPanel/AudioPanel/BGM/Sound").isOn);
        Assert.Equal("BGM 0.60", Play.Text("OptionsPanel/AudioPanel/BGMVolume"));
        // A one-off clip on the BGM channel after a looping one leaves the AudioManager's source
        // looping.
        AudioManager.PlayLoopingClip(AudioManager.Audio.BGM, new AudioClip("Theme"));
        AudioManager.PlayClip(AudioManager.Audio.BGM, new AudioClip("Gong"));
        Assert.True(Play.Get<AudioSource>("AudioManager").loop);
    }

    [Fact]
    public void ElementPrefsGivesBackATexturesSizeAndPixels()
    {
        // Prefs are cleared by hand because this test does not call Play.Start.
        PlayerPrefs.DeleteAll();
        Texture2D texture = new Texture2D(3, 2);
        texture.SetPixel(0, 0, new Color32(255, 0, 0, 255));
        texture.SetPixel(2, 1, new Color32(0, 128, 255, 64));
        ElementPrefs.SetTexture2D("avatar", texture);
        Texture2D back = ElementPrefs.GetTexture2D("avatar");
        Assert.Equal(3, back.width);
        Assert.Equal(2, back.height);
        for (int y = 0; y < 2; y++)
            for (int x = 0; x < 3; x++)
                Assert.Equal(texture.GetPixel(x, y), back.GetPixel(x, y));
        Assert.Null(ElementPrefs.GetTexture2D("missing"));
    }

    [Fact]
    public void GradientColoursByHeight()
    {
        Play.Start();
        Mesh mesh = new Mesh
        {
            vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 100, 0), new Vector3(10, 25, 0), new Vector3(10, 100, 0) },
            triangles = new[] { 0, 1, 2, 2, 1, 3 },
        };
        Play.Get<Gradient>("Menu/Title").ModifyMesh(mesh);
        Assert.Equal(6, mesh.vertices.Length);
        for (int i = 0; i < mesh.vertices.Length; i++)
        {
            // Grey follows height over this mesh's 0 to 100 range: y 100 gives 255, and y 25 gives
            // 255 * 25 / 100 = 63.75, cast to 63.
            byte level = (byte)(255 * mesh.vertices[i].y / 100);
            Assert.Equal(new Color32(level, level, level, 255), mesh.colors32[i]);
        }
    }

    [Fact]
    public void PlatformRestrictionShowsOnlyThePublishedPlatform()
    {
        Play.Start();
        Assert.Equal(new[] { false, true, false }, Shown());
        Publish(PlatformSettings.Platform.UNITY_MOBILE);
        Assert.Equal(new[] { false, false, true }, Shown());
        Publish(PlatformSettings.Platform.All);
        Assert.Equal(new[] { false, false, true }, Shown());
    }

    static bool[] Shown()
    {
        return new[] { Play.Shown("PlatformSettings/UNITY_EDITOROnly"), Play.Shown("PlatformSettings/UNITY_TABLETOnly"), Play.Shown("PlatformSettings/UNITY_MOBILEOnly") };
    }

    static void Publish(PlatformSettings.Platform platform)
    {
        GameObject settings = Host.Find("PlatformSettings");
        // The platform is handed to Scenes.Add under m_platform, then the object is switched off
        // and on so the restriction is applied again with the new value.
        Scenes.Add<PlatformSettings>(settings, "m_platform", platform);
        settings.SetActive(false);
        settings.SetActive(true);
    }
}
