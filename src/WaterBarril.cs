/*
 * Per-frame state machine for a water barrel linked to a child InteractableObject. Activation
 * moves it from NORMAL to BROKE with sound, and a FINISH command state stops the sound and returns
 * it to NORMAL.
 */
using UnityEngine;

public enum WaterBarrilState {
    INIT,
    BROKE,
    NORMAL
}

public class WaterBarril : MonoBehaviour {

    public WaterBarrilState state;

    public InteractableObject interactableObject;

    public AudioSource audioSource;

    public void UpdateInit() {
        // Looks up a direct child named InteractableObject.
        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = WaterBarrilState.NORMAL;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBroke() {
        if (interactableObject.state == CommandState.FINISH) {
            // Rearming the command and clearing isActive keep the barrel from breaking again on
            // the next frame.
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = WaterBarrilState.NORMAL;
            interactableObject.isActive = false;
            audioSource.Stop();
        }
    }

    public void UpdateNormal() {
        if (interactableObject.isActive) {
            state = WaterBarrilState.BROKE;
            audioSource.Play();
        }
    }

    void Update() {
        switch (state) {
        case WaterBarrilState.INIT:
            UpdateInit();
            break;
        case WaterBarrilState.BROKE:
            UpdateBroke();
            break;
        case WaterBarrilState.NORMAL:
            UpdateNormal();
            break;
        default:
            break;
        }
    }
}
