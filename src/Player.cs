/*
 * Mirrors the movement component onto the player's visuals and sound each frame. It sets the
 * animator's isMoving flag, faces the sprite by direction, and plays a random step clip at most
 * once per timeToStepSound seconds while moving.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    public AudioSource audioSource;
    public AudioClip[] audioClips;
    public Movement movement;
    public Animator animator;
    public SpriteRenderer spriteRenderer;
    public int counter;
    public float stepTimer;
    public float timeToStepSound;
    public lifes lifes;
    public GameObject smoke;
    public GameObject tool;
    public AudioClip[] stepAudios;

    void Start() {
        this.counter = 0;
    }

    void Update() {
        // The timer also runs while standing still, so the first step after a pause can sound at
        // once.
        stepTimer += Time.deltaTime;
        if (movement.isMoving) {
            this.animator.SetBool("isMoving", true);
            if (stepTimer >= timeToStepSound) {
                this.audioSource.clip = this.stepAudios[UnityEngine.Random.Range(0, this.stepAudios.Length)];
                this.audioSource.Play();
                stepTimer = 0;
            }
            if (movement.isMovingRight) {
                this.spriteRenderer.flipX = true;
            }
            else {
                this.spriteRenderer.flipX = false;
            }
        }
        else {
            this.animator.SetBool("isMoving", false);
        }
    }
}
