/*
 * Makes a boiler react to its child InteractableObject: INIT finds the child, NORMAL starts the
 * boiler sound once GameplayManager marks the child broken, and BROKE waits for the repair run to
 * reach FINISH, then resets the child and stops the sound.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Boiler : MonoBehaviour
{
    public BoilerState state;
    public InteractableObject interactableObject;
    public AudioSource audioSource;    
    public void UpdateInit()
    {
        // The child must be named exactly InteractableObject; INIT is left immediately, so this
        // runs once.
        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = BoilerState.NORMAL;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBroke()
    {
        if(interactableObject.state == CommandState.FINISH)
        {
            // WAITING_TO_ENTER restarts the object's cooldown timer, keeping it from breaking
            // again for ten seconds.
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = BoilerState.NORMAL;
            interactableObject.isActive = false;
            audioSource.Stop();
        }
    }

    public void UpdateNormal()
    {
        // isActive is set by GameplayManager when this object is picked to break.
        if (interactableObject.isActive)
        {
            state = BoilerState.BROKE;
            audioSource.Play();
        }
    }
    void Update()
    {
        switch (state)
        {
            case BoilerState.INIT:
                UpdateInit();
                break;
            case BoilerState.BROKE:
                UpdateBroke();
                break;
            case BoilerState.NORMAL:
                UpdateNormal();
                break;
        }
    }
}
