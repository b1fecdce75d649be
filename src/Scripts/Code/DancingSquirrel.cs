/*
 * Animates a squirrel each frame by adding sine-based offsets to its rotation and height, so the
 * change accumulates and swings back and forth at rates Omega and GravitationalStrength.
 */
using UnityEngine;

public class DancingSquirrel : MonoBehaviour
{
    private float m_Time;
    public float Omega = 1.0f;
    public Vector3 Amplitude = Vector3.zero;
    public float GravitationalStrength = 9.81f;
    public float JumpAmplitude;
    void Update ()
    {
        transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y,
            transform.rotation.eulerAngles.z) + Amplitude*(SHM(Omega));
        transform.position += Vector3.up*JumpAmplitude*SHM(GravitationalStrength);
        m_Time += Time.deltaTime;
    }

    private float SHM(float omega)
    {
        return Mathf.Sin(omega*m_Time);
    }

}
