/*
 * Holds one run's score in a static field, so it survives scene loads until ResetScore.
 */
using UnityEngine;

public static class ScoreController 
{
    private static float m_score;

    public static void ResetScore()
    {
        m_score = 0;
    }

    public static float GetScore ()
    {
        return m_score;
    }

    public static void IncrementScore (float score)
    {
        m_score += score;
    }
}
