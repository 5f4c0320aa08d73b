/*
 * Runs the transformation gauge, which starts full. While Data.isTransfigureClick is set it drains
 * each physics step, and it refills while Data.isUpChao is set. Whenever it is full at the end of
 * a step, it sets the flag and calls TutChao on the selected player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Transfigure : MonoBehaviour
{
    public Image transFigreImage;
    // Use this for initialization
    void Start ()
    {
        Data.transFigure = this;
        transFigreImage.fillAmount = 1.0f;
    }
    void FixedUpdate()
    {
        if (Time.timeScale != 0.0f)
            FillTransfigure();
		
	}
    void FillTransfigure()
    {
        if (Data.isTransfigureClick)
        {
            // Example: 1 / 0.0004 is 2500 steps, or 50 s at a 0.02 s step; with isItem2 the drain
            // is 0.0006.
            if (PanelItem.isItem2 == true)
                transFigreImage.fillAmount -= 0.0006f;
            else transFigreImage.fillAmount -= 0.0004f;
            
        }
        if(transFigreImage.fillAmount == 0.0f)
        {
            Data.isTransfigureClick = false;
        }
        // The refill runs after the drain, so if both apply the gauge gains 0.0004 or 0.0002 per
        // step.
        if(Data.isUpChao == true)
        {
            transFigreImage.fillAmount += 0.0008f;
        }
        // Full covers the first step after Start too. TutChao is called again on every step that
        // ends at 1, because the flag was already set.
        if (transFigreImage.fillAmount == 1.0f)
        {
            Data.isTransfigureClick = true;
            switch (Panelshop.selectChar)
            { 
                case 0:
                    Data.player.TutChao();
                    break;
                case 1:
                    Data.player2.TutChao();
                    break;
                case 2:
                    Data.player3.TutChao();
                    break;
            }
            
        }
    }
}
