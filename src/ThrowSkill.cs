/*
 * Runs the throw-skill button. Every frame it sets both icons to the selected character's sprite,
 * or to chaoSP while Data.isUpChao is set. While Data.isThrowClick is set, it drains the cooldown
 * fill and clears the flag once it is empty. The drain rate depends on isUpChao, the character and
 * PanelItem.isItem2. It registers itself in Data.throwSkill and starts empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThrowSkill : MonoBehaviour
{
    public Image throwImage;
    public Image thowImHine;
    public Sprite characSp1;
    public Sprite characSp2;
    public Sprite characSp3;
    public Sprite chaoSP;
    // Use this for initialization
    void Start ()
    {
        Data.throwSkill = this;
        throwImage.fillAmount = 0.0f;
    }
    public void ChangeImSkill()
    {
        
            if (!Data.isUpChao)
            {
                // A character value outside 0 to 2 leaves the sprites unchanged.
                switch (Panelshop.selectChar)
                {
                    case 0:
                        throwImage.sprite = characSp1;
                        thowImHine.sprite = characSp1;
                        break;
                    case 1:
                        throwImage.sprite = characSp2;
                        thowImHine.sprite = characSp2;
                        break;
                    case 2:
                        throwImage.sprite = characSp3;
                        thowImHine.sprite = characSp3;
                        break;
                }
            }
            else
            {
                throwImage.sprite = chaoSP;
                thowImHine.sprite = chaoSP;
            }
        
        
    }
    // Update is called once per frame
    void Update ()
    {
        ChangeImSkill();
		// When timeScale is 0 the fill freezes, but the icons are still updated.
		if(Time.timeScale != 0.0f)
            FillThrow();
	}
    void FillThrow()
    {
        if (Data.isThrowClick)
        {
            if (Data.isUpChao == true)
            {
                // Per frame and not scaled by time. Example: 0.01 empties a full bar in 100
                // frames.
                throwImage.fillAmount -= 0.01f;
            }
            else
            {
                switch (Panelshop.selectChar)
                {
                    case 0:
                        // With isItem2 the drain is faster: 0.008 against 0.005 per frame for
                        // characters 0 and 1.
                        if (PanelItem.isItem2 == true)
                            throwImage.fillAmount -= 0.008f;
                        else throwImage.fillAmount -= 0.005f;
                        break;
                    case 1:
                        if (PanelItem.isItem2 == true)
                            throwImage.fillAmount -= 0.008f;
                        else
                            throwImage.fillAmount -= 0.005f;
                        break;
                    case 2:
                        // Character 2 drains at half the rate of the others. Example: 0.002 takes
                        // 500 frames to empty.
                        if (PanelItem.isItem2 == true)
                            throwImage.fillAmount -= 0.004f;
                        else
                            throwImage.fillAmount -= 0.002f;
                        break;
                }
            }
        }
        // fillAmount is clamped at 0, so the exact comparison is reached.
        if (throwImage.fillAmount == 0.0f)
        {
            Data.isThrowClick = false;
        }
    }

}
