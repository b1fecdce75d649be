 /*
  * Base behaviour for things the snowball hits: on the first trigger contact with a
  * "Player"-tagged collider it spawns a two-second explosion, plays a random death sound through
  * AudioManager and, unless m_disappearOnCollision is cleared, destroys itself.
  */
 using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public GameObject Explosion;
    public AudioClip[] DeathSounds;
    /// <summary>
    /// Number of copies TerrainObjectGeneration spawns on each terrain tile.
    /// </summary>
    public int Density;
    protected Vector3 m_offsetExplosionVec = Vector3.zero;
    protected bool m_disappearOnCollision;
    private bool m_Alive = true;

    void Start ()
    {
        m_disappearOnCollision = true;
    }
    private void OnTriggerEnter(Collider col)
    {
        // m_Alive keeps an obstacle that stays in the scene from dying again.
        if (col.transform.tag == "Player" && m_Alive)
        {
            Die();
        }
    }

    protected virtual void Die()
    {
        m_Alive = false;
        if (Explosion != null)
        {
            GameObject explosion =(GameObject) Instantiate(Explosion, transform.position + m_offsetExplosionVec, transform.rotation);
            Destroy(explosion, 2f);
        }

        if (DeathSounds.Length > 0 && AudioManager.AudioManagerInstance != null)
        {
            AudioClip clipToPlay = DeathSounds[Random.Range(0, DeathSounds.Length)];
            AudioManager.AudioManagerInstance.PlaySFX(clipToPlay);
        }

        if (m_disappearOnCollision)
        {
            Destroy(gameObject);
        }
    }
}
