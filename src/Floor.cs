/*
 * Per-frame state machine for a breakable floor tied to a child InteractableObject. Activation
 * moves it from NORMAL to BROKE, playing audio and showing the sprite renderer, and a FINISH
 * command state hides the sprite, stops the audio and returns it to NORMAL.
 */
using UnityEngine;

public enum FloorState {
    INIT,
    BROKE,
    NORMAL
}

public class Floor : MonoBehaviour {

    public FloorState state;

    public InteractableObject interactableObject;

    public AudioSource audioSource;

    /// <summary>
    /// Visible only while BROKE; nothing here hides it before the first break, so its starting
    /// visibility comes from the scene.
    /// </summary>
    public SpriteRenderer spriteRenderer;

    public void UpdateInit() {
        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = FloorState.NORMAL;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBroke() {
        if (interactableObject.state == CommandState.FINISH) {
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = FloorState.NORMAL;
            interactableObject.isActive = false;
            audioSource.Stop();
            spriteRenderer.enabled = false;
        }
    }

    public void UpdateNormal() {
        if (interactableObject.isActive) {
            state = FloorState.BROKE;
            audioSource.Play();
            spriteRenderer.enabled = true;
        }
    }

    void Update() {
        switch (state) {
        case FloorState.INIT:
            UpdateInit();
            break;
        case FloorState.BROKE:
            UpdateBroke();
            break;
        case FloorState.NORMAL:
            UpdateNormal();
            break;
        default:
            break;
        }
    }
}
