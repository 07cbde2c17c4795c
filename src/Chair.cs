/*
 * Drives a breakable chair through INIT, NORMAL and BROKE each frame, coupled to a child
 * InteractableObject. Activation breaks the chair and starts its sound, and a FINISH command state
 * repairs it and stops the sound.
 */
using UnityEngine;

public enum ChairState {
    INIT,
    BROKE,
    NORMAL
}

public class Chair : MonoBehaviour {

    public ChairState state;

    public InteractableObject interactableObject;

    public AudioSource audioSource;

    /// <summary>
    /// INIT is the enum's zero value, so a new component runs this on its first frame unless the
    /// Inspector sets another state.
    /// </summary>
    public void UpdateInit() {
        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = ChairState.NORMAL;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBroke() {
        if (interactableObject.state == CommandState.FINISH) {
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = ChairState.NORMAL;
            interactableObject.isActive = false;
            audioSource.Stop();
        }
    }

    public void UpdateNormal() {
        if (interactableObject.isActive) {
            state = ChairState.BROKE;
            audioSource.Play();
        }
    }

    void Update() {
        switch (state) {
        case ChairState.INIT:
            UpdateInit();
            break;
        case ChairState.BROKE:
            UpdateBroke();
            break;
        case ChairState.NORMAL:
            UpdateNormal();
            break;
        default:
            break;
        }
    }
}
