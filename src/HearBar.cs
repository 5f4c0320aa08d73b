using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hero's heart bar; enemies and bosses lower its vitalityBar when they hit.
/// </summary>
public class HearBar : MonoBehaviour
{
    public static HearBar heartBar;
    public Image vitalityBar;

    void Awake()
    {
        heartBar = this;
    }
}
