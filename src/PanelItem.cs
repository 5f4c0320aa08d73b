using UnityEngine;

/// <summary>
/// The item panel's choice: item 2 speeds up the throw and transfigure gauges.
/// </summary>
public class PanelItem : MonoBehaviour
{
    public static bool isItem2;
}
