/*
 * A first-person controller that yaws the body with mouse X, tilts the camera with mouse Y and
 * walks through a CharacterController, all only while canMove is true. InteractScript2 sets
 * cantMove, which stops the walking but leaves mouse look on. While the player moves on the
 * ground, the camera bobs on a sine wave and one footstep plays per cycle; otherwise the camera
 * eases back to its resting height.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    //movement
    public float walkingSpeed = 5f;
    public float mouseSensitivity = 2f;
    public bool canMove = false;

    //camera bobbing
    public float bobbingSpeed = 0.15f;
    public float bobbingAmount = 0.05f;
    public float footstepTime;

    public bool cantMove = false;

    CharacterController characterController;
    Camera playerCamera;
    float verticalRotation = 0f;

    /// <summary>
    /// Resting camera height, read once in Start; bobbing is added to it, and the camera eases back
    /// to it when the player is still.
    /// </summary>
    float originalCameraPosition;
    bool isMovingUpward = false;
    public bool footstepMode = false;
    public AudioSource footstepSound;

    void Start()
    {
        characterController = GetComponent<CharacterController>();
        playerCamera = GetComponentInChildren<Camera>();

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        originalCameraPosition = playerCamera.transform.localPosition.y;
    }

    void Update()
    {
        // The cursor lock and hiding are reapplied every frame.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        if (canMove == true)
        {
            //mouse rotation
            float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity;
            float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity;

            // Vertical rotation (up/down)
            verticalRotation -= mouseY;
            // Clamped so looking up or down stops at vertical instead of flipping over.
            verticalRotation = Mathf.Clamp(verticalRotation, -90f, 90f);
            playerCamera.transform.localRotation = Quaternion.Euler(verticalRotation, 0f, 0f);

            // Horizontal rotation (left/right)
            transform.rotation *= Quaternion.Euler(0, mouseX, 0);

            // WASD movement
            float verticalMovement = Input.GetAxis("Vertical") * walkingSpeed;
            float horizontalMovement = Input.GetAxis("Horizontal") * walkingSpeed;

            if (cantMove == false)
            {
                Vector3 movement = new Vector3(horizontalMovement, 0, verticalMovement);
                // Turns the input from body space into world space, so forward input walks where
                // the body faces.
                movement = transform.rotation * movement;


                // SimpleMove takes a speed per second and applies gravity itself, so no deltaTime
                // is multiplied in.
                characterController.SimpleMove(movement);
            }

            // camera bobbin
            if (characterController.velocity.magnitude > 0 && characterController.isGrounded)
            {
                // With bobbingSpeed 0.15, one cycle spans 2π/0.15, about 42 seconds of Time.time.
                float bobbingOffset = Mathf.Sin(Time.time * bobbingSpeed);

                // footstepMode is re-armed above -0.1 and spent below -0.9, so exactly one
                // footstep plays per sine cycle.
                if (bobbingOffset < -0.9f && footstepMode == true)
                {
                    footstepMode = false;
                    footstepSound.pitch = Random.Range(0.8f, 1.2f);
                    footstepSound.Play();
                }
                if (bobbingOffset > -0.1f)
                {
                    footstepMode = true;
                }
                if (bobbingOffset != 0)
                {

                    float bobbingAmountScaled = bobbingOffset * bobbingAmount;

                    // adjust the offset
                    float newCameraPositionY = originalCameraPosition + bobbingAmountScaled;

                    // Update the camera's local position
                    playerCamera.transform.localPosition = new Vector3(playerCamera.transform.localPosition.x, newCameraPositionY, playerCamera.transform.localPosition.z);

                    if (Mathf.Approximately(playerCamera.transform.localPosition.y, originalCameraPosition) && isMovingUpward == false)
                    {
                        isMovingUpward = true;

                    }
                }
            }
            else
            {
                isMovingUpward = false;
                // Lerping by Time.deltaTime * 2 each frame closes the gap to the resting height
                // gradually instead of snapping.
                playerCamera.transform.localPosition = Vector3.Lerp(playerCamera.transform.localPosition, new Vector3(playerCamera.transform.localPosition.x, originalCameraPosition, playerCamera.transform.localPosition.z), Time.deltaTime * 2);

            }
        }
    }
}
