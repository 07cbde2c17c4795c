/*
 * Runs a per-frame state machine for a breakable box. INIT wires up the child InteractableObject,
 * NORMAL turns into BROKE with sound once its isActive goes true, and BROKE returns to NORMAL once
 * its command state reaches FINISH.
 */
using UnityEngine;

public enum BoxState {
    INIT,
    BROKE,
    NORMAL
}

public class Box : MonoBehaviour {

    public BoxState state;

    public InteractableObject interactableObject;

    public AudioSource audioSource;

    public void UpdateInit() {
        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = BoxState.NORMAL;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBroke() {
        if (interactableObject.state == CommandState.FINISH) {
            // Rearming the command and clearing isActive below keep the next NORMAL frame from
            // breaking the box again at once.
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = BoxState.NORMAL;
            interactableObject.isActive = false;
            audioSource.Stop();
        }
    }

    public void UpdateNormal() {
        if (interactableObject.isActive) {
            state = BoxState.BROKE;
            audioSource.Play();
        }
    }

    void Update() {
        switch (state) {
        case BoxState.INIT:
            UpdateInit();
            break;
        case BoxState.BROKE:
            UpdateBroke();
            break;
        case BoxState.NORMAL:
            UpdateNormal();
            break;
        default:
            break;
        }
    }
}
