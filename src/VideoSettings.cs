/*
 * Start sets the slider from the current texture limit, and Update writes the slider's value back
 * to masterTextureLimit every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class VideoSettings : MonoBehaviour
{
    public Slider TextureQuality;

    // Start is called before the first frame update
    void Start()
    {
        TextureQuality.value = QualitySettings.masterTextureLimit;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the whole values 0 to 3 are applied; any other value leaves the limit unchanged.
        if (TextureQuality.value == 0)
        {
            QualitySettings.masterTextureLimit = 0;
        }
        if (TextureQuality.value == 1)
        {
            QualitySettings.masterTextureLimit = 1;
        }
        if (TextureQuality.value == 2)
        {
            QualitySettings.masterTextureLimit = 2;
        }
        if (TextureQuality.value == 3)
        {
            QualitySettings.masterTextureLimit = 3;
        }
    }
}
