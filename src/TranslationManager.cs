using System;
using System.Collections.Generic;

using UnityEngine;

using Hayate;
using Hayate.Scripting;

using Action = Hayate.Action;

public class TranslationManager:MonoBehaviour{
    public static TranslationManager _instance;

	// ************ Proprieta' ***************
	public static Dictionary<string, string> NamesList;
    public static Dictionary<string, string> InterfaceList;




	// ************ Metodi privati ***************

	private void Awake(){
        // Inizializzo l'istanza di TranslationManager
        _instance = this;
	}
	
	private void Start(){
			
	}



	
	// ************ Metodi pubblici ***************

	public static string GetTranslatedName(string id) {
        // Se l'id non esiste, restituisco una stringa di errore
        if (NamesList.ContainsKey(id)) {
            return NamesList[id];
        }
        else {
            // Missing ids give a visible placeholder instead of an exception.
            return "Missing translation!";
        }
    }

    public static string GetTranslatedInterfaceName(string id) {
        // Se l'id non esiste, restituisco una stringa di errore
        if (InterfaceList.ContainsKey(id)) {
            return InterfaceList[id];
        }
        else {
            return "Missing translation!";
        }
    }
}
