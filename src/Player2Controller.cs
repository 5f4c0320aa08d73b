using UnityEngine;

/// <summary>
/// The hero chosen as Panelshop.selectChar 1, registered as Data.player2.
/// </summary>
public class Player2Controller : MonoBehaviour
{
    // Set while the hero's shield is up; hits then leave the heart bar as it is.
    public bool isCheckShield;

    void Awake()
    {
        Data.player2 = this;
    }

    /// <summary>
    /// Ends the chao form.
    /// </summary>
    public void TutChao()
    {
        Data.isUpChao = false;
    }
}
