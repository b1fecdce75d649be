/*
 * Shows the final score on the end screen, starts the ending music and pulses the text colour
 * between two colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlashingText : MonoBehaviour {

    public Text EndText;
    private sbyte m_FlashDirection = 1;
    private float m_Time;
    public float FlashPeriod = 10f;
    public AudioClip EndMusic;
    
    public Color32 Colour1 = Color.red;
    public Color32 Color2 = Color.white;
	// Use this for initialization
	void Start () {
        AudioManager.AudioManagerInstance.SetMusic(EndMusic);
        EndText.text = "CONGRATULATIONS\n YOUR SCORE\n " + Mathf.Floor(ScoreController.GetScore());
	}
	
	// Update is called once per frame
	void Update ()
    {
        // m_Time steps by one per frame, not by seconds, and reverses at 0 and FlashPeriod; with
        // FlashPeriod 10, one full colour cycle takes 20 frames.
        m_Time += 1 * m_FlashDirection;
        if (m_Time >= FlashPeriod ||m_Time <=0 )
        {
            m_FlashDirection *= -1;
        }
        FlashText();
	}

    void FlashText()
    {
        EndText.color = Color.Lerp(Colour1, Color2, m_Time/FlashPeriod);
    }
}
