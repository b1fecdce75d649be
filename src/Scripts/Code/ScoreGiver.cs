/*
 * Adds score every frame while the snowball is grounded, as the product of speed, purity and size
 * multipliers, and shows each multiplier and the running total in UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreGiver : MonoBehaviour
{
    public Snowball Player;
    public Text ScoreText;
    public Text SpeedMultiplierText;
    public Text PurityMultiplierText;
    public Text SizeMultiplierText;
    private PurityControl m_purityControl;
    // Use this for initialization
    void Start()
    {
        m_purityControl = Player.gameObject.GetComponent<PurityControl>();
    }

    // Update is called once per frame
    void Update()
    {
        float dirt = m_purityControl.GetDirtVal();
        float pee = m_purityControl.GetPeeVal();
        Vector3 v = Vector3.one;
        // After the snowball dies its Rigidbody is destroyed, so v stays (1, 1, 1) and speed falls
        // back to 1.
        if (Player.gameObject.GetComponent<Rigidbody>() != null)
        {
            v = Player.gameObject.GetComponent<Rigidbody>().velocity;

        }
       
        int grounded = Player.IsGrounded() ? 1 : 0;
        // Dirt 0.2 and pee 0.1 give 0.8 × 0.9 × 10 = 7.2, truncated to 7; each multiplier is at
        // least 1.
        int purity = (int) Mathf.Max((1 - dirt) * (1 - pee) * 10, 1);
        int speed = (int)Mathf.Max(v.magnitude/10, 1);
        int size = (int)Mathf.Max(Player.Growth , 1);
        int scoreToAdd = grounded * speed * purity*size;
        SpeedMultiplierText.text = "Speed: X" + speed;
        PurityMultiplierText.text = "Purity: X" + purity;
        SizeMultiplierText.text = "Size: X" + size;
        ScoreController.IncrementScore(scoreToAdd);
        ScoreText.text = "Score: " + ScoreController.GetScore();       
    }
}
