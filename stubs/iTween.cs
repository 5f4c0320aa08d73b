// Stand-in for the iTween tween helper: only ShakeRotation about z, run by the loop as a component.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float time, left, z, rest;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Shakes the target about z by up to "z" degrees for "time" seconds, then puts it back.</summary>
    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.time = tween.left = System.Convert.ToSingle(args["time"]);
        tween.z = System.Convert.ToSingle(args["z"]);
        tween.rest = target.transform.rotation.eulerAngles.z;
    }

    void Update()
    {
        left -= Time.deltaTime;
        float shake = left > 0f ? Random.Range(-z, z) * left / time : 0f;
        transform.rotation = Quaternion.Euler(0f, 0f, rest + shake);
        if (left <= 0f) Destroy(this);
    }
}
