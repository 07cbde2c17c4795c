/*
 * Runs a breakable toilet through INIT, NORMAL and BROKE each frame. Activation of its child
 * InteractableObject plays audio and shows the water animation, and a FINISH command state hides
 * the water, stops the audio and returns it to NORMAL.
 */
using UnityEngine;

public enum ToiletState {
    INIT,
    BROKE,
    NORMAL
}

public class Toilet : MonoBehaviour {

    public ToiletState state;

    public InteractableObject interactableObject;

    public AudioSource audioSource;
    /// <summary>
    /// Enabled on breaking and disabled on repair; before the first break its state is whatever the
    /// scene sets.
    /// </summary>
    public GameObject waterAnimation;

    public void UpdateInit() {
        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = ToiletState.NORMAL;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBroke() {
        if (interactableObject.state == CommandState.FINISH) {
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = ToiletState.NORMAL;
            interactableObject.isActive = false;
            audioSource.Stop();
            waterAnimation.SetActive(false);
        }
    }

    public void UpdateNormal() {
        if (interactableObject.isActive) {
            state = ToiletState.BROKE;
            audioSource.Play();
            waterAnimation.SetActive(true);
        }
    }

    void Update() {
        switch (state) {
        case ToiletState.INIT:
            UpdateInit();
            break;
        case ToiletState.BROKE:
            UpdateBroke();
            break;
        case ToiletState.NORMAL:
            UpdateNormal();
            break;
        default:
            break;
        }
    }
}
