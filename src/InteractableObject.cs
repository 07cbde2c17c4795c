/*
 * Runs one repairable object's key-sequence challenge as a state machine driven from outside.
 * WAITING_TO_ENTER counts a cooldown. INIT, set by GameplayManager, spawns totalCommands random
 * key prompts centred on the camera. RUNNING checks key presses and ends the run after 10 seconds
 * or three wrong keys, and WRONG_COMMAND pauses for 0.2 seconds after a miss. DESTROY removes the
 * prompts and moves to FINISH, where the object stays until its owner script resets it; the result
 * is read from wasCorrectAnswer.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class InteractableObject : MonoBehaviour
{
    public List<CommandObject> commandObjects;
    public GameObject objectHolder;
    public CommandState state;
    public List<KeyCode> keyCodeList;
    public TextMeshPro timerText;
    public Sprite[] buttonSprites;
    public Vector3 startPosition;
    public AudioSource audioSource;
    public AudioClip[] scaleClips;
    public AudioClip correctClip;
    public AudioClip wrongClip;
    /// <summary>
    /// Set by GameplayManager before it switches this object to INIT.
    /// </summary>
    public int totalCommands;
    public float timer;
    public float timeToComplete;
    public int currentCommand;
    public bool wasCorrectAnswer;
    public bool isActive;
    public bool canBeActivated;
    /// <summary>
    /// Counts the 0.2-second pause spent in WRONG_COMMAND.
    /// </summary>
    public float returnAfterWrongCommandTimer;
    /// <summary>
    /// Counts wrong presses in the current run; the third one ends the run.
    /// </summary>
    public int triesCounter;
    // Start is called before the first frame update
    void Start()
    {
        state = CommandState.WAITING_TO_ENTER;
        triesCounter = 0;
        
    }

    public void UpdateInit()
    {
        keyCodeList = new List<KeyCode>();
        keyCodeList.Add(KeyCode.A);
        keyCodeList.Add(KeyCode.S);
        keyCodeList.Add(KeyCode.D);
        keyCodeList.Add(KeyCode.W);
        keyCodeList.Add(KeyCode.UpArrow);
        keyCodeList.Add(KeyCode.LeftArrow);
        keyCodeList.Add(KeyCode.RightArrow);
        keyCodeList.Add(KeyCode.DownArrow);
        commandObjects = new List<CommandObject>();
        // Half the width of the prompt row at 0.32 units per prompt: with 4 commands x is 0.64, so
        // prompts sit at camera x -0.64, -0.32, 0 and 0.32.
        float x = .32f * totalCommands / 2 ;

        for (int i = 0; i < totalCommands; i++)
        {
            GameObject keyObject = Instantiate(objectHolder);
            CommandObject commandObject = new CommandObject();
            // The int overload excludes the maximum, so any entry in the list can be picked.
            KeyCode keyCode = keyCodeList[Random.Range(0, keyCodeList.Count)];
            commandObject.gameObject = keyObject;
            commandObject.spriteRenderer = keyObject.GetComponent<SpriteRenderer>();
            // The prompt sprite is picked by matching the key's name.
            commandObject.spriteRenderer.sprite = ReturnSpriteAccordingToKey(keyCode);
            commandObject.spriteRenderer.enabled = true;
            commandObject.gameObject.SetActive(true);
            commandObject.keyCode = keyCode;
            Vector3 cameraPos = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
            // Only x follows the camera; y is 0 and z is -5 for every prompt.
            commandObject.gameObject.transform.position = new Vector3(cameraPos.x + (-x + 0.32f * i), 0, -5);
            commandObjects.Add(commandObject);
        }
        currentCommand = 0;
        timer = 0;
        triesCounter = 0;
        state = CommandState.RUNNING;
        timerText.enabled = true;
        // The timer text sits 0.45 units left of the camera position that GameplayManager stored
        // in startPosition.
        timerText.transform.position = new Vector3(startPosition.x - 0.45f , objectHolder.transform.position.y, objectHolder.transform.position.z);
        timeToComplete = 10;
    }

    /// <summary>
    /// Compares names case-insensitively with KeyCode.ToString, so UpArrow matches a sprite named
    /// "uparrow"; returns null when no sprite matches.
    /// </summary>
    public Sprite ReturnSpriteAccordingToKey(KeyCode keyCode)
    {
        for (int i = 0; i < buttonSprites.Length; i++)
        {
            if (buttonSprites[i].name.ToLower() == keyCode.ToString().ToLower())
            {
                return buttonSprites[i];
            }
        }
        return null;
    }

    public void UpdateRunning()
    {
        timer += Time.deltaTime;

        // Timing out also clears canBeActivated, which keeps the object from breaking again until
        // its cooldown ends.
        if(timer >= timeToComplete)
        {
            state = CommandState.DESTROY;
            wasCorrectAnswer = false;
            canBeActivated = false;
        }
        if (Input.anyKeyDown)
        {
            //Input correcto (go to next index)
            if (Input.GetKeyDown(commandObjects[currentCommand].keyCode))
            {
                // Fading to 40% opacity marks a prompt as done.
                commandObjects[currentCommand].spriteRenderer.color = new Color(1f, 1f, 1f, 0.4f);
                currentCommand++;
                if (currentCommand >= commandObjects.Count)
                {
                    state = CommandState.DESTROY;
                    wasCorrectAnswer = true;
                    canBeActivated = false;
                    audioSource.clip = correctClip;
                    audioSource.Play();
                }
                else
                {
                    // The nth correct press plays scale clip n-1, so a full run needs
                    // totalCommands - 1 scale clips (7 for 8 commands); the last press plays
                    // correctClip instead.
                    audioSource.clip = scaleClips[currentCommand-1];
                    GameObject.Find("AudioManager").GetComponent<AudioManager>().CreateSFXWithClipName(scaleClips[currentCommand - 1].name);

                }
            }
            else //input incorrecto (retroceder un comando y restaurar su sprite)
            {
                audioSource.clip = wrongClip;
                audioSource.Play();
                GameObject.Find("AudioManager").GetComponent<AudioManager>().CreateSFXWithClipName("Buzzer");
                state = CommandState.WRONG_COMMAND;
                // A miss steps back one prompt and restores its full opacity: after three correct
                // presses currentCommand drops from 3 to 2. At 0 it stays at 0.
                currentCommand--;
                if(currentCommand < 0)
                {
                    currentCommand = 0;
                }
                commandObjects[currentCommand].spriteRenderer.color = new Color(1f, 1f, 1f, 1f);
                triesCounter++;
                // triesCounter is reset in UpdateInit, so the three-miss limit applies to each
                // run.
                if (triesCounter == 3)
                {
                    state = CommandState.DESTROY;
                    wasCorrectAnswer = false;
                    canBeActivated = false;
                }
            }
        }

        // Shows the remaining time plus one, truncated: at timer 2.3 it shows 8.
        timerText.text = ((int)(timeToComplete - timer + 1)).ToString();
    }

    public void UpdateDestroy()
    {
        timerText.enabled = false;
        for (int i = 0; i < commandObjects.Count; i++)
        {
            // Removes every prompt spawned in UpdateInit.
            Destroy(commandObjects[i].gameObject);
        }
        commandObjects.Clear();
        state = CommandState.FINISH;
        // Zeroing the timer makes the WAITING_TO_ENTER cooldown count from zero once the owner
        // resets the state.
        timer=0;
    }

    public void UpdateWaitingToEnter()
    {
        timer += Time.deltaTime;
        // canBeActivated turns true again ten seconds after the last run ended.
        if(timer >= 10)
        {
            canBeActivated = true;
        }
    }

    public void UpdateWrongCommand()
    {
        returnAfterWrongCommandTimer += Time.deltaTime;
        if (returnAfterWrongCommandTimer >= .2f)
        {
            state = CommandState.RUNNING;
            returnAfterWrongCommandTimer = 0;
        }
    }
    // Update is called once per frame
    public void Update()
    {
        switch (state)
        {
            case CommandState.INIT:
                UpdateInit();
                break;
            case CommandState.RUNNING:
                UpdateRunning();
                break;
            case CommandState.DESTROY:
                UpdateDestroy();
                break;
            case CommandState.WAITING_TO_ENTER:
                UpdateWaitingToEnter();
                break;
            case CommandState.WRONG_COMMAND:
                UpdateWrongCommand();
                break;
            // FINISH idles until the owner script or GameplayManager moves the state on.
            case CommandState.FINISH:
                break;
        }
    }
}
