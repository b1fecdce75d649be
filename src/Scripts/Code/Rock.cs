/*
 * An Obstacle with default behaviour, removed when the player hits it.
 */
using UnityEngine;

public class Rock : Obstacle
{

}
