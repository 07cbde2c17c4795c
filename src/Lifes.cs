using UnityEngine;

/// <summary>
/// Heart count 0 to 6, with one heart piece per life.
/// </summary>
public class lifes : MonoBehaviour {
    public int lives = 6;
    public GameObject[] heartPieces;

    public void HeartOff() {
        if (this.lives > 0) {
            this.lives--;
        }
        // The index is lives after the decrement, so from 6 piece 5 turns off; at 0 lives piece 0
        // stays off.
        if (this.lives < 6) {
            this.heartPieces[this.lives].SetActive(false);
        }
    }

    public void HeartOn() {
        this.lives++;
        // The guard keeps the index within 0 to 5 while lives goes up.
        if (this.lives > 0 && this.lives <= 6) {
            this.heartPieces[this.lives - 1].SetActive(true);
        }
    }
}
