/*
 * Runs a footstool through INIT, NORMAL and BROKE each frame. Activation of the child
 * InteractableObject breaks it and plays audio, and a FINISH command state repairs it and stops
 * the audio.
 */
using UnityEngine;

public enum FootstoolState {
    INIT,
    BROKE,
    NORMAL
}

public class Footstool : MonoBehaviour {

    public FootstoolState state;

    public InteractableObject interactableObject;

    public AudioSource audioSource;

    public void UpdateInit() {
        // Looks up a direct child named InteractableObject.
        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = FootstoolState.NORMAL;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBroke() {
        // Resetting the command to WAITING_TO_ENTER keeps a stale FINISH from ending the next
        // break on its first frame.
        if (interactableObject.state == CommandState.FINISH) {
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = FootstoolState.NORMAL;
            interactableObject.isActive = false;
            audioSource.Stop();
        }
    }

    public void UpdateNormal() {
        if (interactableObject.isActive) {
            state = FootstoolState.BROKE;
            audioSource.Play();
        }
    }

    void Update() {
        switch (state) {
        case FootstoolState.INIT:
            UpdateInit();
            break;
        case FootstoolState.BROKE:
            UpdateBroke();
            break;
        case FootstoolState.NORMAL:
            UpdateNormal();
            break;
        default:
            break;
        }
    }
}
