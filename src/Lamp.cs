/*
 * Controls a lamp light that flickers at random and can be broken into a fire. After INIT it waits
 * in NORMAL for a random delay, then enters BLINKING, which toggles intensity between 1 and 8 for
 * one or two flashes before returning. From NORMAL or BLINKING an active interactable object turns
 * the light red, starts the fire and its sounds, and enters BROKE. BROKE restores everything once
 * the object's command reaches FINISH.
 */
using UnityEngine;

public enum LampState {
    INIT,
    BLINKING,
    NORMAL,
    BROKE
}

public class Lamp : MonoBehaviour {

    public LampState state;

    public InteractableObject interactableObject;

    public Light light;

    /// <summary>
    /// Holds "off" or "on" during BLINKING; any other value makes the toggle switch do nothing.
    /// </summary>
    public string internalState;

    public float timeToStartBlinking;

    /// <summary>
    /// Seconds accumulated from Time.deltaTime, shared by NORMAL and BLINKING, and zeroed at each
    /// burst start and toggle.
    /// </summary>
    public float timer;

    /// <summary>
    /// Either 1 or 2, because integer Random.Range excludes its maximum.
    /// </summary>
    public int numberOfBlinkingTimes;

    public float timeToToggle;

    public int counter;

    public Color yellow;
    public Color red;
    public AudioSource audioSource;
    public AudioClip[] audioClips;
    public GameObject fire;

    public void UpdateInit() {
        this.yellow = new Color(0.78f, 0.95f, 1.0f);
        this.red = new Color(1.0f, 0.23f, 0.3f);

        interactableObject = gameObject.transform.Find("InteractableObject").GetComponent<InteractableObject>();
        interactableObject.isActive = false;
        state = LampState.NORMAL;
        // The first burst comes 6 to 10 seconds after start; later bursts use 3 to 6.
        timeToStartBlinking = Random.Range(6.0f, 10.0f);

        light.color = this.yellow;
        interactableObject.canBeActivated = true;
    }

    public void UpdateBlinking() {
        timer += Time.deltaTime;

        switch(this.internalState) {
            case "off":
                if (timer >= timeToToggle) {
                    this.timeToToggle = Random.Range(0.2f, 0.5f);
                    this.internalState = "on";
                    this.light.intensity = 8;
                    timer = 0.0f;
                }
            break;

            case "on":
                if (timer >= timeToToggle) {
                    this.timeToToggle = Random.Range(0.2f, 0.5f);
                    this.internalState = "off";
                    this.light.intensity = 1;
                    // Example with numberOfBlinkingTimes 2: off, on, off (counter 1), on, off
                    // (counter 2), then NORMAL at intensity 8.
                    counter++;
                    timer = 0.0f;

                    if (counter == numberOfBlinkingTimes) {
                        this.light.intensity = 8;
                        state = LampState.NORMAL;
                        // Returning skips the break check below for this frame; NORMAL checks it
                        // on the next frame.
                        return;
                    }
                }
            break;
        }
        if (interactableObject.isActive) {
            state = LampState.BROKE;
            this.light.intensity = 0;
            this.light.color = red;
            this.audioSource.clip = this.audioClips[0];
            this.audioSource.Play();
            this.fire.SetActive(true);
            this.fire.GetComponent<AudioSource>().Play();
        }

    }

    public void UpdateBroke() {
        // Ramps up from 0 by 0.1 per frame, reaching about 4 after roughly 40 frames, so the rate
        // is frame-based, not time-based.
        if (this.light.intensity < 4) {
            this.light.intensity += 0.1f;
        }
        if (interactableObject.state == CommandState.FINISH) {
            interactableObject.state = CommandState.WAITING_TO_ENTER;
            state = LampState.NORMAL;
            this.light.color = this.yellow;

            interactableObject.isActive = false;
            this.light.intensity = 8;
            this.fire.SetActive(false);
            this.fire.GetComponent<AudioSource>().Stop();
        }
    }

    public void UpdateNormal() {
        // The final toggle of the last burst zeroed timer, so the 3 to 6 second wait starts from
        // that moment.
        timer += Time.deltaTime;
        if (timer >= timeToStartBlinking) {
            state = LampState.BLINKING;
            timeToStartBlinking = Random.Range(3.0f, 6.0f);
            timer = 0.0f;
            numberOfBlinkingTimes = UnityEngine.Random.Range(1, 3);
            counter = 0;
            internalState = "off";
            light.intensity = 1;
            timeToToggle = Random.Range(0.2f, 0.5f);
            counter = 0;
        }

        // This check also runs on the frame a burst starts, so breaking wins over blinking.
        if (interactableObject.isActive) {
            state = LampState.BROKE;
            this.light.intensity = 0;
            this.light.color = red;
            this.audioSource.clip = this.audioClips[0];
            this.audioSource.Play();
            this.fire.SetActive(true);
            this.fire.GetComponent<AudioSource>().Play();
        }
    }

    public void Update() {
        switch (state) {
        case LampState.INIT:
            UpdateInit();
            break;
        case LampState.BLINKING:
            UpdateBlinking();
            break;
        case LampState.NORMAL:
            UpdateNormal();
            break;
        case LampState.BROKE:
            UpdateBroke();
            break;
        default:
            break;
        }
    }
}
