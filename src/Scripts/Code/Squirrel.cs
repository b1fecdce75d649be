using UnityEngine;

/// <summary>
/// An Obstacle whose Start clears m_disappearOnCollision, so Die leaves it in place.
/// </summary>
public class Squirrel : Obstacle
{
    private void Start()
    {
        m_disappearOnCollision = false;
    }
}
