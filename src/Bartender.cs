/*
 * Same three-state loop as the other breakable characters, with a fire effect added: when its
 * child InteractableObject is marked broken it plays its sound, sets the animator's isOnFire flag
 * and shows the fire object with that object's own sound. When the repair run reaches FINISH it
 * resets the child to WAITING_TO_ENTER and turns all of these off again.
 */
using UnityEngine;

public class Bartender : MonoBehaviour
{
    public BartenderState state;
    public InteractableObject interactableObject;
    public AudioSource audioSource;
    public Animator animator;
    public GameObject fire;
    public void UpdateInit()
    {
        // Needs a child named exactly InteractableObject; runs once because the state moves on to
        // NORMAL.
        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = BartenderState.NORMAL;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBroke()
    {
        if(interactableObject.state == CommandState.FINISH)
        {
            // Returning to WAITING_TO_ENTER starts the object's ten-second cooldown before it can
            // break again.
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = BartenderState.NORMAL;
            interactableObject.isActive = false;
            animator.SetBool("isOnFire", false);
            audioSource.Stop();
            // The fire object and its AudioSource are both stopped, mirroring the four steps in
            // UpdateNormal.
            fire.SetActive(false);
            fire.GetComponent<AudioSource>().Stop();
        }
    }

    public void UpdateNormal()
    {
        // isActive comes from GameplayManager choosing this object to break.
        if (interactableObject.isActive)
        {
            state = BartenderState.BROKE;
            audioSource.Play();
            animator.SetBool("isOnFire", true);
            fire.SetActive(true);
            fire.GetComponent<AudioSource>().Play();
        }
    }
    void Update()
    {
        switch (state)
        {
            case BartenderState.INIT:
                UpdateInit();
                break;
            case BartenderState.BROKE:
                UpdateBroke();
                break;
            case BartenderState.NORMAL:
                UpdateNormal();
                break;
        }
    }
}
