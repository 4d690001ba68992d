using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using UnityEngine;

using Hayate;
using Hayate.Scripting;

using Action = Hayate.Action;

public abstract class Utility {
	
	// **************** Proprietà *********************
	public static System.Random random = new System.Random();
	
	public static DestroyDelegate DestroyObject;
	public static InstantiateDelegate Instantiate;
	
	public static RaycastHit[] hits;
	public static int lastRaycastHitIdx; //indice in hits del risultato del controllo RaycastHit
	
	public static List<GameObject> draggableObjects = new List<GameObject>();
	private static bool dragging = false;
	private static GameObject dragDummy;
	private static SpringJoint dragSpring;

	// ************** Funzioni pubbliche ***************
	
	public static float CalcDistance(Vector3 a, Vector3 b) {
		// Calcola la distanza fra due punti nello spazio tramite la formula sqrt (( x2 - x1 )2 + ( y2 - y1 )2 + (z2 - z1)2 )
		return Mathf.Sqrt(Mathf.Pow(b.x-a.x, 2) + Mathf.Pow(b.y-a.y, 2) + Mathf.Pow(b.z-a.z, 2));
	}

	public static float CalcDistance(Vector2 a, Vector2 b) {
		// Calcola la distanza fra due punti nel piano tramite la formula sqrt (( x2 - x1 )2 + ( y2 - y1 )2 )
		return Mathf.Sqrt(Mathf.Pow(b.x-a.x, 2) + Mathf.Pow(b.y-a.y, 2));
	}

	public static float PickNumber(float[] numbers, float[] percentuals) {
		//	Sceglie un numero fra quelli specificati in base alle percentuali corrispondenti		
		//	I due array devono avere la stessa dimensione
		/*
		*	es:	numbers =	[0, 1, 2, 3]
		* 		percentuals=[40, 20, 39, 1]
		* 		
		* 		-	40% di possibilita' che torni 0
		* 		-	20% di possibilita' che torni 1
		* 		-	39% di possibilita' che torni 2
		* 		-	1% di possibilita' che torni 3
		*/
	
		if (numbers == null || percentuals == null || numbers.Length != percentuals.Length) {
			Debug.LogWarning("PickNumber, errore: parametri non corretti");
			// Callers get -1 on bad input, so -1 cannot be told apart from a real pick of -1.
			return -1;
		}

		float tmp = 0;
		bool swapped = false;
		int swapIdx = percentuals.Length, endIdx = percentuals.Length;

		// Bubble sort of percentuals ascending, swapping numbers in step; both caller arrays are
		// reordered in place and later overwritten with cumulative sums, so callers must not reuse
		// them.
		do {
			swapped = false;

			//Ordino i due array in relazione all'array delle percentuali
			for (int i = 0; i < swapIdx - 1; i++) {
				if (percentuals[i] > percentuals[i+1]) {
					tmp = percentuals[i];
					percentuals[i] = percentuals[i+1];
					percentuals[i+1] = tmp;
					tmp = numbers[i];
					numbers[i] = numbers[i+1];
					numbers[i+1] = tmp;
					swapped = true;
					endIdx = i+1;
				}
			}

			// Shrinks the pass to the last swap position, since everything after it is already in
			// order.
			swapIdx = endIdx;

		} while (swapped);

		//Calcolo le percentuali cumulative
		for (int i = 1; i < percentuals.Length; i++)
			percentuals[i] = percentuals[i-1] + percentuals[i];
		
		//Estraggo in maniera random una percentuale
		int extractedPercent = random.Next(1, 101);

		//Torno il numero corrispondente alla percentuale estratta
		int nIdx;
		// Walks the cumulative totals until one reaches the draw; the Length-1 bound makes the
		// last entry the fallback, so totals under 100 push the leftover chance onto the largest
		// percentage.
		for (nIdx = 0; nIdx < percentuals.Length-1 && percentuals[nIdx] < extractedPercent; nIdx++);
		return numbers[nIdx];
	}
	
	public static bool PickBool(int falsePercent, int truePercent) {
		// Sceglie un valore bool in base alle percentuali corrispondenti
		// La somma delle due percentuali deve essere 100
		// es: 	PickBool(20, 80) --> 80% di possibilità di tornare true e 20% di tornare false

		if (falsePercent + truePercent != 100) {
			Debug.LogWarning("PickBool, errore: parametri non corretti");
			return false;
		}

		// An int percentage pair always sums to 100 here, so e.g. (20, 80) gives cumulative totals
		// 20 and 100 and a draw of 21..100 returns 1.
		return PickNumber(new float[] {0, 1}, 
						  new float[] {falsePercent, truePercent}) == 1;
	}
	
	public static void RaycastUpdate(float distance)
	{
		//Funzione che effettua un Raycast della lunghezza indicata dalla posizione del mouse e salva i risultati in hits
		Ray ray = Camera.mainCamera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		// Must run before RaycastHit or DragObjects in the same frame, otherwise they test an
		// older mouse ray.
		hits = Physics.RaycastAll(ray, distance);
	}
	
	public static bool RaycastHit(GameObject checkObj)
	{
		//Funzione che restituisce true, e setta l'indice dell'hit corrispondente in lastRaycastHitIdx, se checkObj è stato colpito dal raycast
		if (hits == null) return false;
		
		// Left pointing past the end of hits when nothing matches, so read hits at this index only
		// after a true result.
		lastRaycastHitIdx = 0;
		foreach(RaycastHit hit in hits)
		{
			if (hit.collider.gameObject == checkObj) return true;
			lastRaycastHitIdx++;
		}
		return false;
	}
	
	public static void ClearDraggables()
	{
		//Funzione che cancella la lista dei draggableObjects e resetta la variabile dragging
		draggableObjects.Clear();
		// Clears the flag without touching dragSpring, so a joint from an unfinished drag stays on
		// the dummy.
		dragging = false;
	}
	
	public static void AddDraggableObject(GameObject obj)
	{
		//Funzione che aggiunge l'oggetto alla lista degli oggetti draggabili se non e' gia' presente
		if (draggableObjects.IndexOf(obj) == -1)
		{
			// Only objects with a Rigidbody are kept, since the spring needs a body to connect to.
			if (obj.rigidbody != null) draggableObjects.Add(obj);
			else Debug.LogWarning("AddDraggable: L'oggetto "+obj.name+" non possiede un Rigidbody");
		}
	}
	
	public static bool DragObjects()
	{
		//Funzione che sposta un Rigidbody(le cui coordinate corrispondono a quelle di uno degli oggetti inseriti tramite AddDraggableObject) tramite uno SpringJoint in base alla posizone del 
		//cursore del mouse quando viene premuto il puldante sinistro.
		//Funzione da chiamare nel metodo Update della prospettiva.
		
		if (draggableObjects.Count == 0) return false;
		
		if (dragDummy == null)
		{
			// Created lazily and kept across calls; kinematic so only the mouse moves it while the
			// spring pulls the connected body.
			dragDummy = new GameObject("dragDummy");
			dragDummy.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			dragDummy.AddComponent("BoxCollider");
			dragDummy.AddComponent("Rigidbody");
			dragDummy.rigidbody.isKinematic = true;
		}
		
		//Controllo se il mouse e' gia' in drag
		if (!dragging && Input.GetMouseButtonDown(0))
		{
			//Prelevo l'ultima posizione rilevata dal raycast
			for (int i=0; !dragging && i<draggableObjects.Count; i++)
			{
				GameObject curObj = draggableObjects[i];
				if (RaycastHit(curObj))
				{
					dragging = true;
					
					//Centro anchor dello SpringJoint nel dummy nelle coordinate dell'oggetto colpito dal mouse
					dragDummy.transform.position = hits[lastRaycastHitIdx].point;
					
					//Esistono gia' alcuni SpringJoint
					dragSpring = (SpringJoint)dragDummy.GetComponent("SpringJoint");
					// A drag release destroys the joint, so normally a new one is added on each
					// grab.
					if (dragSpring == null)
					{
						//Aggiungo uno SpringJoint
						dragSpring = (SpringJoint)dragDummy.AddComponent("SpringJoint");
						
						// Set only when the joint is first created; a spring left on the dummy
						// keeps its earlier anchor.
						dragSpring.anchor = hits[lastRaycastHitIdx].point-curObj.transform.position;
						dragSpring.spring = 20;
						dragSpring.damper = 1;
						dragSpring.maxDistance = 0.05f;
						dragSpring.minDistance = 0.01f;
					}
					
					// Reconnected on every grab so the spring pulls the object just hit, not the
					// previous one.
					dragSpring.connectedBody = curObj.rigidbody;
					
					// True only on the frame a grab starts; every other path returns false.
					return true;
				}
			}
		}
		else if (dragging && !Input.GetMouseButtonUp(0))
		{
			//Sposto il dummy del Rigidbody nella nuova posizione assicurandomi che sia alla stessa distanza dalla camera di prima
			float z = Camera.mainCamera.WorldToScreenPoint(dragDummy.transform.position).z;
			Vector3 pos = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, z));
			dragDummy.transform.position = pos;
		}
		else if (dragging && Input.GetMouseButtonUp(0))
		{
			//Fine del drag
			if (dragSpring != null)
			{
				// Detached before destroying so the object is released from the spring straight
				// away.
				dragSpring.connectedBody = null;
				
				// Uses the injected delegate, so DestroyObject must be assigned before any drag
				// ends.
				DestroyObject(dragSpring);
				dragSpring = null;
			}
			
			dragging = false;
		}

		return false;
	}
	
	public static string ConvertToUTF8(string sourceString)
	{
		// Null and empty both give an empty string.
		if (!string.IsNullOrEmpty(sourceString))
		{
		    // Conversione della stringa sorgente in array di byte.
		    byte[] sourceBytes = Encoding.Default.GetBytes(sourceString);
		
		    // Conversione dell'array di byte in stringa UTF8.
		    return Encoding.UTF8.GetString(sourceBytes);
		}
		
		return string.Empty;
	}

	public static XmlTextReader CreateXmlReader(string Filename)
	{
		//Funzione per la creazione dell'XmlTextReader
		
		if (!File.Exists(Filename)) return null;
		
		XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
		// No resolver, so external entities and DTD references are not fetched; only character
		// entities get expanded.
		xmlReaderSettings.XmlResolver = null;
		xmlReaderSettings.ProhibitDtd = false;
		
		XmlTextReader xml = (XmlTextReader)XmlReader.Create(Filename, xmlReaderSettings);
		xml.EntityHandling = EntityHandling.ExpandCharEntities; 
		return xml;
	}
	
	public static XmlTextReader CreateXmlReader(TextAsset textAsset)
	{
		//Funzione per la creazione dell'XmlTextReader a partire da un TextAsset
		
		if (textAsset == null || string.IsNullOrEmpty(textAsset.text)) return null;
		
		XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
		xmlReaderSettings.XmlResolver = null;
		xmlReaderSettings.ProhibitDtd = false;
		
		XmlTextReader xml = new XmlTextReader(new StringReader(textAsset.text));
		xml.XmlResolver = null;
		xml.EntityHandling = EntityHandling.ExpandCharEntities; 
		return xml;
	}
	
	public static XmlDocument CreateXmlDocument(string Filename)
	{
		//Funzione per la creazione dell'XmlDocument
		
		if (!File.Exists(Filename)) return null;
		
		XmlTextReader xml = CreateXmlReader(Filename);
		
		XmlDocument doc = new XmlDocument();
		doc.Load(xml);
		xml.Close();
		return doc;
	}
	
	public static XmlDocument CreateXmlDocument(TextAsset textAsset)
	{
		//Funzione per la creazione dell'XmlDocument a partire da un TextAsset
		
		if (textAsset == null || string.IsNullOrEmpty(textAsset.text)) return null;
		
		XmlTextReader xml = CreateXmlReader(textAsset);
		
		XmlDocument doc = new XmlDocument();
		doc.Load(xml);
		xml.Close();
		return doc;
	}
	
	public static float DX(GameObject gameObject)
	{
		//Funzione per la lettura delle dimensioni del GameObject sull'asse X
		return gameObject.renderer.bounds.size.x;
	}
	
	public static float DY(GameObject gameObject)
	{
		//Funzione per la lettura delle dimensioni del gameObject sull'asse Y
		return gameObject.renderer.bounds.size.y;
	}

	// ************* Delegati *************
	
	public delegate void DestroyDelegate(  UnityEngine.Object obj);
	public delegate UnityEngine.Object InstantiateDelegate(UnityEngine.Object obj);
}
