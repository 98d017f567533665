using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out objects by their prefab's name, reusing the ones given back with PoolObject.
/// </summary>
public class ObjectPool : MonoBehaviour {

    public static ObjectPool instance;

    public GameObject[] objectPrefabs;

    Dictionary<string, List<GameObject>> pooledObjects = new Dictionary<string, List<GameObject>>();

    void Awake () {
        instance = this;
    }

    /// <summary>
    /// A pooled object of that type if there is one, else a new copy unless onlyPooled; null for an
    /// unknown type.
    /// </summary>
    public GameObject GetObjectForType(string objectType, bool onlyPooled)
    {
        foreach (GameObject prefab in objectPrefabs)
        {
            if (prefab.name != objectType)
            {
                continue;
            }
            List<GameObject> pooled;
            if (pooledObjects.TryGetValue(objectType, out pooled) && pooled.Count > 0)
            {
                GameObject pooledObject = pooled[0];
                pooled.RemoveAt(0);
                pooledObject.SetActive(true);
                return pooledObject;
            }
            if (onlyPooled)
            {
                return null;
            }
            GameObject newObject = Instantiate(prefab, transform.position, Quaternion.identity) as GameObject;
            newObject.name = prefab.name;
            return newObject;
        }
        return null;
    }

    public void PoolObject(GameObject obj)
    {
        obj.SetActive(false);
        if (!pooledObjects.ContainsKey(obj.name))
        {
            pooledObjects[obj.name] = new List<GameObject>();
        }
        pooledObjects[obj.name].Add(obj);
    }
}
