/*
 * Title menu state machine. PRESSANYKEY waits for any key, then clears the prompt and shows the
 * three options and the cursor. NAVIGATION moves the selection with Up and Down, wrapping over
 * three options, and confirms with Space. CURSORMOVING glides the cursor to the chosen option and
 * ignores input until it arrives. Option 0 loads Intructions, 1 loads Credits and 2 quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public MenuStates state;
    public Text[] options;
    public int currentOption;
    public Text texto;
    public Text credits;
    public Text play;
    public Text exit;
    public Text cursor;
    private Vector3 targetPosition;
    public int speed;
    // Start is called before the first frame update
    void Start()
    {
        // The cursor starts on the first option, matching currentOption 0.
        cursor.rectTransform.position = options[0].rectTransform.position;
        state = MenuStates.PRESSANYKEY;
        currentOption = 0;
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case MenuStates.PRESSANYKEY:
                UpdateAnyKey();
                break;
            case MenuStates.NAVIGATION:
                UpdateNavigation();
                break;
            case MenuStates.CURSORMOVING:
                CursorMoving();
                break;
        }
    }
    void UpdateAnyKey()
    {
        // The key that leaves this state is not read again, because NAVIGATION only reacts to
        // key-down on later frames.
        if (Input.anyKey)
        {
            texto.text = "";
            state = MenuStates.NAVIGATION;
            play.enabled = true;
            exit.enabled = true;
            credits.enabled = true;
            cursor.enabled = true;
        }
    }
    void UpdateNavigation()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Up from the first option wraps to the third.
            if (currentOption > 0)
            {
                currentOption--;
            }
            else
            {
                currentOption = 2;
            }
            targetPosition = options[currentOption].rectTransform.position;
            state = MenuStates.CURSORMOVING;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            // Down from the third option wraps to the first.
            if (currentOption < 2)
            {
                currentOption++;
            }
            else
            {
                currentOption = 0;
            }
            targetPosition = options[currentOption].rectTransform.position;
            state = MenuStates.CURSORMOVING;
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            ChangeScene();
        }
    }
    void CursorMoving()
    {
        // Moves speed * 4 units per second and lands exactly on the target, which ends the glide.
        cursor.rectTransform.position = Vector3.MoveTowards(cursor.rectTransform.position, targetPosition, Time.deltaTime * speed * 4);
        if(cursor.rectTransform.position == targetPosition)
        {
            state = MenuStates.NAVIGATION;
        }
    }
    /// <summary>
    /// The index order must match the options array: 0 play, 1 credits, 2 quit.
    /// </summary>
    void ChangeScene()
    {
        switch (currentOption)
        {
            //Juega
            case 0:
                SceneManager.LoadScene("Intructions");

                break;
            //Creditos
            case 1:
                SceneManager.LoadScene("Credits");
                break;
            //Salir
            case 2:
                // Application.Quit has no effect in the Editor.
                Application.Quit();
                break;
        }
    }
}
