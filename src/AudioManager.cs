/*
 * Plays one-off sound effects: each call spawns a fresh SFXPrefab copy, looks up the clip in
 * audioClips by case-insensitive name, starts it and sets startPlaying; an unknown name returns
 * null.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioClip[] audioClips;
    public SFXPrefab sfxPrefab;
    public void CreateSFXWithClipName(string name)
    {
        SFXPrefab sfx = Instantiate(sfxPrefab);
        sfx.audioSource.clip = ReturnClipByName(name);
        sfx.audioSource.Play();
        sfx.startPlaying = true;
    }

    public AudioClip ReturnClipByName(string name)
    {
        for (int i = 0; i < audioClips.Length; i++)
        {
            if(audioClips[i].name.ToLower() == name.ToLower())
            {
                return audioClips[i];
            }
        }
        return null;
    }
}
