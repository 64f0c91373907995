/*
 * Loads a prefab by folder and name and instantiates it.
 */
using System;
using UnityEngine;

/// <summary>
/// Instantiates the prefab registered under "collection/name" in Resources.
/// </summary>
public class ResourcesManager : MonoBehaviour
{
    public static ResourcesManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public GameObject Instantiate(ResourcesCollection collection, Enum resource)
    {
        // The path is the two enum names joined by "/". Resources.Load is cast to GameObject, so
        // the resource at that path must be a GameObject.
        return UnityEngine.Object.Instantiate((GameObject)Resources.Load(collection + "/" + resource));
    }

    public T Instantiate<T>(ResourcesCollection collection, Enum resource) where T : Component
    {
        // Returns null when the new instance lacks a T.
        return Instantiate(collection, resource).GetComponent<T>();
    }
}
