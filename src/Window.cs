/*
 * Runs a breakable window through INIT, NORMAL and BROKE each frame. Activation of its child
 * InteractableObject plays audio and swaps in the broken sprite, and a FINISH command state
 * restores the normal sprite and stops the audio.
 */
using UnityEngine;

public enum WindowState {
    INIT,
    BROKE,
    NORMAL
}

public class Window : MonoBehaviour {

    public WindowState state;

    public InteractableObject interactableObject;

    public AudioSource audioSource;
    /// <summary>
    /// Shows broken while BROKE and normal after repair; UpdateInit does not assign it, so the
    /// scene's initial sprite stays until the first break.
    /// </summary>
    public SpriteRenderer spriteRenderer;
    public Sprite normal;
    public Sprite broken;

    public void UpdateInit() {
        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = WindowState.NORMAL;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBroke() {
        if (interactableObject.state == CommandState.FINISH) {
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = WindowState.NORMAL;
            interactableObject.isActive = false;
            audioSource.Stop();
            this.spriteRenderer.sprite = this.normal;
        }
    }

    public void UpdateNormal() {
        if (interactableObject.isActive) {
            state = WindowState.BROKE;
            audioSource.Play();
            this.spriteRenderer.sprite = this.broken;
        }
    }

    void Update() {
        switch (state) {
        case WindowState.INIT:
            UpdateInit();
            break;
        case WindowState.BROKE:
            UpdateBroke();
            break;
        case WindowState.NORMAL:
            UpdateNormal();
            break;
        default:
            break;
        }
    }
}
