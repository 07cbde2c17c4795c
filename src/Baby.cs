/*
 * Links a baby to its child InteractableObject through a three-state loop: INIT finds the child
 * and moves to NORMAL, NORMAL waits until GameplayManager marks the child broken and then starts
 * the crying sound, and BROKE waits for the repair run to reach FINISH before resetting the child
 * and stopping the sound.
 */
using UnityEngine;

public class Baby : MonoBehaviour
{
    public BabyState state;
    public InteractableObject interactableObject;
    public AudioSource audioSource;    

    public void UpdateInit()
    {
        // Found by exact child name, so a child with another name makes GetComponent fail; the
        // method leaves INIT straight away, so this lookup happens once.
        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = BabyState.NORMAL;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBroke()
    {
        if(interactableObject.state == CommandState.FINISH)
        {
            // Putting the object back in WAITING_TO_ENTER starts its ten-second cooldown, after
            // which canBeActivated lets GameplayManager break it again.
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = BabyState.NORMAL;
            interactableObject.isActive = false;
            audioSource.Stop();
        }
    }

    public void UpdateNormal()
    {
        // isActive is set by GameplayManager.SearchForObjectToBreak when it picks this object.
        if (interactableObject.isActive)
        {
            state = BabyState.BROKE;
            audioSource.Play();
        }
    }
    void Update()
    {
        switch (state)
        {
            case BabyState.INIT:
                UpdateInit();
                break;
            case BabyState.BROKE:
                UpdateBroke();
                break;
            case BabyState.NORMAL:
                UpdateNormal();
                break;
        }
    }
}
