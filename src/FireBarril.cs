/*
 * Cycles a fire barrel through INIT, NORMAL and BROKE every frame. It finds its child
 * InteractableObject, breaks with sound when that object turns active, and recovers once the
 * object's command reaches FINISH.
 */
using UnityEngine;

public enum FireBarrilState {
    INIT,
    BROKE,
    NORMAL
}

public class FireBarril : MonoBehaviour {

    public FireBarrilState state;

    public InteractableObject interactableObject;

    public AudioSource audioSource;

    public void UpdateInit() {
        // Transform.Find with a plain name looks only among direct children.
        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = FireBarrilState.NORMAL;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBroke() {
        // Until FINISH is reached the barrel stays BROKE and its audio keeps playing.
        if (interactableObject.state == CommandState.FINISH) {
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = FireBarrilState.NORMAL;
            interactableObject.isActive = false;
            audioSource.Stop();
        }
    }

    public void UpdateNormal() {
        if (interactableObject.isActive) {
            state = FireBarrilState.BROKE;
            audioSource.Play();
        }
    }

    void Update() {
        switch (state) {
        case FireBarrilState.INIT:
            UpdateInit();
            break;
        case FireBarrilState.BROKE:
            UpdateBroke();
            break;
        case FireBarrilState.NORMAL:
            UpdateNormal();
            break;
        default:
            break;
        }
    }
}
