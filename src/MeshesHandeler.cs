/*
 * Gathers the shared mesh of every MeshFilter under each listed object, children included, and
 * merges them into one new Mesh on this object's own filter; Clear empties that filter.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws the meshes of the handed objects as one batch on its own MeshFilter.
/// </summary>
public class MeshesHandeler : MonoBehaviour
{
    MeshFilter Batch;

    void Awake()
    {
        // HandlePrefabs and Clear use this cached filter, so they need a MeshFilter on the same
        // object and Awake to have run.
        Batch = GetComponent<MeshFilter>();
    }

    public void HandlePrefabs(List<GameObject> list)
    {
        List<CombineInstance> Combine = new List<CombineInstance>();
        foreach (GameObject obj in list)
        {
            foreach (MeshFilter filter in obj.GetComponentsInChildren<MeshFilter>())
            {
                CombineInstance Instance = new CombineInstance();
                Instance.mesh = filter.sharedMesh;
                Combine.Add(Instance);
            }
        }

        Batch.sharedMesh = new Mesh();
        Batch.sharedMesh.CombineMeshes(Combine.ToArray());
    }

    public void Clear()
    {
        Batch.sharedMesh = null;
    }
}
