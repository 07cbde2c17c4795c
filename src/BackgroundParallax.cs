/*
 * Keeps the background at a fixed offset from the camera while scrolling two layers inside it, the
 * second at half the first layer's speed, for a parallax effect.
 */
using UnityEngine;

public class BackgroundParallax : MonoBehaviour
{
    public GameObject bg1;
    public GameObject bg2;
    public Camera mainCamera;
    public Vector3 deltaPosition;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        // Offset captured once, so the background keeps whatever distance from the camera it had
        // at start.
        deltaPosition = mainCamera.gameObject.transform.position - gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.position = new Vector3(mainCamera.gameObject.transform.position.x - deltaPosition.x, mainCamera.gameObject.transform.position.y - deltaPosition.y, mainCamera.gameObject.transform.position.z - deltaPosition.z);
        bg1.transform.Translate(Vector3.right * Time.deltaTime * speed);
        // Half speed: with speed 2, bg1 drifts 2 units per second and bg2 drifts 1.
        bg2.transform.Translate(Vector3.right * Time.deltaTime * speed / 2);
    }
}
