/*
 * Tracks two contamination amounts, dirt and pee, each capped at 1, and sets the material's mask
 * values to one minus the amount, so dirt 0.3 gives _DirtMaskVal 0.7. Snowball ends the run when
 * either reaches 1. In the editor, keys 1 and 2 add 0.05 for testing.
 */
using UnityEngine;

public class PurityControl : MonoBehaviour {
    public Material PurityMaterial;

    private float m_dirtAmount;
    private float m_peeAmount;

    public float GetDirtVal()
    {
        return m_dirtAmount;
    }

    public float GetPeeVal()
    {
        return m_peeAmount;
    }
    public void AddDirt (float amount)
    {
        m_dirtAmount += amount;
        m_dirtAmount = Mathf.Min(m_dirtAmount, 1);
        PurityMaterial.SetFloat("_DirtMaskVal", 1 - m_dirtAmount);
    }

    public void AddPee (float amount)
    {
        m_peeAmount += amount;
        m_peeAmount = Mathf.Min(m_peeAmount, 1);
        PurityMaterial.SetFloat("_PeeMaskVal", 1 - m_peeAmount);
    }

    void Start ()
    {
        PurityMaterial.SetFloat("_DirtMaskVal", 1- m_dirtAmount);
        PurityMaterial.SetFloat("_PeeMaskVal", 1 - m_peeAmount);
    }

    void Update()
    {
        if (Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                AddDirt(0.05f);
            }
            else if(Input.GetKeyDown(KeyCode.Alpha2))
            {
                AddPee(0.05f);
            }
        }
    }
}
