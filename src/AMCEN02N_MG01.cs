using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Gestisce il minigioco di Bookmann Marouk
///
/// * Mescola 12 pulsanti divisi in due gruppi da 6, ognuno con colore e simbolo propri
/// * Bisogna cliccare in sequenza i due pulsanti dei due gruppi che hanno lo stesso indice
/// * Il pulsante cliccato diventa nero; un errore rimescola tutti i pulsanti.
/// </summary>
public class AMCEN02N_MG01 : MonoBehaviour
{
    public List<tk2dSprite> ButtonsList;
    private tk2dSprite currentSelectedSprite;
    private ButtonColor[] Colori01 = new ButtonColor[6];
    private ButtonColor[] Colori02 = new ButtonColor[6];
    /// <summary>
    /// 255 means no button is selected; GetArrayIndex also returns 255 when the sprite is not
    /// found.
    /// </summary>
    private int currentSelectedButton = 255; // il numero 255 è usato per capire che nessun pulsante è selezionato.
    private int victoryCounter = 6;
    private bool isIndex0Done = true;
    private bool isIndex1Done = false;
    private bool isIndex2Done = false;
    private bool isIndex3Done = false;
    private bool isIndex4Done = false;
    private bool isIndex5Done = false;
    private bool isShuffling = false;

    public GameObject rotator;

    // Use this for initialization
public void Start ()
    {
        InputManager.currentLayer.value = LayerMask.NameToLayer("MG");

        InputManager.Mouse0DownAttach(OnClick);
        InputManager.MouseOverAttach(OnOver);

        ResetAllButtons();
    }

    //-----------------------------------------------------------------
    //using this to find the same type of button on the other column
    //-----------------------------------------------------------------
    public int GetArrayIndex(tk2dSprite sprite)
    {
        for (int i = 0; i < 6; i++)
        {
            if(Colori01[i]._button == sprite)
            {
                return i;
            }
            if(Colori02[i]._button == sprite)
            {
                return i;
            }
        }
        return 255;
    }

    //-----------------------------------------------------------------
    //using this to get the button
    //-----------------------------------------------------------------
    public ButtonColor GetButton(tk2dSprite sprite)
    {
        for (int i = 0; i < 6; i++)
        {
            if(Colori01[i]._button == sprite)
            {
                return Colori01[i];
            }
            if(Colori02[i]._button == sprite)
            {
                return Colori02[i];
            }
        }

        return new ButtonColor();
    }
        
    // Update is called once per frame
    public void Update ()
    {
        if(victoryCounter == 0)
            rotator.transform.Rotate(0,0, 60 * Time.deltaTime);
    }

    void OnDestroy()
    {
        InputManager.Mouse0DownDetach(OnClick);
        InputManager.MouseOverDetach(OnOver);
    }

    /// <summary>
    /// Randomizzo gli sprite dei pulsanti. Assegno ad ognuno di essi un colore.
    /// </summary>
    private void ShuffleButtons()
    {
        // create some instance of the Random class.  In this case, i've
        // chosen to make use of the default constructor which will,
        // by default, seed the random number generator with a value
        // that is based on the current time.
        System.Random rnd = new System.Random();
        
        // Shuffling by random keys only changes which sprite gets which colour and symbol; the
        // first six sprites form group 1 and the last six form group 2.
        ButtonsList = ButtonsList.OrderBy(x => rnd.Next()).ToList();
        //COLORE BOTTONE 1
        Colori01[0]._color = new Color32(255, 0, 0, 125); //rosso
        ButtonsList[0].transform.Find("ButtonSymbol").GetComponent<tk2dSprite>().SetSprite("AMCEN02N_MG01_SYMBOL01");
        Colori01[0]._button = ButtonsList[0];

        Colori01[1]._color = new Color32(208, 32, 144, 125); //viola
        ButtonsList[1].transform.Find("ButtonSymbol").GetComponent<tk2dSprite>().SetSprite("AMCEN02N_MG01_SYMBOL02");
        Colori01[1]._button = ButtonsList[1];

        Colori01[2]._color = new Color32(126, 53, 126, 125); //violaZ
        ButtonsList[2].transform.Find("ButtonSymbol").GetComponent<tk2dSprite>().SetSprite("AMCEN02N_MG01_SYMBOL03");
        Colori01[2]._button = ButtonsList[2];

        Colori01[3]._color = new Color32(90, 0, 255, 125); //blu
        ButtonsList[3].transform.Find("ButtonSymbol").GetComponent<tk2dSprite>().SetSprite("AMCEN02N_MG01_SYMBOL04");
        Colori01[3]._button = ButtonsList[3];

        Colori01[4]._color = new Color32(40, 40, 255, 125); // blu forte
        ButtonsList[4].transform.Find("ButtonSymbol").GetComponent<tk2dSprite>().SetSprite("AMCEN02N_MG01_SYMBOL05");
        Colori01[4]._button = ButtonsList[4];

        Colori01[5]._color = new Color32(64, 224, 208, 125); // turchese
        ButtonsList[5].transform.Find("ButtonSymbol").GetComponent<tk2dSprite>().SetSprite("AMCEN02N_MG01_SYMBOL06");
        Colori01[5]._button = ButtonsList[5];

        Colori02[0]._color = new Color32(0, 255, 0, 125); //verde
        ButtonsList[6].transform.Find("ButtonSymbol").GetComponent<tk2dSprite>().SetSprite("AMCEN02N_MG01_SYMBOL11");
        Colori02[0]._button = ButtonsList[6];

        Colori02[1]._color = new Color32(173, 255, 47, 125); // verdeChiaro
        ButtonsList[7].transform.Find("ButtonSymbol").GetComponent<tk2dSprite>().SetSprite("AMCEN02N_MG01_SYMBOL12");
        Colori02[1]._button = ButtonsList[7];

        Colori02[2]._color = new Color32(255, 241, 82, 125);//Giallo
        ButtonsList[8].transform.Find("ButtonSymbol").GetComponent<tk2dSprite>().SetSprite("AMCEN02N_MG01_SYMBOL13");
        Colori02[2]._button = ButtonsList[8];

        Colori02[3]._color = new Color32(255, 204, 0, 125);
        ButtonsList[9].transform.Find("ButtonSymbol").GetComponent<tk2dSprite>().SetSprite("AMCEN02N_MG01_SYMBOL14");
        Colori02[3]._button = ButtonsList[9];

        Colori02[4]._color = new Color32(255, 153, 0, 125); // giallo scuro
        ButtonsList[10].transform.Find("ButtonSymbol").GetComponent<tk2dSprite>().SetSprite("AMCEN02N_MG01_SYMBOL15");
        Colori02[4]._button = ButtonsList[10];

        Colori02[5]._color = new Color32(255, 102, 0, 125); // arancio
        ButtonsList[11].transform.Find("ButtonSymbol").GetComponent<tk2dSprite>().SetSprite("AMCEN02N_MG01_SYMBOL16");
        Colori02[5]._button = ButtonsList[11];

        foreach (var item in Colori01)
        {
            item._button.color = item._color;
        }

        foreach (var item in Colori02)
        {
            item._button.color = item._color;
        }

    }

    /// <summary>
    /// Fa il reset di currentSelectedButton e currentSelectedSprite, riabilita i collider e rimescola i pulsanti
    /// </summary>
    private void ResetAllButtons()
    {
        currentSelectedSprite = null;
        currentSelectedButton = 255;
        // All colliders come back on, so the buttons already matched can be clicked again after a
        // reset.
        foreach (tk2dSprite sprite in ButtonsList) 
        {
            sprite.collider.enabled = true;
        }
        victoryCounter = 6;
        Ariel.Play ("computerTilt_sfx", Ariel.SoundType.SFX, this.gameObject.name);
        // Six reshuffles, 0.25 s apart, give a visible scramble; the last one sets the final
        // layout. Clicks are ignored until it ends.
        isShuffling = true;
        StartCoroutine("ShuffleCoroutine");
    }

    private IEnumerator ShuffleCoroutine()
    {
        ShuffleButtons();
        yield return new WaitForSeconds(0.25f);
        ShuffleButtons();
        yield return new WaitForSeconds(0.25f);
        ShuffleButtons();
        yield return new WaitForSeconds(0.25f);
        ShuffleButtons();
        yield return new WaitForSeconds(0.25f);
        ShuffleButtons();
        yield return new WaitForSeconds(0.25f);
        ShuffleButtons();
        yield return new WaitForSeconds(0.25f);
        isShuffling = false;
    }

    private void OnClick(InputEventArgs e)
    {
        if(e.hit_obj == null || !e.hit_obj.name.Contains("Button") || isShuffling)
               return;

        // First click of a pair: any button is accepted and it is disabled so it cannot match
        // itself.
        if(currentSelectedButton == 255 ) // se sono nella posizione zero accetto di tutto
        {
            int idx = GetArrayIndex( e.hit_obj.GetComponent<tk2dSprite>() );
            if(idx != 255)
            {
                currentSelectedButton = idx;
                currentSelectedSprite = e.hit_obj.GetComponent<tk2dSprite>();
                currentSelectedSprite.color = Color.black;
                currentSelectedSprite.collider.enabled = false;
                Ariel.Play ("mousePositivo_sfx", Ariel.SoundType.SFX, this.gameObject.name);
            }
        }

        else if ( currentSelectedButton == GetArrayIndex( e.hit_obj.GetComponent<tk2dSprite>() ) ) //se il bottone cliccato é quello giusto
        {
            currentSelectedButton = 255;
            currentSelectedSprite = e.hit_obj.GetComponent<tk2dSprite>();
            currentSelectedSprite.collider.enabled = false;
            currentSelectedSprite.color = Color.black;
            currentSelectedSprite = null;
            Ariel.Play ("loginOk_sfx", Ariel.SoundType.SFX, this.gameObject.name);
            victoryCounter --;
        }
        else
        {
            Ariel.Play ("mouseNegativo_sfx", Ariel.SoundType.SFX, this.gameObject.name);
            ResetAllButtons();
        }

        // Six matched pairs bring victoryCounter to zero; Update then spins the rotator.
        if (victoryCounter == 0)
        {
            Ariel.Play ("triggerMetal02_sfx", Ariel.SoundType.SFX, this.gameObject.name, true, false);
            LogicManager.MinigameSuccess();
        }
    }

    private void OnOver(MouseOverArgs e)
    {
    }
}

/// <summary>
/// A button and the colour it shows. A struct, so the array items are usable without new.
/// </summary>
public struct ButtonColor
{
    public Color _color;
    public tk2dSprite _button;
}
