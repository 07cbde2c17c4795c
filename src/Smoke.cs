/*
 * Animates a set of smoke puffs. Smoke calls ManagedUpdate on each SmokeHolder every frame, and
 * each puff grows, fades and spins until it reaches a random size, then restarts from zero with a
 * new size, spin speed and direction.
 */
using UnityEngine;

[System.Serializable]
public class SmokeHolder {
    public GameObject gameObject;
    public SpriteRenderer spriteRenderer;
    public float currentSize;

    public float randomFinalScale = 1.0f;
    public float currentRotation;
    public int directionNumber;
    public float rotationSpeed;

    public void ManagedUpdate() {
        this.currentSize = this.gameObject.transform.localScale.x;

        // Scale
        this.currentSize += 0.005f;
        // At 0.005 per frame, reaching the initial final scale of 1.0 takes 200 frames.
        if (this.currentSize >= this.randomFinalScale) {
            this.gameObject.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            this.currentSize = 0.0f;
            this.rotationSpeed = UnityEngine.Random.Range(0.2f, 0.5f);
            // Range(0, 100) yields 0 to 99, so 51 of the 100 results choose direction 1.
            if (UnityEngine.Random.Range(0, 100) <= 50) {
                this.directionNumber = 1;
            }
            else {
                this.directionNumber = -1;
            }
            this.randomFinalScale = UnityEngine.Random.Range(1.0f, 2.0f);
        }
        // Alpha below falls as the puff grows: with final scale 1.5 it is 1.8 at size 0 and 0.3 at
        // size 1.5.
        this.gameObject.transform.localScale = new Vector3(this.currentSize, this.currentSize, this.currentSize);

        // Color
        this.spriteRenderer.color = new Color(1f, 1f, 1f, this.randomFinalScale - this.currentSize + 0.3f);

        // Rotation
        this.gameObject.transform.Rotate(new Vector3(0, 0, this.rotationSpeed * this.directionNumber));

    }
}

public class Smoke : MonoBehaviour {
    public SmokeHolder[] smokeHolders;

    void Update() {
        for (int i = 0; i < this.smokeHolders.Length; i++) {
            this.smokeHolders[i].ManagedUpdate();
        }
    }
}
