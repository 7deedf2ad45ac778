// Replacement for NGUI's NGUITools: the helpers the game's scripts call (children, activity, sound).
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    public static void Destroy(Object obj)
    {
        if (obj != null) Object.Destroy(obj);
    }

    public static int RandomRange(int min, int max)
    {
        if (min >= max) return min;
        return Random.Range(min, max + 1);
    }

    public static void PlaySound(AudioClip clip)
    {
        // This stub only adds "sound " and the clip's name to Engine.Log and plays nothing, unlike
        // NGUI, which plays the clip through an AudioSource.
        if (clip != null) Engine.Log.Add("sound " + clip.name);
    }
}
