/*
 * Pools prefab instances so they can be reused instead of created each time. ObjectBuffer.Awake
 * builds a parent per named Buffers group and calls Init on each Buffer, which fills a fixed array
 * of inactive copies. InstantiateObject, a static method, takes an object from the pool, places it
 * and activates it. DestroyBufferObject deactivates pooled objects but destroys extras. When every
 * copy is in use, GetGameObject makes a new one named "CanDestroy", which is how
 * DestroyBufferObject tells extras apart.
 */
using System;
using UnityEngine;

[Serializable]
public class Buffers
{
    public String name;
    public Buffer[] buffer;
}
[Serializable]
public class Buffer
{
    public GameObject prefab;
    [HideInInspector]
    public Transform bufferParent;
    public int bufferSize;

    GameObject objParent;
    GameObject[] objects;
    GameObject obj;
    int index;
    public void Init()
    {
        objects = new GameObject[bufferSize];
        objParent = new GameObject(prefab.name);
        objParent.transform.parent = bufferParent;
        for (int i = 0; i < bufferSize; i++)
        {
            objects[i] = GameObject.Instantiate(prefab) as GameObject;
            objects[i].transform.parent = objParent.transform;
            objects[i].SetActiveRecursively(false);
        }
    }
    public GameObject GetGameObject()
    {
        for (int i = 0; i < bufferSize; i++)
        {
            obj = objects[index];
            // index moves on even when a free slot is found, so the next search starts after the
            // slot just given out; with size 3 and index 1, if slot 1 is active and slot 2 is
            // free, slot 2 is returned and index becomes 0.
            index = (index + 1) % bufferSize;
            if (!obj.active)
                break;
        }
        // With bufferSize 0 the loop never runs, so obj keeps its earlier value; on the first call
        // it is null and an extra is created.
        if (obj == null)
        {
            obj = GameObject.Instantiate(prefab) as GameObject;
            obj.SetActiveRecursively(false);
            obj.name = "CanDestroy";
            obj.transform.parent = objParent.transform;
            return obj;
        }
        if (obj.active)
        {
            obj = GameObject.Instantiate(prefab) as GameObject;
            obj.SetActiveRecursively(false);
            obj.name = "CanDestroy";
            obj.transform.parent = objParent.transform;
            return obj;
        }
        return obj;

    }
}

public class ObjectBuffer : MonoBehaviour
{

    public Buffers[] buffer;

    static ObjectBuffer objectBuffer;

    // Use this for initialization
    void Awake()
    {
        // The static instance is set here, so InstantiateObject and the pool work only after this
        // Awake has run.
        objectBuffer = this;
        for (int i = 0; i < buffer.Length; i++)
        {
            GameObject parent = new GameObject(buffer[i].name);
            parent.transform.parent = transform;
            for (int j = 0; j < buffer[i].buffer.Length; j++)
            {
                // The parent must be set before Init, because Init places the pool's holder object
                // under it.
                buffer[i].buffer[j].bufferParent = parent.transform;
                buffer[i].buffer[j].Init();
            }
        }

    }

    public static GameObject InstantiateObject(int bufferIndex, int objectIndex, Vector3 pos, Quaternion mRotation)
    {
        if (objectIndex >= objectBuffer.buffer[bufferIndex].buffer.Length)
            print(objectIndex);
        GameObject obj = objectBuffer.buffer[bufferIndex].buffer[objectIndex].GetGameObject();
        obj.transform.position = pos;
        obj.transform.rotation = mRotation;
        // Objects come out active; they go back to the pool only through DestroyBufferObject.
        obj.SetActiveRecursively(true);
        return obj;
    }

    public static void DestroyBufferObject(GameObject obj)
    {
        
        if (obj.name == "CanDestroy")
        {

            GameObject.Destroy(obj);

        }
        else
        {
            

            obj.SetActiveRecursively(false);
        }
            

    }


}
