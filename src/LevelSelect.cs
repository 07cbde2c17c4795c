/*
 * Moves a train marker between three level points with the arrow keys, wrapping at both ends, and
 * loads the game on Space. INIT snaps the train to the first level. A key press picks the new
 * index and switches to TRAINMOVING, which glides the train and ignores input until it arrives.
 * Every choice loads the same GameScene; currentLevel only sets the train's position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelect : MonoBehaviour
{
    public int speed;
    public LevelStates state;
    public GameObject train;
    private Vector3 targetPosition;
    public int currentLevel;

    /// <summary>
    /// Indices 0 to 2 are used, so this array needs at least three entries.
    /// </summary>
    public GameObject[] levels;
    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case LevelStates.INIT:
                Init();
                break;
            case LevelStates.SELECTING:
                SelectingLevel();
                break;
            case LevelStates.TRAINMOVING:
                TrainMoving();
                break;
        }   
    }
    void Init()
    {
        currentLevel = 0;
        train.transform.position = levels[currentLevel].transform.position;
        state = LevelStates.SELECTING;
        targetPosition = levels[currentLevel].transform.position;
    }
    void SelectingLevel()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (currentLevel > 0)
            {
                currentLevel--;
            }
            else //If is level 1 go to lvl 3
            {
                currentLevel = 2;
            }
            targetPosition = levels[currentLevel].transform.position;
            state = LevelStates.TRAINMOVING;
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            // Right from the third level wraps back to the first.
            if (currentLevel < 2)
            {
                currentLevel++;
            }
            else
            {
                currentLevel = 0;
            }
            targetPosition = levels[currentLevel].transform.position;
            state = LevelStates.TRAINMOVING;
        }
        // Space is read only while selecting, so it has no effect while the train is moving.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            ChangeScene();
        }
    }

    void TrainMoving()
    {
        // Moves speed * 4 units per second; MoveTowards returns the exact target once within that
        // step, so the equality check below ends the move.
        train.transform.position = Vector3.MoveTowards(train.transform.position, targetPosition, Time.deltaTime * speed * 4);
        if (train.transform.position == targetPosition)
        {
            state = LevelStates.SELECTING;
        }
    }
    void ChangeScene()
    {
        SceneManager.LoadScene("GameScene");
    }
}
