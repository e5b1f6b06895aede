/*
 * Every frame, scales the mesh's vertices uniformly by 1.35. The scaling starts from a copy of the
 * vertices captured on the first Update, so the scale does not compound. Bounds are recalculated
 * each frame, and normals only when recalculateNormals is set.
 */
using UnityEngine;

public class MeshCustom : MonoBehaviour
{
    private bool recalculateNormals;
    private Vector3[] baseVertices;
    private float scale = 1.35f;

    private void Update()
    {
        // MeshFilter.mesh gives this object its own mesh instance, so the shared asset is not
        // changed.
        var mesh = GetComponent<MeshFilter>().mesh;

        // Captured once, so every later frame scales the original shape rather than the last
        // result.
        if (this.baseVertices == null)
            this.baseVertices = mesh.vertices;

        var vertices = new Vector3[this.baseVertices.Length];
        for (var i = 0; i < vertices.Length; i++)
        {
            var vertex = this.baseVertices[i];
            vertex.x *= scale;
            vertex.y *= scale;
            vertex.z *= scale;

            vertices[i] = vertex;
        }
        mesh.vertices = vertices;

        if (this.recalculateNormals)
            mesh.RecalculateNormals();

        mesh.RecalculateBounds();
    }
}
