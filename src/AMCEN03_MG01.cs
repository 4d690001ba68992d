using UnityEngine;

/// <summary>
/// Minigame with input handlers attached and no game logic.
/// </summary>
public class AMCEN03_MG01 : MonoBehaviour
{

    // Use this for initialization
    public void Start ()
    {
        InputManager.currentLayer.value = LayerMask.NameToLayer("MG");

        InputManager.Mouse0DownAttach(OnClick);
        InputManager.MouseOverAttach(OnOver);
    }

    // Update is called once per frame
    public void Update ()
    {
        
    }

    /// <summary>
    /// Importante per disattivare gestori sull'evento
    /// </summary>
    void OnDestroy()
    {
        InputManager.Mouse0DownDetach(OnClick);
        InputManager.MouseOverDetach(OnOver);
    }
    
    /// <summary>
    /// Esempio di controllo su evento del genere click
    /// </summary>
    /// <param name="e">Evento di tipo InputEventArgs specializzato in click.</param>
    private void OnClick(InputEventArgs e)
    {

    }

    /// <summary>
    /// Esempio di controllo su evento del genere over su un pulsante
    /// </summary>
    /// <param name="e">Evento di tipo MouseOverArgs specializzato in over su un oggetto.</param>
    private void OnOver(MouseOverArgs e)
    {

    }
}
