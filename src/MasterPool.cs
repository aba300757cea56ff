using System.Collections.Generic;
using UnityEngine;
using GlobalVars;

/// <summary>
/// Holds one prefab per PrefabTypes and hands out pooled instances of them. An object put away with
/// SetActive(false) is free to be handed out again.
/// </summary>
public class MasterPool : MonoBehaviour
{
    [System.Serializable]
    public class PoolPrefab
    {
        public PrefabTypes Type;
        public GameObject Prefab;
    }

    [SerializeField] List<PoolPrefab> Prefabs = new List<PoolPrefab>();

    static MasterPool Instance;
    Dictionary<PrefabTypes, List<GameObject>> Pool = new Dictionary<PrefabTypes, List<GameObject>>();

    void Awake()
    {
        Instance = this;
    }

    public static GameObject Get(PrefabTypes type)
    {
        return Get(type, null);
    }

    /// <summary>
    /// Returns an active instance: a put-away one is reused, else the prefab is instantiated
    /// (under parent when given).
    /// </summary>
    public static GameObject Get(PrefabTypes type, Transform parent)
    {
        if (!Instance.Pool.ContainsKey(type))
        {
            Instance.Pool.Add(type, new List<GameObject>());
        }

        foreach (GameObject obj in Instance.Pool[type])
        {
            if (!obj.activeSelf)
            {
                obj.SetActive(true);
                return obj;
            }
        }

        GameObject Prefab = Instance.Prefabs.Find(p => p.Type == type).Prefab;
        GameObject NewObj = parent == null ? Instantiate(Prefab) : Instantiate(Prefab, parent);
        Instance.Pool[type].Add(NewObj);
        return NewObj;
    }
}
