/*
 * Follows the snowball at a fixed pitch above the ground plane. Start spawns the PlaneController
 * prefab and copies its rotation. Each physics step, UpdateCamera sets the angle and pulls the
 * camera back as the ball grows, then UpdateBounds smoothly shifts it so the ball sits at screen
 * centre. Shake adds a short random jitter, which key 3 also triggers.
 */
using UnityEngine;
using System.Collections;

public class myCamera : MonoBehaviour {
    public Snowball Focus;
    public Vector3 PlaneAngle;
    public Vector3 CameraPosition;
    public Vector3 CameraAngle;
    public float GrowthOffset;
    public float DampTime = 0;
    Vector3 m_velocity = Vector3.zero;
    private Vector3 ShakeOffset;
    private Vector3 originalCameraPosition;

    // Use this for initialization
    void Start () {
        // Start overwrites these values, whatever the inspector holds.
        DampTime = 0.3f;
        GrowthOffset = 4f;
        m_velocity = Vector3.zero;
        PlaneAngle = (((GameObject)(Instantiate(Resources.Load("Prefab\\Terrain\\PlaneController")))).transform.eulerAngles);
        CameraPosition = new Vector3(0, -30, 0);
        CameraAngle = Vector3.zero;
        transform.position = new Vector3(Focus.transform.position.x, transform.position.y, transform.position.z);
    }
	
	// Update is called once per frame
	void Update () {
	if(Input.GetKeyDown(KeyCode.Alpha3))
        {
            Shake(1, 1, 0.5f);
        }
    }

    void FixedUpdate ()
    {
        UpdateCamera();
        UpdateBounds();
    }

    void UpdateBounds ()
    {
        Vector3 v = GetComponent<Camera>().WorldToViewportPoint(Focus.transform.position);
        Vector3 delta = Focus.transform.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(.5f, .5f, v.z));
        Vector3 destination = transform.position + delta;
        transform.position = Vector3.SmoothDamp(transform.position, destination, ref m_velocity, DampTime);
    }

	void UpdateCamera () {
        transform.eulerAngles = PlaneAngle+new Vector3(90,0,0);
        // With CameraPosition.y at -30 and GrowthOffset at 4, Growth 2 puts the camera 38 units
        // back along its view axis; x is kept so only UpdateBounds moves it sideways.
        Vector3 nextCam = Focus.transform.position + ((transform.forward * CameraPosition.y) + (transform.forward * Focus.Growth * -GrowthOffset)) + transform.up * CameraPosition.z;
        nextCam.x = transform.position.x;
        transform.position = nextCam;
        transform.eulerAngles += CameraAngle;
    }

    float m_shakeTime = 0;
    public void Shake (float x, float y, float shakeTime)
    {
        // Resetting the shared timer also extends any shake coroutine that is still running.
        m_shakeTime = 0;
        StartCoroutine(ShakeCamera(x, y, shakeTime));
    }

    IEnumerator ShakeCamera(float x, float y, float shakeTime)
    {
        while(m_shakeTime < shakeTime)
        {
            DoShake(x, y);
            yield return null;
            m_shakeTime += Time.deltaTime;
        }
    }

    void DoShake(float x, float y)
    {
        // Removing the previous offset first keeps the jitter from accumulating.
        transform.position -= ShakeOffset;
        ShakeOffset = new Vector3(Random.Range(0, x), Random.Range(0, y), 0);
        transform.position += ShakeOffset;
    }
}
