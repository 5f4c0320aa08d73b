/*
 * Empty component whose only effect is requiring an Image on its object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]

public class TestTouch: MonoBehaviour
{
}
