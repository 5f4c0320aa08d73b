using UnityEngine;

/// <summary>
/// The shop panel's choice of hero: 0, 1 or 2.
/// </summary>
public class Panelshop : MonoBehaviour
{
    public static int selectChar;
}
