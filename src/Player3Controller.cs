using UnityEngine;

/// <summary>
/// The hero chosen as Panelshop.selectChar 2, registered as Data.player3.
/// </summary>
public class Player3Controller : MonoBehaviour
{
    // Set while the hero's shield is up; hits then leave the heart bar as it is.
    public bool isCheckShield;
    // The slash animation in use; SlashesBox places itself by it.
    public int randomSlashAnim;

    void Awake()
    {
        Data.player3 = this;
    }

    /// <summary>
    /// Ends the chao form.
    /// </summary>
    public void TutChao()
    {
        Data.isUpChao = false;
    }
}
