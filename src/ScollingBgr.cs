/*
 * Scrolls a layer's texture sideways to make a moving background. In Start the object's tag
 * selects a tagNum, writes that layer's default speed into a shared Data field, and sets the
 * quad's scale and sorting order. Every physics step Go adds the speed read from Data to an
 * offset, wraps it, and applies it to the material. Because the speed is read fresh on each step,
 * other code can change or stop a layer through Data. Scrolling pauses while Data.isGameOver is
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScollingBgr : MonoBehaviour
{
    /// <summary>
    /// Chosen in Start from the tag and used by Go to pick a speed. An unknown tag leaves it at 0,
    /// and Go then does nothing.
    /// </summary>
    int tagNum;
    /// <summary>
    /// Horizontal texture offset in UV units, kept near the 0 to 1 range by the wrap in Go.
    /// </summary>
    float pos = 0f;
    Renderer currentRenderer;
    /// <summary>
    /// Renderer whose sortingOrder is set per tag. Lower orders are drawn behind higher ones.
    /// </summary>
    public MeshRenderer me;
    /// <summary>
    /// Ends the IEupdate loop when true. Nothing in this class sets it.
    /// </summary>
    bool isUpdate;
    // Use this for initialization
    void Start()
    {
        currentRenderer = GetComponent<Renderer>();
        MeshRenderer meshRender = GetComponent<MeshRenderer>();
        float meshWidth = meshRender.bounds.size.x;
        float meshHeight = meshRender.bounds.size.y;

        // Orthographic size is half the view height. Example: size 5 gives 10 units; on a
        // 1920x1080 screen the width is 10 / 1080 * 1920 ≈ 17.78 units.
        float camHeight = Camera.main.orthographicSize * 2;
        float camWidth = camHeight / Screen.height * Screen.width;
        float scaleX = camWidth / meshWidth;
        // Scale that stretches the mesh to the view height. Example: a mesh 1 unit tall with a
        // 10-unit view gives 10. The End2 and End3 layers add 1 to this.
        float scaleY = camHeight / meshHeight;
        // Each case resets its speed field in Data, so a value changed by other code is
        // overwritten whenever such a layer starts.
        switch (gameObject.tag)
        {
            case "BackGroundEnd":
                tagNum = 1;
                // A speed of 0 keeps this layer still.
                Data.speedBackGroundEnd = 0.0f;
                transform.localScale = new Vector3(20.0f, scaleY, 0.0f);
                me.sortingOrder = -10;
                break;
            case "Road":
                tagNum = 2;
                Data.speedRoad = 0.003f;
                transform.localScale = new Vector3(25.0f, 2f, 0.0f);
                me.sortingOrder = 1;
                break;
            case "Tuong":
                tagNum = 3;
                Data.speedPane = 0.00188f;
                transform.localScale = new Vector3(40.0f, 6.0f, 0.0f);
                me.sortingOrder = 0;
                break;
            case "BackGroundCoin":
                tagNum = 4;
                Data.speedBackGroundCoin = 0.015f;
                transform.localScale = new Vector3(20.0f, 12.0f, 0.0f);
                me.sortingOrder = 2;
                break;
            case "Road2":
                tagNum = 5;
                Data.speedRoad2 = 0.003f;
                transform.localScale = new Vector3(25.0f, 3.5f, 0.0f);
                me.sortingOrder = 1;
                break;
            case "BackGroundEnd2":
                tagNum = 6;
                Data.speedBackGroundEnd2 = 0.0001f;
                transform.localScale = new Vector3(40.0f, scaleY + 1f, 0.0f);
                me.sortingOrder = -10;
                break;
            case "BackGroundEnd2_1":
                tagNum = 7;
                Data.speedBackGroundEnd2_1 = 0.0003f;
                transform.localScale = new Vector3(40.0f, scaleY + 1f, 0.0f);
                me.sortingOrder = -9;
                break;
            case "BackGroundEnd3":
                tagNum = 8;
                Data.speedBackGroundEnd3 = 0.0001f;
                transform.localScale = new Vector3(40.0f, scaleY + 1f, 0.0f);
                me.sortingOrder = -10;
                break;
            case "BackGroundEnd3_1":
                tagNum = 9;
                Data.speedBackGroundEnd3_1 = 0.0003f;
                transform.localScale = new Vector3(40.0f, scaleY + 1f, 0.0f);
                me.sortingOrder = -9;
                break;
            case "BackGroundEnd3_2":
                tagNum = 10;
                Data.speedBackGroundEnd3_2 = 0.0005f;
                transform.localScale = new Vector3(40.0f, scaleY + 1f, 0.0f);
                me.sortingOrder = -8;
                break;
            case "Road3":
                tagNum = 11;
                Data.speedRoad3 = 0.003f;
                transform.localScale = new Vector3(25.0f, 3.5f, 0.0f);
                me.sortingOrder = 1;
                break;
            case "BackGroundEnd3_3":
                tagNum = 12;
                Data.speedBackGroundEnd3_3 = 0.0018f;
                transform.localScale = new Vector3(40.0f, 9.0f, 0.0f);
                me.sortingOrder = -7;
                break;
        }
    }

    /// <summary>
    /// Same per-step work as FixedUpdate, but run once per frame while isUpdate is false. Nothing
    /// in this class starts it.
    /// </summary>
    IEnumerator IEupdate()
    {
        while (!isUpdate)
        {
            if (!Data.isGameOver)
            {
                Go();
            }
            yield return null;
        }
    }
    /// <summary>
    /// Speed is added per fixed step, not per second. Example: Road's 0.003 at a 0.02 s step moves
    /// 0.15 texture widths per second.
    /// </summary>
    void FixedUpdate()
    {
        if (!Data.isGameOver)
        {
            Go();
        }
    }
    /// <summary>
    /// Every case follows the same pattern with its own Data speed field. Example: pos 0.999 plus
    /// 0.003 gives 1.002, which wraps to 0.002. Removing a whole texture width leaves a repeating
    /// texture looking the same. Renderer.material gives this object its own material instance, so
    /// offsets are not shared between layers.
    /// </summary>
    void Go()
    {
        switch (tagNum)
        {
            case 1:
                pos += Data.speedBackGroundEnd;
                if (pos > 1.0f)
                    pos--;
                currentRenderer.material.mainTextureOffset = new Vector2(pos, 0.0f);
                break;
            case 2:
                pos += Data.speedRoad;
                if (pos > 1.0f)
                    pos--;
                currentRenderer.material.mainTextureOffset = new Vector2(pos, 0.0f);
                break;
            case 3:
                pos += Data.speedPane;
                if (pos > 1.0f)
                    pos--;
                currentRenderer.material.mainTextureOffset = new Vector2(pos, 0.0f);
                break;
            case 4:
                pos += Data.speedBackGroundCoin;
                if (pos > 1.0f)
                    pos--;
                currentRenderer.material.mainTextureOffset = new Vector2(pos, 0.0f);
                break;
            case 5:
                pos += Data.speedRoad2;
                if (pos > 1.0f)
                    pos--;
                currentRenderer.material.mainTextureOffset = new Vector2(pos, 0.0f);
                break;
            case 6:
                pos += Data.speedBackGroundEnd2;
                if (pos > 1.0f)
                    pos--;
                currentRenderer.material.mainTextureOffset = new Vector2(pos, 0.0f);
                break;
            case 7:
                pos += Data.speedBackGroundEnd2_1;
                if (pos > 1.0f)
                    pos--;
                currentRenderer.material.mainTextureOffset = new Vector2(pos, 0.0f);
                break;
            case 8:
                pos += Data.speedBackGroundEnd3;
                if (pos > 1.0f)
                    pos--;
                currentRenderer.material.mainTextureOffset = new Vector2(pos, 0.0f);
                break;
            case 9:
                pos += Data.speedBackGroundEnd3_1;
                if (pos > 1.0f)
                    pos--;
                currentRenderer.material.mainTextureOffset = new Vector2(pos, 0.0f);
                break;
            case 10:
                pos += Data.speedBackGroundEnd3_2;
                if (pos > 1.0f)
                    pos--;
                currentRenderer.material.mainTextureOffset = new Vector2(pos, 0.0f);
                break;
            case 11:
                pos += Data.speedRoad3;
                if (pos > 1.0f)
                    pos--;
                currentRenderer.material.mainTextureOffset = new Vector2(pos, 0.0f);
                break;
            case 12:
                pos += Data.speedBackGroundEnd3_3;
                if (pos > 1.0f)
                    pos--;
                currentRenderer.material.mainTextureOffset = new Vector2(pos, 0.0f);
                break;
        }
    }

}
