/*
 * Per-frame state machine for a breakable cup linked to a child InteractableObject. Activation
 * moves it from NORMAL to BROKE and plays its audio, and a FINISH command state stops the audio
 * and returns it to NORMAL.
 */
using UnityEngine;

public enum CupState {
    INIT,
    BROKE,
    NORMAL
}

public class Cup : MonoBehaviour {

    public CupState state;

    public InteractableObject interactableObject;

    public AudioSource audioSource;

    public void UpdateInit() {
        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = CupState.NORMAL;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBroke() {
        if (interactableObject.state == CommandState.FINISH) {
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = CupState.NORMAL;
            interactableObject.isActive = false;
            audioSource.Stop();
        }
    }

    public void UpdateNormal() {
        // The cup only reads isActive and never sets it true, so breaking depends on whatever
        // activates the child object.
        if (interactableObject.isActive) {
            state = CupState.BROKE;
            audioSource.Play();
        }
    }

    void Update() {
        switch (state) {
        case CupState.INIT:
            UpdateInit();
            break;
        case CupState.BROKE:
            UpdateBroke();
            break;
        case CupState.NORMAL:
            UpdateNormal();
            break;
        default:
            break;
        }
    }
}
