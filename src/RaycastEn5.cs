using UnityEngine;

/// <summary>
/// Detector of a ranged enemy: reports whether the hero stands on its sight line.
/// </summary>
public class RaycastEn5 : MonoBehaviour
{
    public GameObject sighStart, sighEnd;
    public bool isCheckCollision;

    void Update()
    {
        RayCasting();
    }

    void RayCasting()
    {
        Debug.DrawLine(sighStart.transform.position, sighEnd.transform.position, Color.green);
        isCheckCollision = Physics2D.Linecast(sighStart.transform.position, sighEnd.transform.position, 1 << LayerMask.NameToLayer("Player"));
    }
}
