/*
 * Shows the instructions and loads Mapamundi after three seconds or when Space is pressed,
 * whichever comes first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntructionsScene : MonoBehaviour
{
    public float timer;
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= 3 || Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene("Mapamundi");
        }
    }
}
