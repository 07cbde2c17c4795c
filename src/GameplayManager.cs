/*
 * Runs a level as a state machine. INIT collects every tagged InteractableObject and sets
 * difficulty values. WALKING lets the player press Space beside a broken object to start its key
 * sequence, and SOLVING waits for that sequence to end and applies its result. Outside the two
 * ending states, every frame also breaks a random nearby object on a timer, updates off-screen
 * warning signs, grows a repair timer while anything is broken (game over at totalTimeToRepair)
 * and advances the race timer (victory at totalRaceTime). Objects report back only through the
 * shared fields isActive, canBeActivated, state and wasCorrectAnswer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameplayManager : MonoBehaviour
{
    //Lista de objetos interactables
    public  List<InteractableObject> interactableObjects;
    /// <summary>
    /// Rebuilt on each break attempt; holds only the objects that may break right now.
    /// </summary>
    public List<InteractableObject> interactableObjectsNearPlayer;
    public InteractableObject selectedInteractableObject;
    public Movement playerMovement;
    public GameState gameState;
    public Camera mainCamera;
    public WarningSign leftWarning;
    public WarningSign rightWarning;
    public AudioManager audioManager;
    public AudioSource responseSounds;
    public AudioClip[] whooshClips;
    public Player player;
    public Slider raceSlider;
    public Slider fireSlider;
    /// <summary>
    /// Counts up to timeToBreak between break attempts; the first wait is 2 seconds and later waits
    /// are 5 to 6.
    /// </summary>
    public float breakTimer;
    public float timeToBreak;
    /// <summary>
    /// Both side flags are recomputed from scratch by CheckForBrokenObjectsOutsideScreen.
    /// </summary>
    public bool isThereABrokenObjectToTheRight;
    public bool isThereABrokenObjectToTheLeft;
    public float raceTimer;
    public float totalRaceTime;
    /// <summary>
    /// Grows while any object is broken and is never zeroed by a repair, only reduced by percentage
    /// on a correct answer.
    /// </summary>
    public float repairTimer;
    public float totalTimeToRepair;
    /// <summary>
    /// Raised when an object breaks and lowered when its run ends; breaking stops while it is at
    /// maxBrokenObjects.
    /// </summary>
    public int currentBrokenObjects;
    public int maxBrokenObjects;

    //Variable de los 2s de cada estado
    public string internalState;
    /// <summary>
    /// Used only by the two ending states, which step through "init", "waiting" and "changing".
    /// </summary>
    public float internalTimer;
    /// <summary>
    /// The field default is replaced with 8 in UpdateInit, and difficulty steps in UpdateWalking
    /// raise it later.
    /// </summary>
    public float radius = 20f;
    /// <summary>
    /// Fraction of repairTimer removed after each correct repair.
    /// </summary>
    public float percentage;

    public void UpdateInit()
    {
        // UpdateInit moves to WALKING, so this setup runs once.
        playerMovement = player.GetComponent<Movement>();
        interactableObjects = new List<InteractableObject>();
        GameObject[] taggedObjects = GameObject.FindGameObjectsWithTag("InteractableObject");
        foreach (var item in taggedObjects)
        {
            // Each tagged object contributes the first InteractableObject found on it or its
            // children.
            interactableObjects.Add(item.GetComponentInChildren<InteractableObject>());
        }
        gameState = GameState.WALKING;
        timeToBreak = 2;
        raceSlider.minValue = 0;
        // totalRaceTime is not assigned in this class, so the slider uses its serialized value.
        raceSlider.maxValue = totalRaceTime;
        totalTimeToRepair = 60;
        fireSlider.minValue = 0;
        fireSlider.maxValue = totalTimeToRepair;
        currentBrokenObjects = 0;
        // Starting cap of three broken objects; later difficulty steps raise it to 4 or 5.
        maxBrokenObjects = 3;
        repairTimer = 0;
        radius = 8f;
        percentage = 0.12f;
    }

    public void FillListWithInteractableObjectsNearPlayerThatCanBreak()
    {
        interactableObjectsNearPlayer = new List<InteractableObject>();
        for (int i = 0; i < interactableObjects.Count; i++)
        {
            // A candidate must not be broken, must have finished its cooldown, and must be within
            // radius on x only: with radius 8 and the player at x 10, an object at 17 qualifies
            // and one at 19 does not.
            if (!interactableObjects[i].isActive && interactableObjects[i].canBeActivated && Mathf.Abs(interactableObjects[i].gameObject.transform.position.x  - player.gameObject.transform.position.x) <= radius)
            {
                interactableObjectsNearPlayer.Add(interactableObjects[i]);
            }
        }
    }

    public void UpdateSolving()
    {
        // WAITING_TO_ENTER is also accepted because the owner script may turn FINISH into
        // WAITING_TO_ENTER in its own Update before this one runs.
        if (selectedInteractableObject.state == CommandState.FINISH || selectedInteractableObject.state == CommandState.WAITING_TO_ENTER)
        {
            if (!selectedInteractableObject.wasCorrectAnswer)
            {
                // A failed run, whether by timeout or three wrong keys, costs a heart.
                audioManager.CreateSFXWithClipName("HIT perdida CRZN");
                player.lifes.HeartOff();
            }
            else
            {
                // Example: repairTimer 30 with percentage 0.12 loses 3.6 and becomes 26.4.
                repairTimer -= repairTimer * percentage;
                if(repairTimer < 0)
                {
                    repairTimer = 0;
                }
            }


            gameState = GameState.WALKING;
            playerMovement.canMove = true;
            player.smoke.SetActive(false);
            // Matches the increment in SearchForObjectToBreak.
            currentBrokenObjects--;
        }
    }

    /// <summary>
    /// Uses the same 0.5-unit reach as UpdateWalking so the tool shows exactly when Space would
    /// start a repair.
    /// </summary>
    public bool CanPlayerRepairObject()
    {
        for (int i = 0; i < interactableObjects.Count; i++)
        {
            if (interactableObjects[i].isActive && Mathf.Abs(interactableObjects[i].gameObject.transform.position.x - player.transform.position.x) <= 0.5f)
            {
                return true;
            }
        }

        return false;
    }
    public void UpdateWalking()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {

            // Only the first broken object in list order within reach is taken, because of the
            // break below.
            for (int i = 0; i < interactableObjects.Count; i++)
            {
                if (interactableObjects[i].isActive && Mathf.Abs(interactableObjects[i].gameObject.transform.position.x - player.transform.position.x) <= 0.5f)
                {
                    selectedInteractableObject = interactableObjects[i];
                    // The camera position is stored so the object can place its timer text from
                    // it.
                    selectedInteractableObject.startPosition = mainCamera.transform.position;

                    // Difficulty follows race progress: with totalRaceTime 120 and raceTimer 70
                    // the ratio is about 0.58, giving 6 commands, cap 4, radius 13 and percentage
                    // 0.08. These values stay in force for later breaks.
                    if(raceTimer / totalRaceTime <= 0.5)
                    {
                        selectedInteractableObject.totalCommands = 4;
                        radius = 10f;
                        percentage = 0.1f;
                    }
                    else if (raceTimer / totalRaceTime <= 0.7)
                    {
                        selectedInteractableObject.totalCommands = 6;
                        maxBrokenObjects = 4;
                        radius = 13;
                        percentage = 0.08f;
                    }
                    else
                    {
                        selectedInteractableObject.totalCommands = 8;
                        maxBrokenObjects = 5;
                        radius = 30;
                        percentage = 0.05f;
                    }
                    // Setting INIT makes the object build its key prompts on its own next Update.
                    selectedInteractableObject.state = CommandState.INIT;
                    gameState = GameState.SOLVING;
                    playerMovement.canMove = false;
                    player.smoke.SetActive(true);
                    player.audioSource.clip = audioManager.ReturnClipByName("Arreglando genericos");
                    player.audioSource.Play();
                    break;
                }
            }
        }
    }

    public void SearchForObjectToBreak()
    {
        // Runs every frame in INIT, WALKING and SOLVING, because the ending states return from
        // Update before reaching it.
        breakTimer += Time.deltaTime;
        if (breakTimer >= timeToBreak)
        {
            // At the cap the timer restarts, so the next attempt waits a full timeToBreak.
            if(currentBrokenObjects >= maxBrokenObjects)
            {
                breakTimer = 0;
                return;
            }
            FillListWithInteractableObjectsNearPlayerThatCanBreak();
            // With no candidate the timer is not reset, so the attempt repeats every frame until
            // an object comes within range.
            if(interactableObjectsNearPlayer.Count == 0)
            {
                return;
            }
            int random = Random.Range(0, interactableObjectsNearPlayer.Count);
            interactableObjectsNearPlayer[random].isActive = true;
            breakTimer = 0;
            // The float overload, so the next break comes 5 to 6 seconds later.
            timeToBreak = Random.Range(5f, 6f);
            // Refreshes the warning signs at once so a newly broken off-screen object is flagged.
            SetWarningSigns();
            currentBrokenObjects++;
        }
    }

    public bool IsThereABrokenObject()
    {
        for (int i = 0; i < interactableObjects.Count; i++)
        {
            if (interactableObjects[i].isActive)
            {
                return true;
            }
        }
        return false;
    }

    public void SetWarningSigns()
    {
        CheckForBrokenObjectsOutsideScreen();
        if (isThereABrokenObjectToTheLeft)
        {
            leftWarning.gameObject.SetActive(true);
        }
        else
        {
            leftWarning.gameObject.SetActive(false);
        }

        if (isThereABrokenObjectToTheRight)
        {
            rightWarning.gameObject.SetActive(true);
        }
        else
        {
            rightWarning.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The visible window is taken as 3.5 units either side of the camera's x, and the side is
    /// judged against the player's x. With the camera at 0 and the player at 1, an object at 5 is
    /// outside the window and to the right.
    /// </summary>
    public void CheckForBrokenObjectsOutsideScreen()
    {
        isThereABrokenObjectToTheLeft = false;
        isThereABrokenObjectToTheRight = false;
        for (int i = 0; i < interactableObjects.Count; i++)
        {
            if (interactableObjects[i].isActive)
            {
                float objectXPosition = interactableObjects[i].gameObject.transform.position.x;
                if (!((mainCamera.transform.position.x - 3.5f < objectXPosition) && (objectXPosition < mainCamera.transform.position.x + 3.5f)))
                {
                    if(objectXPosition < player.transform.position.x)
                    {
                        isThereABrokenObjectToTheLeft = true;
                    }
                    else
                    {
                        isThereABrokenObjectToTheRight = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Steps through "init" for one frame, "waiting" for 2 seconds, then "changing", which loads
    /// Victory; the caller zeroes internalTimer before entering.
    /// </summary>
    public void UpdateRaceFinished()
    {
        switch (internalState)
        {
            case "init":
                internalState = "waiting";
                break;
            case "waiting":
                internalTimer += Time.deltaTime;
                if (internalTimer >= 2)
                {
                    internalState = "changing";
                }
                break;
            case "changing":
                SceneManager.LoadScene("Victory");
                break;
        }
        
    }
    /// <summary>
    /// Same two-second delay as UpdateRaceFinished, ending in the GameOver scene.
    /// </summary>
    public void UpdateGameOver()
    {
        switch (internalState)
        {
            case "init":
                internalState = "waiting";
                break;
            case "waiting":
                internalTimer += Time.deltaTime;
                if (internalTimer >= 2)
                {
                    internalState = "changing";
                }
                break;
            case "changing":
                SceneManager.LoadScene("GameOver");
                break;
        }

    }
    // Update is called once per frame
    public void  Update()
    {
        // The ending states return so timers, breaking and sliders stop during the delay.
        switch (gameState)
        {
            case GameState.INIT:
                UpdateInit();
                break;
            case GameState.WALKING:
                UpdateWalking();
                break;
            case GameState.SOLVING:
                UpdateSolving();
                break;
            case GameState.RACE_FINISHED:
                UpdateRaceFinished();
                return;
            case GameState.GAME_OVER:
                UpdateGameOver();
                return;
        }

        if (CanPlayerRepairObject())
        {
            player.tool.SetActive(true);
        }
        else
        {
            player.tool.SetActive(false);
        }
        SearchForObjectToBreak();
        // canMove turns true only when Movement finishes its camera pan, so the signs and whoosh
        // wait for the pan to end; clearing the flag makes them happen once.
        if (playerMovement.hasChangeScene && playerMovement.canMove)
        {
            SetWarningSigns();
            // Passes a random whoosh clip's name, which AudioManager then looks up again among its
            // own clips.
            audioManager.CreateSFXWithClipName(whooshClips[Random.Range(0, whooshClips.Length)].name);
            playerMovement.hasChangeScene = false;
        }

        if (IsThereABrokenObject())
        {
            repairTimer += Time.deltaTime;
            // If the race also ends this frame, the check below replaces GAME_OVER with
            // RACE_FINISHED.
            if(repairTimer >= totalTimeToRepair)
            {
                gameState = GameState.GAME_OVER;
                internalState = "init";
                internalTimer = 0;
            }
            fireSlider.value = repairTimer;
        }

        raceTimer += Time.deltaTime;
        if(raceTimer >= totalRaceTime)
        {
            internalState = "init";
            gameState = GameState.RACE_FINISHED;
            internalTimer = 0;
        }
        else
        {
            // The slider is left unchanged on the frame the race ends.
            raceSlider.value = raceTimer;
        }

    }
}
