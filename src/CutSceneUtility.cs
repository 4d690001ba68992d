using System.Collections.Generic;
using UnityEngine;

public class CutSceneUtility
{
    /// <summary>
    /// Maximum characters per subtitle row; PlayFullDialogue replaces it with a value picked by
    /// aspect ratio.
    /// </summary>
    private int MAXRAWLENGHT = 60;
    /// <summary>
    /// Indexed by (int)HOEngine.currentAspectRatio, so the enum must have at most 6 values in this
    /// order.
    /// </summary>
    private int[] rawLenghtArray = new int[6] { 60, 57, 55, 50, 42, 38 };
    public List<fraseDialogo> tempDialogo;
    public Dictionary<string, GameObject> currentChars;
    private string currentChar;

    /// <summary>
    /// Despite the name, this is not recursive. It moves words into a row until the row would reach
    /// MAXRAWLENGHT, then returns the leftover text; the caller loops on that. A first word longer
    /// than a row takes the row alone.
    /// </summary>
    private string RecursivelySplitDialogue(fraseDialogo f)
    {
        // Scegli lo split su uno spazio naturale
        string[] splittedString = f.frase.Split(' ');
        // Crea il nuovo dialogo
        fraseDialogo dialogo = new fraseDialogo();
        dialogo.audio = f.audio;
        dialogo.character = f.character;
        dialogo.frase = string.Empty;
        dialogo.id = f.id;
        dialogo.pos = f.pos;
        dialogo.show = f.show;

        // Crea il nuovo dialogo di scarto
        fraseDialogo restDialogo = new fraseDialogo();
        dialogo.frase = string.Empty;
        restDialogo.frase = string.Empty;

        // Split della nuova frase nella vecchia
        bool hitMaxRaw = false;
        for (int i = 0; i < splittedString.Length; i++)
        {
            // Assegna il dialogo all'una o all'altra stringa
            if (!hitMaxRaw && (dialogo.frase == string.Empty || dialogo.frase.Length + splittedString[i].Length < MAXRAWLENGHT))
            {
                dialogo.frase += splittedString[i] + " ";
            }
            else
            {
                hitMaxRaw = true;
                restDialogo.frase += splittedString[i] + " ";
            }
        }

        // Aggiungi in lista temporanea
        tempDialogo.Add(dialogo);

        // The rest keeps a trailing space, which counts toward the caller's length check.
        return restDialogo.frase;
    }
    /// <summary>
    /// Spawns one portrait per distinct shown character, splits long lines into rows, and adds fade
    /// and dialogue states that start at time. Returns the dialogue's length, which callers add to
    /// their clock.
    /// </summary>
    public float PlayFullDialogue(float time, List<fraseDialogo> currentDialogo, List<CutSceneState> ListaStati)
    {
        // Inizializza la lista dei character e il character corrente
        currentChars = new Dictionary<string, GameObject>();
        currentChar = null;
        Vector3 currentVector = Vector3.zero;

        // Spawna i character
        foreach (fraseDialogo f in currentDialogo)
        {            
            // The dictionary is keyed by character, so a character is spawned once even with many
            // lines; if the first line has an unknown pos, the last position is reused.
            if (!currentChars.ContainsKey(f.character) && f.show)
            {
                GameObject currentPrefab = Resources.Load("Prefabs/Characters/char_" + f.character) as GameObject;
                if (f.pos == "left")
                {
                    currentVector = (GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.125f, 0.4f, 5f)));
                }
                else if (f.pos == "right")
                {
                    currentVector = (GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.875f, 0.35f, 5f)));
                }
                else if (f.pos == "midright")
                {
                    currentVector = (GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.575f, 0.35f, 5f)));
                }
                else if (f.pos == "midrighthigh")
                {
                    currentVector = (GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.575f, 0.45f, 5f)));
                }
                else if (f.pos == "mid")
                {
                    currentVector = (GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.4f, 0.45f, 5f)));
                }
                else if (f.pos == "midleft")
                {
                    currentVector = (GameObject.Find("_GUI_camera").camera.ViewportToWorldPoint(new Vector3(0.275f, 0.35f, 5f)));
                }
                // Istanzia
                currentChars[f.character] = GameObject.Instantiate(currentPrefab, currentVector, Quaternion.identity) as GameObject;
            }
        }



        tempDialogo = new List<fraseDialogo>();
        // The row limit is chosen per aspect ratio; narrower screens get shorter rows, from 60
        // down to 38.
        MAXRAWLENGHT = rawLenghtArray[(int)HOEngine.currentAspectRatio];

        // Splitta le frasi troppo lunghe
        foreach (fraseDialogo dialogo in currentDialogo)
        {
            // Trimma la frase
            dialogo.frase = dialogo.frase.Trim();
            // Splitta le frasi
            while (dialogo.frase.Length > MAXRAWLENGHT)
            {
                // Each pass adds one row to tempDialogo and leaves the remainder, which is added
                // after the loop ends, so the rows come out in reading order.
                dialogo.frase = RecursivelySplitDialogue(dialogo);
            }
            tempDialogo.Add(dialogo);
        }

        float currentTime = time;
        currentDialogo = tempDialogo;
        fraseDialogo old = null;
        // Riempi la lista degli states di questi dialoghi modificati
        foreach (fraseDialogo currFrase in currentDialogo)
        {
            // Se c'era un dialogo precedente non anonimo (necessita fade)
            if (old != null && old.show && old.character != currFrase.character)
            {
                // Fades by the clone name Instantiate gives; if a character's name changes in the
                // prefab, this Find fails.
                ListaStati.Add(new CutSceneState_fadeObj("char_" + old.character + "(Clone)", currentTime, 1.0f, true, false));
            }
            // Se il dialogo corrente non necessita fade, ma fadeIn
            if (currFrase.show && (old == null || old.character != currFrase.character))
            {
                ListaStati.Add(new CutSceneState_fadeObj("char_" + currFrase.character + "(Clone)", currentTime, 1.0f, false, false));
            }
            ListaStati.Add(new CutSceneState_dialogue(string.Empty, currentTime, 5f, currFrase.frase, currFrase.id));
            // Controlla la somma delle lunghezze con questo id
            int matches = 0;
            foreach (fraseDialogo f in currentDialogo)
            {
                if (f.id == currFrase.id)
                {
                    matches++;
                }
            }
            // All rows of a split line share its id, so the line's audio length is divided evenly
            // between them. For example, an 8 s line split into 2 rows gives each row 4 s.
            currentTime += (Ariel.DialogueLength(currFrase.id)/matches);
            // Aggiorna il dialogo precedente
            old = currFrase;
        }
        return currentTime - time;
    }
}
