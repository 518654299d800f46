/*
 * Plays sound effects on three audio sources, gated by a saved "sound" flag that counts as on when
 * it is 1 or unsaved. Clips are passed in directly or picked by category name and index in
 * checkType. checkType writes the pick into the shared clip field, which the caller then plays.
 * sound_3 carries looped sounds, so a new loop replaces the previous one and StopSound ends it.
 */
using UnityEngine;

public class GM_Sound : MonoBehaviour
{
    public static GM_Sound ins = null;
    public AudioSource sound;
    public AudioSource sound_1;
    public AudioSource sound_3;
    public AudioClip[] player;
    public AudioClip[] enemy;
    public AudioClip[] effect;
    public bool clipFound;
    private AudioClip clip;


    /// <summary>
    /// Awake reads the saved sound volume, defaulting to full when none is saved.
    /// </summary>
    void Awake()
    {

        ins = this;
        setVoulume();
    }


    public void PlaySound(AudioClip audio_clip)
    {
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            sound.PlayOneShot(audio_clip);
        }
    }

    public void Sound_1(string type, int i) {
        if (checkType(type, i)) {
            sound_1.PlayOneShot(clip);
        }
    }

    public void LoopSound3(AudioClip audio_clip)
    {
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            sound_3.clip = audio_clip;
            sound_3.loop = true;
            sound_3.Play();
        }
    }

    public void LoopSound(string type, int i)
    {
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            if (checkType(type, i))
            {
                sound_3.clip = clip;
                sound_3.loop = true;
                sound_3.Play();
            }
        }
    }

    public void StopSound()
    {
        sound_3.Stop();
    }

    public void setVoulume()
    {
        // The saved value is re-read on each call, so calling this after GM_Setting saves applies
        // the new volume.
        float sound_volume = PlayerPrefs.GetFloat("volume_sound", 1);
        sound.volume = sound_volume;
        sound_1.volume = sound_volume;
        sound_3.volume = sound_volume;
    }

    /// <summary>
    /// An unmatched type still returns true and leaves clip at its last pick (null before any). An
    /// index outside the chosen array throws.
    /// </summary>
    bool checkType(string type, int i)
    {
        Debug.Log(PlayerPrefs.GetInt("sound", 1));
        if (PlayerPrefs.GetInt("sound", 1) != 1)
            return false;

        switch (type)
        {
            case "player":
                clip = player[i];
                break;
            case "enemy":
                clip = enemy[i];
                break;
            case "effect":
                clip = effect[i];
                break;

        }
        return true;
    }
}
