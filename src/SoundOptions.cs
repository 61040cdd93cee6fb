/*
 * Keeps the master, effects and music volumes and the texture quality choice in PlayerPrefs. Start
 * reads each saved value into its exposed mixer parameter and its slider, and each Set method
 * writes the mixer and saves the new value.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SoundOptions : MonoBehaviour
{
    public AudioMixer AudioMixer;
    public Slider sliderMainMenu;
    public Slider sliderMusic;
    public Slider slidersfx;
    public Slider sliderMain;
    public Dropdown dropdownTexture;

    public float volume;
    private void Start()
    {        
        // A key that was never saved reads back as 0, so on a first run each parameter and slider
        // is set to 0.
        AudioMixer.SetFloat("Master", PlayerPrefs.GetFloat("MasterVolume"));
        sliderMain.value = PlayerPrefs.GetFloat("MasterVolume");
        AudioMixer.SetFloat("sfx", PlayerPrefs.GetFloat("SFXVolume"));
        slidersfx.value = PlayerPrefs.GetFloat("SFXVolume");
        AudioMixer.SetFloat("Music", PlayerPrefs.GetFloat("MusicVolume"));
        sliderMusic.value = PlayerPrefs.GetFloat("MusicVolume");
        
        // The texture dropdown is optional, and scenes without one skip this step.
        if(dropdownTexture)
        {
            
            dropdownTexture.value = PlayerPrefs.GetInt("TextureQualityPref");
        }
            

    }
    public void SetMainVolume(float Volume)
    {
        AudioMixer.SetFloat("Master", Volume);
        PlayerPrefs.SetFloat("MasterVolume", Volume);
    }

    public void SetSFXVolume(float Volume)
    {
        AudioMixer.SetFloat("sfx", Volume);
        PlayerPrefs.SetFloat("SFXVolume", Volume);
    }

    public void SetMusicVolume(float Volume)
    {
        AudioMixer.SetFloat("Music", Volume);
        PlayerPrefs.SetFloat("MusicVolume", Volume);
    }

    public void SetQuality(int quality)
    {        
        // Values 0, 1 and 2 go straight to masterTextureLimit, the number of top mip levels
        // skipped; any other value leaves the setting alone but is still saved.
        if(quality == 0)
        {
            QualitySettings.masterTextureLimit = 0;
        }
        if (quality == 1)
        {
            QualitySettings.masterTextureLimit = 1;
        }
        if (quality == 2)
        {
            QualitySettings.masterTextureLimit = 2;
        }
        PlayerPrefs.SetInt("TextureQualityPref", quality);
    }
}
