/*
 * Merges the meshes of child MeshFilters into a new mesh on this object's own MeshFilter and
 * removes the children's filters and renderers. It can also copy a child's material onto its own
 * renderer. Both methods can be run from the component's context menu.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[AddComponentMenu("UrbanReignSystem/Optimizations/CombineMeshes")]
public class CombineMeshes : MonoBehaviour
{
    [ContextMenu("combie")]
    void Awake()
    {

        Quaternion oldRot = transform.rotation;

        transform.position = transform.TransformPoint(Vector3.zero);

        MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
        MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
        // The arrays are one shorter than filters because index 0 is left out of the merge.
        CombineInstance[] combine = new CombineInstance[filters.Length - 1];
        Vector3[] positions = new Vector3[filters.Length-1];

        int i = 1;
        while (i < filters.Length)
        {
            combine[i - 1].mesh = filters[i].sharedMesh;
            // World matrices are used, so the merged vertices are stored in world coordinates.
            combine[i - 1].transform = filters[i].transform.localToWorldMatrix;
            positions[i-1] = filters[i].transform.position;


            // Destroy is deferred to the end of the frame, so the filters can still be read below.
            Destroy(filters[i]);
            Destroy(renderers[i]);

            i++;
        }


        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);

        // Inverse-transforming the object's own position gives zero, so the object moves to the
        // world origin.
        transform.position = transform.InverseTransformPoint( transform.position);

        // The rotation still equals oldRot here, so this sets it to identity. With the origin
        // above, the world-space vertices appear where the children were, assuming unit scale.
        transform.rotation = oldRot * Quaternion.Inverse(transform.rotation);

        int j = 1;
        while (j < filters.Length)
        {
            // Moving the parent dragged its children, so each child is put back at the world
            // position recorded before the merge.
            filters[j].transform.position = positions[j-1];
            j++;
        }

    }

    [ContextMenu("GetChildMaterial")]
    void GetChildMaterial()
    {
        MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
        MeshRenderer ownRenderer = GetComponent<MeshRenderer>();
        if (renderers.Length > 1)
        {
            // Index 1 is the first renderer after the one at index 0, and the guard skips the copy
            // when there is no such renderer.
            ownRenderer.material = renderers[1].sharedMaterial;
            print("添加完毕");
        }
    }
}
