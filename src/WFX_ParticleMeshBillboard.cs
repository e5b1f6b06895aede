/*
 * Keeps a particle mesh facing the camera by rewriting its vertices before each render. Awake
 * clones the renderer's mesh and keeps its original vertices, and OnWillRenderObject rotates those
 * originals to the camera's orientation and writes them back into the clone.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour
{
    Mesh mesh;
    Vector3[] vertices;
    Vector3[] rvertices;

    void Awake()
    {
        // Working on a clone means the vertex edits change only this renderer's copy, not the
        // shared mesh asset.
        mesh = (Mesh)Mesh.Instantiate(GetComponent<ParticleSystemRenderer>().mesh);
        GetComponent<ParticleSystemRenderer>().mesh = mesh;
        vertices = new Vector3[mesh.vertices.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = mesh.vertices[i];
        }
        rvertices = new Vector3[vertices.Length];
    }

    void OnWillRenderObject()
    {
        if (mesh == null || Camera.current == null)
            return;

        Quaternion r = Quaternion.LookRotation(Camera.current.transform.forward, Camera.current.transform.up);
        Quaternion ri = Quaternion.Inverse(transform.rotation);

        for (int i = 0; i < rvertices.Length; i++)
        {
            rvertices[i] = r * vertices[i];
            // Applying the inverse of the object's own rotation cancels the transform's rotation,
            // so in world space the vertices end up aligned with the camera.
            rvertices[i] = ri * rvertices[i];
        }

        mesh.vertices = rvertices;
    }
}
