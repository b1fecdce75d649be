/*
 * An Obstacle with an extra public Value field defaulting to 10.
 */
using UnityEngine;

public class SnowMan : Obstacle
{
    public float Value = 10f;
}
