using UnityEngine;

public class ColorChangerVertex : MonoBehaviour {

    private Mesh mesh;
    private Color[] meshColors;

    // Use this for initialization
    void Start()
    {
        //cambio il colore dell'albero
        mesh = GetComponent<MeshFilter>().mesh;
        // Sized to the vertex count, because mesh.colors rejects an array of any other length.
        meshColors = new Color[mesh.vertices.Length];



    }

    // Update is called once per frame
    void Update()
    {


        for (int i = 0; i < meshColors.Length; i++)
        {
            //se creo cambiamento in base alla posizione
            float positionOffset = mesh.vertices[i].magnitude;
            float r = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad + positionOffset));
            float g = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 0.45f + positionOffset));
            float b = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 1.2f + positionOffset));
            Color newColor = new Color(r, g, b);
            meshColors[i] = newColor;


        }

        mesh.colors = meshColors;
    }
}
