/*
 * Moves the player sideways from keyboard input and tracks left and right mouse holds for Ball. A
 * press stores its start time in HoldMouse, which Ball reads on contact, and sets the flags that
 * LeftOrRight reports. While either button is held, the capsule collider is a trigger.
 * TotalHoldMouse records the measured hold for logging.
 */
using UnityEngine;

public class Player : MonoBehaviour
{

    [SerializeField]
    CapsuleCollider2D player;

    Vector3 move = Vector3.zero;

    [SerializeField]
    private float speed;
    public float HoldMouse = 0;
    private bool l_isHolding = false;
    public float TotalHoldMouse;
    private bool r_isHolding = false;

    void Start()
    {
        // Overrides the serialized reference with this object's own collider.
        player = GetComponent<CapsuleCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        HandleMovement();
        HandleMouseInput();
        Debug.Log("Trai hay Phai: " + LeftOrRight());
    }

    public void HandleMovement()
    {
        move.x = Input.GetAxisRaw("Horizontal");


        // GetAxisRaw gives -1, 0 or 1 unsmoothed; at speed 5 and 60 fps that is about 0.083 units
        // a frame.
        transform.position += move * Time.deltaTime * speed;
    }

    public void HandleMouseInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            HoldMouse = Time.time;
            l_isHolding = true;
            player.isTrigger = true;
        }
        else if (Input.GetMouseButtonUp(0) && l_isHolding)
        {
            l_isHolding = false;
            // Stays a trigger if the right button is still down.
            player.isTrigger = r_isHolding;
            TotalHoldMouse = Time.time - HoldMouse;
            Debug.Log("Thời gian giữ chuột: " + TotalHoldMouse + " giây.");
        }

        if (Input.GetMouseButtonDown(1))
        {
            // Both buttons share HoldMouse, so a second press restarts the timer.
            HoldMouse = Time.time;
            r_isHolding = true;
            player.isTrigger = true;
        }
        else if (Input.GetMouseButtonUp(1) && r_isHolding)
        {
            r_isHolding = false;
            player.isTrigger = l_isHolding;
            TotalHoldMouse = Time.time - HoldMouse;
            Debug.Log("Thời gian giữ chuột: " + TotalHoldMouse + " giây.");
        }
    }

    public int LeftOrRight()
    {
        // Left wins when both are held.
        if (l_isHolding)
        {
            return 1;
        }
        if (r_isHolding)
        {
            return 2;
        }
        return 0;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Ball"))
        {
            if (r_isHolding || l_isHolding)
            {
                // Sets the hold time when the ball touches.
                TotalHoldMouse = Time.time - HoldMouse;
                Debug.Log("Va chạm với bóng, thời gian giữ chuột: " + TotalHoldMouse + " giây.");
            }

        }
    }
}
