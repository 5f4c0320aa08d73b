// Test helpers: a fresh start of the game's static state, then the example's scene.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    /// <summary>The level as the start loads it, in a process of its own.</summary>
    public static Level Load(int map = 0, int hero = 0)
    {
        Fresh();
        return Level.Load(map, hero);
    }

    /// <summary>The level with no enemy waves: the manager is off and its first spawn gone.</summary>
    public static Level Quiet(int map = 0, int hero = 0)
    {
        Level level = Load(map, hero);
        level.enemyManager.gameObject.SetActive(false);
        foreach (GameObject g in Engine.Objects.Where(g => g.name.EndsWith("(Clone)"))) Object.Destroy(g);
        Engine.Frame(1f / 60f);
        return level;
    }

    /// <summary>The game's static fields as a new process with no saved settings has them.</summary>
    public static void Fresh()
    {
        PlayerPrefs.DeleteAll();
        foreach (System.Type type in typeof(Data).Assembly.GetTypes())
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? System.Activator.CreateInstance(f.FieldType) : null);
        Random.InitState(7);
    }

    /// <summary>A static field of the game as the next start reads it: the game loaded anew.</summary>
    public static object NextStart(string type, string field)
    {
        var next = new System.Runtime.Loader.AssemblyLoadContext("next start", true);
        return next.LoadFromAssemblyPath(typeof(Data).Assembly.Location).GetType(type).GetField(field).GetValue(null);
    }

    public static GameObject Spawn(GameObject prefab, float x, float y, float angle = 0f) =>
        (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.Euler(0f, 0f, angle));

    /// <summary>An object with a trigger box and a tag, as the hero's weapons and the roads are.</summary>
    public static GameObject Hitter(string tag, Vector3 at)
    {
        var go = new GameObject(tag) { tag = tag };
        go.transform.position = at;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    /// <summary>The chao form, kept: the transfigure gauge is not full, so TutChao does not end it.</summary>
    public static void Chao()
    {
        Data.isUpChao = true;
        Data.transFigure.transFigreImage.fillAmount = 0.5f;
    }

    /// <summary>The special skill in use: its gauge emptied, refilling.</summary>
    public static void Special()
    {
        Data.isSpecialSkill = true;
        Data.special.specialImage.fillAmount = 0f;
    }

    /// <summary>Runs frames until the condition holds; fails past the time given.</summary>
    public static void RunUntil(System.Func<bool> done, float seconds)
    {
        for (float t = 0f; !done(); t += 1f / 60f)
        {
            Assert.True(t < seconds, "not within " + seconds + " s");
            Engine.Frame(1f / 60f);
        }
    }

    public static float Angle(Vector3 d)
    {
        float a = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
        return a < 0f ? a + 360f : a;
    }

    public static float Distance(Vector3 a, Vector3 b) => (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

    /// <summary>A field of the named script on the object.</summary>
    public static T Field<T>(GameObject go, string script, string field)
    {
        object c = go.GetComponents<MonoBehaviour>().First(m => m.GetType().Name == script);
        return (T)c.GetType().GetField(field).GetValue(c);
    }

    public static int Count(string name) => Engine.Objects.Count(g => g.name == name);

    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);

    /// <summary>The sounds started from now on, by name.</summary>
    public static System.Collections.Generic.List<SoundS> Sounds(Level level)
    {
        var heard = new System.Collections.Generic.List<SoundS>();
        AudioSource[] sources = level.sound.GetComponents<AudioSource>();
        AudioSource.Played += s => { int i = System.Array.IndexOf(sources, s); if (i >= 0) heard.Add((SoundS)i); };
        return heard;
    }
}
