/*
 * Makes each mesh vertex bob between 0 and its own random peak. Start gives every vertex a peak
 * within range, and Update rewrites each y from time while keeping x and z.
 */
using UnityEngine;

public class FacetedWater : MonoBehaviour
{
    public Vector2 range = new Vector2(0.1f, 1);
    public float speed = 1;
    private float[] randomTimes;
    private Mesh mesh;

    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        // One peak per vertex, so the vertex count must not grow after Start.
        randomTimes = new float[mesh.vertices.Length];
        for (int i = 0; i < mesh.vertices.Length; i++)
        {
            randomTimes[i] = Random.Range(range.x, range.y);
        }
    }
    void Update()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        for (int i = 0; i < vertices.Length; i++)
        {
            // Example: with speed 1 and a peak of 0.5, at time 0.75 the height is 0.25 and
            // falling.
            vertices[i].y = Mathf.PingPong(Time.time * speed, randomTimes[i]);
        }
        mesh.vertices = vertices;
    }
}
