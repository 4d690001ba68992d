/*
 * Tints every vertex of the mesh with one shared color each frame. Red, green and blue are
 * absolute sines of level time at rates 1, 0.45 and 1.2. They are shifted by a third of the
 * object's distance from the origin, so copies placed apart cycle out of step.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour {

    private Mesh mesh;
    private Color[] meshColors;


    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        // The array is sized once from the vertex count, and Update refills and reassigns it each
        // frame.
        meshColors = new Color[mesh.vertices.Length];
    }


    void Update()
    {
        float positionOffset = transform.position.magnitude / 3;
        float r = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad + positionOffset));
        float g = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 0.45f + positionOffset));
        float b = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 1.2f + positionOffset));
        Color newColor = new Color(r, g, b);

        for (int i = 0; i < meshColors.Length; i++)
        {
            meshColors[i] = newColor;
        }

        mesh.colors = meshColors;
	}
}
