using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Space loads the scene named "Menu", which must be in the build.
/// </summary>
public class Victory : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Space)) {
            SceneManager.LoadScene("Menu");
        }
    }
}
