using UnityEngine;

/// <summary>
/// The hero chosen as Panelshop.selectChar 0, registered as Data.player.
/// </summary>
public class PlayerController : MonoBehaviour
{
    // Set while the hero's shield is up; hits then leave the heart bar as it is.
    public bool isCheckShield;

    void Awake()
    {
        Data.player = this;
    }

    /// <summary>
    /// Ends the chao form.
    /// </summary>
    public void TutChao()
    {
        Data.isUpChao = false;
    }
}
