/*
 * Turns the Left, Right and Pause buttons into physics on the object's Rigidbody, reading the
 * Snowball component's Growth, Alive and IsGrounded(). Update runs each frame and sends input to
 * ForceUp, ForceLeft or ForceRight, which set velocity directly or add force. Start must cache the
 * components first, and it also sets gravity for the whole scene. HandlePause freezes or resumes
 * time and shows or hides the pause menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class pInput : MonoBehaviour {

    private Rigidbody body;
    private Renderer renderer;
    private Snowball Player;

    [SerializeField]
    private GameObject m_PauseMenu;

    public float Force = 10.0f;
    public float Jump = 100.0f;

    /// <summary>
    /// Speed derived from Growth, for example Growth 3 gives 6.
    /// </summary>
    private float Velocity
    {
        get
        {
            return Player.Growth * 2;
        }
    }

    // Use this for initialization
    void Start () {
        body = GetComponent<Rigidbody>();
        renderer = GetComponent<Renderer>();
        Player = GetComponent<Snowball>();

        // Physics.gravity is global, so this changes gravity for every Rigidbody in the scene.
        Physics.gravity = new Vector3(0, -20, 0);
    }
	
    // Update is called once per frame
    void Update () {
        // Holding both buttons jumps instead of moving, and the jump needs the player to be alive
        // and grounded.
        if (Input.GetButton("Left") && Input.GetButton("Right"))
        {
            //Jump
            if (Player.IsGrounded() && Player.Alive)
            {
                ForceUp();
            }
        }
        else
        {
            if (Input.GetButton("Left") && !Input.GetButton("Right") && Player.Alive)
            {
                ForceLeft();
            }

            if (Input.GetButton("Right") && !Input.GetButton("Left") && Player.Alive)
            {
                ForceRight();
            }
        }
        if (Input.GetButtonDown("Pause") && Player.Alive)
        {
            //Pause
            HandlePause();
        }

        // Debug keys that only work when running in the editor.
        if (Application.isEditor)
        {
            //update for testing
            if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                //add 5 to velocity in direction of travel
                Rigidbody r = Player.GetComponent<Rigidbody>();
                // A resting body has a zero direction, so this key then adds nothing.
                Vector3 direction = r.velocity.normalized;
                r.velocity += direction * 5;
            }

            if (Input.GetKeyDown(KeyCode.Alpha5))
            {
                //multiply velocity by 1.2
                Rigidbody r = Player.GetComponent<Rigidbody>();
                r.velocity = r.velocity * 1.2f;
            }

            if (Input.GetKeyDown(KeyCode.Alpha6))
            {
                //inbetween
                Rigidbody r = Player.GetComponent<Rigidbody>();
                // The direction is taken before scaling, so the added 5 goes along the original
                // heading.
                Vector3 direction = r.velocity.normalized;
                r.velocity = r.velocity * 1.08f;
                r.velocity += direction * 5;
            }
        }
    }

    void ForceUp()
    {
        // Upward speed is 5 + 4 × Growth, capped at 15: Growth 1 gives 9, and Growth 3 gives 17,
        // which is capped to 15.
        body.velocity = new Vector3(body.velocity.x, Mathf.Min(5+Velocity*2,15), body.velocity.z);
    }

    void ForceLeft()
    {
        // When reversing, the body snaps to leftward speed on the ground, or stops sideways
        // movement in the air.
        if (body.velocity.x > 0)
        {
            if (Player.IsGrounded())
            {
                body.velocity = new Vector3(-Velocity, body.velocity.y, body.velocity.z);
            }
            else
            {
                body.velocity = new Vector3(0, body.velocity.y, body.velocity.z);
            }
        }
        // The force is scaled by at least 1 (Growth 20 gives 20). It is applied above the centre,
        // which also adds spin.
        body.AddForceAtPosition(Force * Mathf.Max(Player.Growth * 0.1f,1) * Vector3.left, transform.position + renderer.bounds.extents.magnitude * Vector3.up);
    }

    void ForceRight()
    {
        if (body.velocity.x < 0)
        {
            if (Player.IsGrounded())
            {
                body.velocity = new Vector3(Velocity, body.velocity.y, body.velocity.z);
            }
            else
            {
                body.velocity = new Vector3(0, body.velocity.y, body.velocity.z);
            }

        }
        body.AddForceAtPosition(Force * Mathf.Max(Player.Growth * 0.1f, 1) * Vector3.right, transform.position + renderer.bounds.extents.magnitude * Vector3.up);
    }

    public void HandlePause()
    {
        // Pausing is an exact toggle on timeScale being zero.
        if (Time.timeScale == 0)
        {
            //resume
            Time.timeScale = 1.0f;
            m_PauseMenu.SetActive(false);
        }
        else
        {
            Time.timeScale = 0.0f;
            m_PauseMenu.SetActive(true);
        }
    }
}
