/*
 * Destroys its own GameObject once startPlaying is set and its audio has stopped.
 */
using UnityEngine;

public class SFXPrefab : MonoBehaviour {
    public AudioSource audioSource;
    public bool startPlaying;

    void Update() {
        if (this.startPlaying && !this.audioSource.isPlaying) {
            Destroy(gameObject);
        }
    }
}
