/*
 * Each frame advances a Blinking helper, created in Start with 0.3, 0.3 and 1.0, and uses its
 * currentValue as the image's alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningSign : MonoBehaviour {
    public Image image; // reference to image
    public Blinking blinking;

    void Start() {
        this.blinking = new Blinking(0.3f, 0.3f, 1.0f);
    }

    public WarningSign(Blinking blinking) {
        this.blinking = blinking;
    }

    public void Update() {
        this.blinking.ManagedUpdate();

        this.image.color = new Color(1f, 1f, 1f, this.blinking.currentValue);
    }
}
