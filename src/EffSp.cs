using UnityEngine;

public class EffSp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Eases 2% of the remaining way to (0, 5) every frame.
        transform.position = Vector3.Lerp(transform.position, new Vector3(0f,5f,transform.position.z),0.02f);
    }
}
