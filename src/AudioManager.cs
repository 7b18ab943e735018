/*
 * Each scene's manager becomes Instance on Awake and loads the saved audio setting; clips play
 * only while GameData.audioEnabled is 1.
 */
using UnityEngine;

/// <summary>
/// Plays the scene's named clips while audio is on.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource source;
    public AudioClip[] clips;

    void Awake()
    {
        Instance = this;
        GameData.LoadAudio();
    }

    public void PlayingSound(string name)
    {
        if (GameData.audioEnabled != 1)
        {
            return;
        }

        // With duplicate names, each match plays and the last stays set.
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name == name)
            {
                source.clip = clips[i];
                source.Play();
            }
        }
    }
} //end
