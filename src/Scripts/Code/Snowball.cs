/*
 * Controls the player snowball. While it touches a "BasePlane" collider, it grows and sheds snow
 * particles. Tagged triggers make it bigger, smaller or faster, or stick the object to it and add
 * dirt or pee to PurityControl. When either purity value reaches 1, it explodes, hides, drops its
 * Rigidbody and loads "EndingScene" after TimeToDie seconds. Update also keeps its speed between
 * 18 and 150 and moves the Sun above it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Snowball : MonoBehaviour
{
    private const float m_DecreaseFactor = 1;
    private const float m_IncreaseFactor = 2;

    public bool Alive = true;
    public GameObject deathExplosion;
    public float TimeToDie = 3f;
    public float GrowthRate = 1f;

    public float Growth
    {
        get
        {
            // How far the x scale exceeds its value at Start: a start of 1 and a scale of 3.5 give
            // 2.5.
            return transform.localScale.x - m_startGrowth;
        }
    }

    public enum TypeOfDirt { DIRT, PISS } ;
    private float m_distToGround;
    private float m_startGrowth;
    private Rigidbody m_rigidbody;
    private myCamera m_camera;
    private bool m_isGrounded;
    private PurityControl m_purityControl;
    public Transform Sun;

    public ParticleSystem SnowParticlesLeft;
    public ParticleSystem SnowParticlesRight;
    // Use this for initialization
    private void Start()
    {
        
        // The emitters have no parent, so EmitSnowflakes can place them through localPosition
        // using world coordinates.
        SnowParticlesLeft = ((GameObject)Instantiate(Resources.Load("Prefab\\ParticleSystems\\SnowParticle"))).GetComponent<ParticleSystem>();
        SnowParticlesRight = ((GameObject)Instantiate(Resources.Load("Prefab\\ParticleSystems\\SnowParticle"))).GetComponent<ParticleSystem>();
        SnowParticlesLeft.transform.eulerAngles = new Vector3(-45, -45, 0);
        SnowParticlesRight.transform.eulerAngles = new Vector3(-45, 45, 0);
        m_startGrowth = transform.localScale.x;
        m_rigidbody = GetComponent<Rigidbody>();
        m_distToGround = GetComponent<Collider>().bounds.extents.y;
        m_camera = GameObject.Find("Main Camera").GetComponent<myCamera>();
        m_purityControl = GetComponent<PurityControl>();
    }

    // Update is called once per frame
    private void Update()
    {
        Sun.position = transform.position + new Vector3(0, 100, 0);

        if (IsGrounded() && GetComponent<Rigidbody>() != null)
        {
            // Each grounded second adds GrowthRate to every scale axis; FixedUpdate sets mass back
            // to 1 on each physics step.
            transform.localScale += Time.deltaTime * GrowthRate * Vector3.one;
            GetComponent<Rigidbody>().mass += Time.deltaTime * GrowthRate;
            EmitSnowflakes();
        }

        if (m_purityControl.GetPeeVal() >= 1f || m_purityControl.GetDirtVal() >= 1f)
        {
            // Alive makes the death sequence run once, even though the condition stays true
            // afterwards.
            if (Alive)
            {
                Alive = false;
                KillPlayer();
            }
        }
        Vector3 v = Vector3.forward;
        if (m_rigidbody != null)
        {
            v = m_rigidbody.velocity;

        }
        // Squared lengths avoid a square root. Above 150, speed is cut to 150; below 18 while
        // grounded, it is raised to 18, though a zero velocity normalizes to zero and stays there.
        if (v.sqrMagnitude > 150 * 150 && m_rigidbody != null )
        {
            m_rigidbody.velocity = v.normalized * 150;
        }

        if (v.sqrMagnitude < 18 * 18 && IsGrounded() && m_rigidbody != null)
        {
            m_rigidbody.velocity = v.normalized * 18;
        }
    }

    private void KillPlayer()
    {
        Debug.Log("triggered");
        Instantiate(deathExplosion, transform.position, Quaternion.identity );
        gameObject.GetComponent<Renderer>().enabled = false;
        Destroy(gameObject.GetComponent<Rigidbody>());
        StartCoroutine("DeathTimer");
        
    }

    private IEnumerator DeathTimer()
    {
        // Counts scaled time, so the wait stretches when the time scale is lowered.
        float deathTimer = TimeToDie;
        while (deathTimer > 0)
        {
            yield return null;
            deathTimer -= Time.deltaTime;
        }
        SceneManager.LoadScene("EndingScene");
    }

    private void LateUpdate()
    {
        // Cleared after every frame; OnCollisionStay sets it again during physics steps, so
        // IsGrounded reads true only in frames that followed a step with ground contact.
        m_isGrounded = false;
    }

    private void FixedUpdate()
    {
        if (m_rigidbody!= null)
        GetComponent<Rigidbody>().mass = 1;
    }

    private void EmitSnowflakes()
    {
        SnowParticlesLeft.transform.localPosition = transform.position + new Vector3(-0.1f, 0.5f, -.5f);
        // Particle size follows the ball: Growth 1.5 gives 4.
        SnowParticlesLeft.startSize = Growth*2+1;
        SnowParticlesLeft.Emit(1);
        SnowParticlesRight.transform.localPosition = transform.position + new Vector3(-0.1f, 0.5f, -.5f);
        SnowParticlesRight.startSize = Growth* 2 + 1;
        SnowParticlesRight.Emit(1);
    }

    private void OnCollisionStay(Collision collisionInfo)
    {
        foreach (ContactPoint point in collisionInfo.contacts)
        {
            if (point.otherCollider.gameObject.name.Contains("BasePlane"))
                m_isGrounded = true;
        }
    }

    public bool IsGrounded()
    {
        return m_isGrounded;
    }

    private void OnTriggerEnter(Collider col)
    {
        // Each rock or tree hit adds 0.05 dirt and each squirrel 0.05 pee, so twenty of one kind
        // reach 1 and end the run.
        if (col.transform.tag == "Snowman")
        {
            IncreaseSize();
        }
        else if (col.transform.tag == "Rock")
        {
            DecreaseSize();
            StickToSnowBall(col.gameObject, TypeOfDirt.DIRT);
        }
        else if (col.transform.tag == "Squirrel")
        {
            StickToSnowBall(col.gameObject, TypeOfDirt.PISS);
        }
        else if (col.transform.tag == "Tree")
        {
            DecreaseSize();
            StickToSnowBall(col.gameObject, TypeOfDirt.DIRT);
        }
        else if (col.transform.tag == "Santa" && m_rigidbody != null)
        {
            Vector3 dir = m_rigidbody.velocity.normalized;
            // A ball moving at 20 becomes (20 + 8) × 1.1 = 30.8.
            m_rigidbody.velocity += dir * 8f;
            m_rigidbody.velocity *= 1.1f;
        }
    }

    private void StickToSnowBall(GameObject obj, TypeOfDirt t)
    {
        // Only obstacles with a FixedJoint are tied to this Rigidbody and carried along.
        if (obj.GetComponent<FixedJoint>() != null)
            obj.GetComponent<FixedJoint>().connectedBody = m_rigidbody;
        switch (t)
        {
            case TypeOfDirt.DIRT:
                m_purityControl.AddDirt(0.05f);
                break;
                case TypeOfDirt.PISS:
                m_purityControl.AddPee(0.05f);
                break;
            default:
                break;
        }
    }

    private void IncreaseSize()
    {
        m_camera.Shake(1, 1, 0.3f);
        transform.localScale += Vector3.one * m_IncreaseFactor;
    }
    private void DecreaseSize()
    {
        // Shrinks by 1 per axis but never below the starting scale, judged by x alone; a start of
        // 1 and a scale of 1.6 give 1 on every axis.
        transform.localScale = (transform.localScale - Vector3.one * m_DecreaseFactor).x < m_startGrowth ?
            m_startGrowth * Vector3.one : transform.localScale - Vector3.one * m_DecreaseFactor;
        m_camera.Shake(1, 1, 0.3f);
    }
}
