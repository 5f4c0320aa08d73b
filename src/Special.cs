/*
 * Fills the special-skill gauge by 0.002 per physics step while Data.isSpecialSkill is set, and
 * clears the flag when the gauge is full. Example: empty to full takes 500 steps, or 10 s at a
 * 0.02 s step.
 */
using UnityEngine;
using UnityEngine.UI;

public class Special : MonoBehaviour
{
    public Image specialImage;
    public Image throwButton;
    // Use this for initialization
    void Start()
    {
        Data.special = this;
    }

    void FixedUpdate()
    {
        if (Time.timeScale != 0.0f)
            FillSpecial();
    }
    void FillSpecial()
    {
        if (Data.isSpecialSkill)
        {
            specialImage.fillAmount += 0.002f;
        }
        // fillAmount is clamped at 1, so the exact comparison is reached.
        if (specialImage.fillAmount == 1.0f)
        {
            Data.isSpecialSkill = false;
        }
    }
}
