using UnityEngine;

/// <summary>
/// Globe puzzle: cities must be clicked in array order; success comes after the last city's name
/// finishes typing.
/// </summary>
public class AMOCT10_MG01 : MonoBehaviour
{
    public Transform cloudsSphere;
    public Transform globalSphere;
    public Transform lineSphere;

    public Transform halo;
    public Light directionalLight;

    public Shader mobileShader;

    public AMOCT10_MG01City[] cities;
    // Keeps track of which city will be visited next
    public int cityIndex;

    private AMOCT10_MG01City currentCity;
    private AMOCT10_MG01City lastCity;

    // Text in 3d alla terra
    public TextMesh cityText;
    // Testo in label sopra la terra
    public TextMesh lastCityText;

    private int cityTextCharCount;
    private float cityTextCharFreq;

    // Used for roundabout motion
    private Vector3 _lastMousePosition;
    private float speed;

    private bool successdone;

    private void Start()
    {
        // Initialize all cities on the global sphere
        foreach (AMOCT10_MG01City city in this.cities)
        {
            city.Init();
        }

        // Update the values
        this.Sync();
        this.Inc();
        this.Sync();

		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
        InputManager.Mouse0DownAttach(hClick);
    }

    private void Update()
    {
        // Clouds move automatically
        this.cloudsSphere.Rotate(0, -5.0f * Time.deltaTime, 0);

        // Make it roundabout, slow down over time
        this.globalSphere.Rotate(0, this.speed * Time.deltaTime, 0);

        // Animate the halo and make the light flicker
        this.halo.transform.localScale = Vector3.one  * ( 69.17158f + Mathf.Cos(Time.time * 4) * 1.00f);
        this.directionalLight.intensity = 1.67f + Mathf.Sin(Time.time * 100.00f) * Mathf.Abs(Mathf.Cos(Time.time) * 0.2f);

        // Cities animate on their own
        foreach (AMOCT10_MG01City city in this.cities)
        {
            city.Update();
        }

        if (Input.GetMouseButtonDown(0))
        {
            this._lastMousePosition = Input.mousePosition;
        }

        if (Input.GetMouseButton(0))
        {
            // Horizontal drag adds to spin speed; the Lerp below then decays it to zero over time.
            this.speed += this._lastMousePosition.x - Input.mousePosition.x;
        }

        this.speed = Mathf.Lerp(this.speed, 0, 2.0f * Time.deltaTime);
        // Updated every frame so each frame adds only that frame's drag delta.
        this._lastMousePosition = Input.mousePosition;

        if (InputManager.hits != null && InputManager.hits.Length > 0)
        {
            Vector3 hitPosition = InputManager.hits[0].point;
            this.lineSphere.LookAt(hitPosition);
            this.lineSphere.Rotate(0, 45, 0);
        }

        if (this.lastCity != null)
        {
            // Animate the text, moving with the last visited city
            this.lastCityText.transform.position = this.lastCity.transform.position + (this.lastCity.transform.position - this.lastCity.transform.parent.position).normalized * 0.25f;
            if (this.lastCityText.text != this.lastCity.textID)
            {
                this.lastCityText.text = this.lastCity.textID;
            }
        }

        // Check how many chars have passed
        this.cityTextCharFreq += Time.deltaTime;
        // The city name is typed one character every 0.25 seconds.
        if (this.cityTextCharFreq < 0.25f) return;
        this.cityTextCharFreq = 0;

        // Update city 3d text
        if (this.cityText.text != this.currentCity.textID)
        {
            // Once the name is complete the texts match and indexing stops, which keeps
            // cityTextCharCount in bounds.
            this.cityText.text += string.Empty + this.currentCity.textID[this.cityTextCharCount];
            this.cityTextCharCount++;
        }
        // Game over
        else if (this.cityIndex >= this.cities.Length && !successdone)
        {
            this.successdone = true;
            LogicManager.MinigameSuccess();
        }
    }

    // Cleanup
    private void OnDestroy()
    {
        InputManager.Mouse0DownDetach(hClick);
    }

    private void OnGUI()
    {
        if (lastCity == null) return;
        if (this.lastCityText == null) return;

        // Draw a line from last city to the text
        Vector2 pos = Camera.main.WorldToScreenPoint(this.lastCityText.transform.position);
        pos.y = Screen.height - pos.y;

        // The line is drawn only when the last city's z is negative.
        if (this.lastCity.z < 0)
        {
            Drawing.DrawBezierLine(this.lastCity.pos2D, this.lastCity.pos2D + Vector2.right * 100, pos, pos - Vector2.right * 100, Color.red, 1.0f, true, 10);
        }
    }

    private void Sync()
    {
        // Past the final city, currentCity and the text are left as they were.
        if (this.cityIndex >= this.cities.Length) return;

        this.currentCity = this.cities[this.cityIndex];
        this.cityText.text = string.Empty;
        this.cityTextCharCount = 0;
        this.cityTextCharFreq = 0.0f;
    }

    private void Inc()
    {
        this.lastCity = this.currentCity;
        this.currentCity.TurnOn();
        this.cityIndex++;
    }

    public void hClick(InputEventArgs e)
    {
        if (e.hit_obj == null)
            return;

        // Check if user clicked on the next city
        if (e.hit_obj == this.currentCity.transform.gameObject)
        {
            this.Inc();
            this.Sync();
        }
    }
}
