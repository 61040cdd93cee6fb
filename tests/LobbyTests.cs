/*
 * Covers the lobby: the main menu's orientation, time scale, scene loading and quit; the hero
 * choice kept under the CharacterSelected preference; and the options panel's mixer volumes and
 * texture quality. Most tests seed PlayerPrefs before loading the lobby so the values read at
 * start-up can be checked. They then call the UI handlers directly and inspect the mixer,
 * QualitySettings and the saved preferences.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class LobbyTests : Play
{
    [Fact]
    public void MainMenuSetsLandscapeAndLoadsTheChosenMapAndQuits()
    {
        // Time starts stopped to show that loading the lobby resets the time scale to 1.
        Time.timeScale = 0f;
        Host.LoadScene("Lobby");
        Frames();
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.Equal(1f, Time.timeScale);
        Find<MainMenu>().PlayGame("Village");
        Frames();
        Assert.Equal("Village", Host.ActiveScene);
        Host.LoadScene("Lobby");
        // Quitting is seen through Host.QuitRequested.
        Find<MainMenu>().QuitGame();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void HeroChoiceRestoresTheSavedHeroWrapsRoundAndSavesIt()
    {
        // With 1 saved, the archer is the hero found on load and its picture is scaled to 1.1.
        PlayerPrefs.SetInt("CharacterSelected", 1);
        Host.LoadScene("Lobby");
        var selection = Find<characterSelection>();
        Assert.Null(Named("Knight"));
        Assert.True(Named("Archer").activeSelf);
        Assert.Equal(1.1f, selection.ArcherPicture.transform.localScale.x, 4);
        // Right from index 1 wraps to 0, swapping which hero is shown and which picture is
        // enlarged; the choice is read back after the next frame.
        selection.ToggleRight();
        Assert.Equal(0, selection.index);
        Assert.True(Named("Knight").activeSelf);
        Assert.Null(Named("Archer"));
        Assert.Equal(1.1f, selection.KnightPicture.transform.localScale.x, 4);
        Assert.Equal(1f, selection.ArcherPicture.transform.localScale.x, 4);
        Frames();
        Assert.Equal(0, PlayerPrefs.GetInt("CharacterSelected"));
        // Left from 0 wraps back to 1, so the list holds two heroes.
        selection.ToggleLeft();
        Assert.Equal(1, selection.index);
        Frames();
        Assert.Equal(1, PlayerPrefs.GetInt("CharacterSelected"));
    }

    [Fact]
    public void OptionsLoadTheSavedVolumesAndSaveNewOnes()
    {
        PlayerPrefs.SetFloat("MasterVolume", -10f);
        PlayerPrefs.SetFloat("SFXVolume", -20f);
        PlayerPrefs.SetFloat("MusicVolume", -30f);
        PlayerPrefs.SetInt("TextureQualityPref", 2);
        Host.LoadScene("Lobby");
        Frames();
        var options = Find<SoundOptions>();
        // Saved volumes reach the mixer's parameters and the sliders, and the saved texture index
        // 2 selects the dropdown.
        Assert.True(options.AudioMixer.GetFloat("sfx", out float sfx) && sfx == -20f);
        Assert.Equal(-10f, options.sliderMain.value);
        Assert.Equal(-30f, options.sliderMusic.value);
        Assert.Equal(2, options.dropdownTexture.value);
        // Each setter updates both the mixer parameter and its PlayerPrefs key.
        options.SetMainVolume(-5f);
        options.SetSFXVolume(-6f);
        options.SetMusicVolume(-7f);
        Assert.True(options.AudioMixer.GetFloat("Music", out float music) && music == -7f);
        Assert.Equal(new[] { -5f, -6f, -7f }, new[] { "MasterVolume", "SFXVolume", "MusicVolume" }.Select(PlayerPrefs.GetFloat));
    }

    [Fact]
    public void QualityIsSetForZeroToTwoAndSavedForAnyValue()
    {
        Host.LoadScene("Lobby");
        var options = Find<SoundOptions>();
        options.SetQuality(2);
        Assert.Equal(2, QualitySettings.masterTextureLimit);
        // 7 lies outside 0–2, so the texture limit stays at 2 while 7 is still saved.
        options.SetQuality(7);
        Assert.Equal(2, QualitySettings.masterTextureLimit);
        Assert.Equal(7, PlayerPrefs.GetInt("TextureQualityPref"));
        Frames();
        var slider = Find<VideoSettings>().TextureQuality;
        // The video slider applies whole values such as 3, while 1.5 leaves the limit at 3.
        slider.value = 3f;
        Frames();
        Assert.Equal(3, QualitySettings.masterTextureLimit);
        slider.value = 1.5f;
        Frames();
        Assert.Equal(3, QualitySettings.masterTextureLimit);
    }
}
