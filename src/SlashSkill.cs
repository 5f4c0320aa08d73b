/*
 * Drives the slash cooldown image. It registers itself in Data.slashSkill and starts empty. While
 * Data.isSlashClick is set, the fill drops each frame by a rate chosen by isUpChao or by the
 * character, and the flag is cleared once it reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlashSkill : MonoBehaviour
{
    public Image slashImage;
    // Use this for initialization
    void Start ()
    {
        Data.slashSkill = this;
        slashImage.fillAmount = 0.0f;
	}
	
	// Update is called once per frame
	void Update ()
    {
        FillSlash();
	}
    void FillSlash()
    {
        if (Data.isSlashClick)
        {
            if(Data.isUpChao == true)
            {
                slashImage.fillAmount -= 0.05f;
            }
            else
            {
                // Per-frame drain: character 1 is slowest at 0.03 and character 2 fastest at 0.06.
                switch (Panelshop.selectChar)
                {
                    case 0:
                        slashImage.fillAmount -= 0.04f;
                        break;
                    case 1:
                        slashImage.fillAmount -= 0.03f;
                        break;
                    case 2:
                        slashImage.fillAmount -= 0.06f;
                        break;
                }
            }
        }
        // Image.fillAmount is clamped to 0..1, so overshooting lands exactly on 0. Example: 0.03
        // minus 0.04 becomes 0.
        if (slashImage.fillAmount == 0.0f)
        {
            Data.isSlashClick = false;
        }
    }
}
