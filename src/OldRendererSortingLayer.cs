/*
 * In Awake, copies one sorting layer name and order onto every mesh renderer and particle renderer
 * found on this object and its children, so they draw in the chosen 2D sorting layer.
 */
using UnityEngine;

public class OldRendererSortingLayer : MonoBehaviour {
	
	public string sortingLayerName;
    public int sortingOrder;

    void Awake()
    {
        MeshRenderer[] allMeshRenderers = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in allMeshRenderers)
        {
            mr.sortingLayerName = sortingLayerName;
            mr.sortingOrder = sortingOrder;
        }
        ParticleSystemRenderer[] particleRenderers = GetComponentsInChildren<ParticleSystemRenderer>();
        foreach (ParticleSystemRenderer p in particleRenderers)
        {
            p.sortingOrder = sortingOrder;
            p.sortingLayerName = sortingLayerName;
        }
    }
}
