/*
 * Backs a settings panel with music and sound volumes. Start loads the saved values and pushes
 * them into both sliders and the music source. The slider handlers update the in-memory values.
 * btTick saves both values, sets time scale to 1 and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GM_Setting : MonoBehaviour
{
    public GameObject ObjSetting;
    public Slider volumeSliderMusic;
    public Slider volumeSliderSound;
    public AudioSource volumeAudio;

    public static GM_Setting ins;
    float volume_music;
    float volume_sound;
    void Start()
    {
        ins = this;

        // Defaults apply only when nothing has been saved: music starts at half, sound at full.
        volume_music = PlayerPrefs.GetFloat("volume_music", 0.5f);
        volume_sound = PlayerPrefs.GetFloat("volume_sound", 1f);
        setVoulume();
    }

    public void SetVolumeMusic()
    {
        volume_music = volumeSliderMusic.value;
        volumeAudio.volume = volume_music;
    }

    public void SetVolumeSound()
    {
        // Sound volume is only stored here and reaches audio sources where the saved value is read
        // back, as in GM_Sound.setVoulume.
        volume_sound = volumeSliderSound.value;
    }

    public void showSetting()
    {
        ObjSetting.SetActive(true);
    }

    public void btTick()
    {
        PlayerPrefs.SetFloat("volume_music", volume_music);
        PlayerPrefs.SetFloat("volume_sound", volume_sound);
        PlayerPrefs.Save();

        Time.timeScale = 1;
        ObjSetting.SetActive(false);
    }
    void setVoulume()
    {
        volumeAudio.volume = volume_music;
        volumeSliderMusic.value = volume_music;

        volumeSliderSound.value = volume_sound;
    }
}
