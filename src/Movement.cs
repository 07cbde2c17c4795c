/*
 * Moves the player sideways with the arrow keys. On entering a ChangeScene trigger it pans the
 * camera 8 units in the last walking direction and then shifts the player 1.5 units the same way.
 * canMove is shared with GameplayManager, which clears it during repairs, and hasChangeScene is
 * raised here and cleared by GameplayManager once it has reacted.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float speed;
    private MovementState mState;
    public GameObject camera;
    private Vector3 targetPosition;
    public bool canMove = true;
    public bool isMoving;
    public bool isMovingRight = true;
    public bool hasChangeScene;
    private void Start()
    {
        mState = MovementState.PLAYER;
    }

    // Update is called once per frame
    void Update()
    {
        switch (mState)
        {
            case MovementState.PLAYER:
                UpdatePlayer();
                break;
            case MovementState.CAMERA:
                UpdateCamera();
                break;
        }
    }

    void UpdatePlayer()
    {
        // Reset every frame, so isMoving is true only on frames when an arrow key is held and
        // movement is allowed.
        isMoving = false;
        if (canMove)
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                transform.Translate(Vector3.right * Time.deltaTime * speed);
                isMovingRight = false;
                isMoving = true;
            }
            // If both keys are held, the two translations cancel out and isMovingRight ends up
            // true.
            if (Input.GetKey(KeyCode.RightArrow))
            {
                transform.Translate(Vector3.right * Time.deltaTime * -speed);
                isMovingRight = true;
                isMoving = true;

            }
        }
        
    }

    void UpdateCamera()
    {
        // Moves the camera speed * 4 units per second and lands exactly on the target, which ends
        // the pan.
        camera.transform.position = Vector3.MoveTowards(camera.transform.position, targetPosition, Time.deltaTime * speed * 4);
        if (camera.transform.position == targetPosition) 
        {
            mState = MovementState.PLAYER;
            // Re-enables movement when the pan ends; GameplayManager waits for this before it
            // plays the whoosh and refreshes the signs.
            canMove = true;
            if (isMovingRight)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x + 1.5f, gameObject.transform.position.y, gameObject.transform.position.z);
            }
            else
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x - 1.5f, gameObject.transform.position.y, gameObject.transform.position.z);
            }
        }
    }
    /// <summary>
    /// Only a collider tagged ChangeScene starts a pan, and player input is locked until the pan
    /// ends.
    /// </summary>
    void OnTriggerEnter(Collider obj) 
    {
        if (obj.tag == "ChangeScene")
        {
            hasChangeScene = true;
            canMove = false;
            mState = MovementState.CAMERA;
            if (isMovingRight)
            {
                
                // Only x follows the camera, moved 8 units; y and z are fixed at -1.5 and -46.
                targetPosition = new Vector3(camera.transform.position.x + 8, -1.5f, -46);

            }
            else
            {
                targetPosition = new Vector3(camera.transform.position.x - 8, -1.5f, -46);

            }
        }
    }
}
