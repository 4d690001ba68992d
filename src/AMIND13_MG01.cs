using UnityEngine;
using System.Collections;

/// <summary>
/// Sliding fingerprint puzzle: seven pieces start displaced by whole offset steps and must each be
/// brought back within 0.01 of the position it had in the scene, on both axes.
/// </summary>
public class AMIND13_MG01 : MonoBehaviour {

	/**
	 * variabili di verifica: correttezza combinazione
	 **/
	bool correctCombination;

	//oggetto attualmente selezionato
	GameObject selected;
	
	//elementi di gioco
	public GameObject cursor;
	public GameObject fingerprint;
	public GameObject slot1;
	public GameObject slot2;
	public GameObject slot3;
	public GameObject slot4;
	public GameObject slot5;
	public GameObject slot6;
	public GameObject slot7;
	
	//ancorette per la mossa del pezzo, ovvero per definire l'area di movimento di un pezzo
	public GameObject AnchorTop;
	public GameObject AnchorBottom;
	public GameObject AnchorLeft;
	public GameObject AnchorRight;
	/**
	 * scostamento iniziale di ogni tassello dalla posizione corretta, espresso in passi di offset
	 **/
	public int[] slotStartOffsetsX;
	public int[] slotStartOffsetsY;

	//posizioni iniziali dei tasselli, fondamentali per generare la combinazione corretta alla vittoria
	private Point startSlot1;
	private Point startSlot2;
	private Point startSlot3;
	private Point startSlot4;
	private Point startSlot5;
	private Point startSlot6;
	private Point startSlot7;
	private Point newMousePosition;
	
	/**
	 * offset: fondamentale in quanto determina movimenti al pixel del tassello, seguendo il passo di offset
	*/
	private float	offset = 0.237f;
	
	/**
	 * Inizializzazioni all'avvio
	 * */
	void Start () {		
		// Input is routed to the "MG" layer so only minigame colliders receive clicks and hovers.
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
		InputManager.Mouse0DownAttach(OnClick);
		InputManager.MouseOverAttach(OnOver);
		
		//disattiviamo le impronte sfocate che usciranno successivamente negli effetti
		fingerprint.SetActive(false);		

		//cerchiamo il cursore per lavorarci
		cursor = GameObject.Find("Cursor");

		//salviamo le posizioni iniziali dei tasselli
		startSlot1 = new Point(slot1.transform.position.x, slot1.transform.position.y);
		startSlot2 = new Point(slot2.transform.position.x, slot2.transform.position.y);
		startSlot3 = new Point(slot3.transform.position.x, slot3.transform.position.y);
		startSlot4 = new Point(slot4.transform.position.x, slot4.transform.position.y);
		startSlot5 = new Point(slot5.transform.position.x, slot5.transform.position.y);
		startSlot6 = new Point(slot6.transform.position.x, slot6.transform.position.y);
		startSlot7 = new Point(slot7.transform.position.x, slot7.transform.position.y);
		
		//salviamo la posizione del mouse
		newMousePosition = new Point(cursor.transform.position.x, cursor.transform.position.y);

		//posizioniamo i tasselli per il caricamento iniziale
		slot1.transform.position = new Vector3(slot1.transform.position.x + slotStartOffsetsX[0] * offset, slot1.transform.position.y + slotStartOffsetsY[0] * offset, slot1.transform.position.z);
		slot2.transform.position = new Vector3(slot2.transform.position.x + slotStartOffsetsX[1] * offset, slot2.transform.position.y + slotStartOffsetsY[1] * offset, slot2.transform.position.z);
		slot3.transform.position = new Vector3(slot3.transform.position.x + slotStartOffsetsX[2] * offset, slot3.transform.position.y + slotStartOffsetsY[2] * offset, slot3.transform.position.z);
		slot4.transform.position = new Vector3(slot4.transform.position.x + slotStartOffsetsX[3] * offset, slot4.transform.position.y + slotStartOffsetsY[3] * offset, slot4.transform.position.z);
		slot5.transform.position = new Vector3(slot5.transform.position.x + slotStartOffsetsX[4] * offset, slot5.transform.position.y + slotStartOffsetsY[4] * offset, slot5.transform.position.z);
		slot6.transform.position = new Vector3(slot6.transform.position.x + slotStartOffsetsX[5] * offset, slot6.transform.position.y + slotStartOffsetsY[5] * offset, slot6.transform.position.z);
		slot7.transform.position = new Vector3(slot7.transform.position.x + slotStartOffsetsX[6] * offset, slot7.transform.position.y + slotStartOffsetsY[6] * offset, slot7.transform.position.z);
	}	
	
	void Update(){
		// Dragging has no button-hold: a selected piece follows the cursor every frame until a
		// click releases it.
		if(!correctCombination && selected!=null){
			//individuiamo le entità ai bordi
			Transform topAnchor = selected.transform.FindChild("top");
			Transform bottomAnchor = selected.transform.FindChild("bottom");
			Transform leftAnchor = selected.transform.FindChild("left");
			Transform rightAnchor = selected.transform.FindChild("right");
			
			/* osserviamo se ogni bordo del pezzo è ancora dentro l'area delimitata dalle ancorette: se non lo è, allora è IMPOSSIBILE spostare il pezzo
			 * in quella direzione
			 * se TRUE - ok, mossa permessa
			 * se FALSE - KO, mossa non permessa
			 * */
			bool puoSalire = AnchorTop.transform.position.y-topAnchor.position.y-0.01f > 0;
			bool puoScendere = (bottomAnchor.position.y-AnchorBottom.transform.position.y-0.01f > 0);
			bool puoAndareSx = (leftAnchor.position.x-AnchorLeft.transform.position.x-0.01f > 0);
			bool puoAndareDx = (AnchorRight.transform.position.x-rightAnchor.position.x-0.01f > 0);
			
			/**
			 * individuiamo di quanti passi vogliamo spostare i pezzi in x e in y rispetto al centro attuale del tassello e in base all'offset, in maniera tale
			 * da avere una movimentazione a piccoli passi
			 * - se +, allora salgo su y, o vado a destra su x (in base all'asse)
			 * - se -, allora scendo su y, o vado a sinistra su x (in base all'asse)
			 * **/
			newMousePosition = new Point(cursor.transform.position.x, cursor.transform.position.y);
			// Cursor distance is rounded to whole steps; for example a gap of 0.5 gives 0.5/0.237
			// ≈ 2.1, so 2 steps. Under half a step (0.1185) gives 0 and the piece stays put.
			int moveX = Mathf.RoundToInt((newMousePosition.X-selected.transform.position.x)/offset);
			int moveY = Mathf.RoundToInt((newMousePosition.Y-selected.transform.position.y)/offset);
			
			//verifichiamo se ci siamo mossi effettivamente, altrimenti evitiamo i conti
			if(Mathf.Abs(moveX) > 0 || Mathf.Abs(moveY) > 0){
				//verifico se mi posso muovere in base alle varie direzioni
				if(!puoSalire && moveY>0)
					moveY = 0;
				if(!puoScendere && moveY<0)
					moveY = 0;
				if(!puoAndareSx && moveX<0)
					moveX = 0;
				if(!puoAndareDx && moveX>0)
					moveX = 0;
				
				Vector3 movement = new Vector3(selected.transform.position.x + (moveX * offset),  selected.transform.position.y + (moveY * offset), selected.transform.position.z);

				/*
				 * se con questa mossa un bordo del pezzo esce dall'area delle ancorette, riportiamo il pezzo dentro
				 * della distanza di sforamento
				 */
				float intervalTop = topAnchor.position.y + (moveY * offset) - AnchorTop.transform.position.y;
				float intervalBottom = AnchorBottom.transform.position.y - (bottomAnchor.position.y + (moveY * offset));
				float intervalLeft = AnchorLeft.transform.position.x - (leftAnchor.position.x + (moveX * offset));
				float intervalRight = rightAnchor.position.x + (moveX * offset) - AnchorRight.transform.position.x;
							
				if(intervalTop-0.01f>0)
					movement = new Vector3(movement.x, movement.y - intervalTop, movement.z);
				
				if(intervalBottom-0.01f>0)
					movement = new Vector3(movement.x, movement.y + intervalBottom, movement.z);

				if(intervalLeft-0.01f>0)
					movement = new Vector3(movement.x + intervalLeft, movement.y, movement.z);

				if(intervalRight-0.01f>0)
					movement = new Vector3(movement.x - intervalRight, movement.y, movement.z);

				//spostiamo il pezzo stesso (cioè le griglie)
				selected.transform.position = new Vector3(movement.x, movement.y, movement.z);
			}				
		}
	}
	
	public void OnOver(MouseOverArgs e) {
		if(!correctCombination) {
			// The hovered-off piece keeps its green highlight if it is the selected one.
			if(e.prev_over_obj != null && e.prev_over_obj.name.StartsWith("slot")) {
				//se il prev_over_obj non è uguale a quello selezionato allora puoi ripristinare il colore
				if(selected==null || !e.prev_over_obj.name.Equals(selected.name)) {
					e.prev_over_obj.GetComponent<tk2dSprite>().color = Color.white;
				}
			}
			if(e.new_over_obj != null && e.new_over_obj.name.StartsWith("slot")) {
				//se non c'è un'altro tassello selezionato
				if(selected==null) {
					e.new_over_obj.GetComponent<tk2dSprite>().color = Color.grey;
				}
			}
		}
	}
	
	public void OnClick(InputEventArgs e) {
		if(!correctCombination) {
			//playAudioFX
			audio.Play();
			if(e.hit_obj!=null) {
				if(e.hit_obj.name.StartsWith("slot")) {
					//se clicco su un tassello mentre ne avevo già uno selezionato, allora rilascio quello selezionato
					if(selected!=null) {
						selected.GetComponent<tk2dSprite>().color = Color.white;
						selected = null;
					}
					//altrimenti seleziono il tassello cliccato, permettendone così lo spostamento
					else {
						e.hit_obj.GetComponent<tk2dSprite>().color = Color.green;
						selected = e.hit_obj;
					}
				}
				//se clicco sullo sfondo e c'è un tassello cliccato, resetto
				else {
					if(selected!=null) {
						selected.GetComponent<tk2dSprite>().color = Color.white;
						selected = null;
					}
				}
			}
			//SFONDO
			else {
				if(selected!=null) {
					selected.GetComponent<tk2dSprite>().color = Color.white;
					selected = null;
				}
			}
			
			//verifica sul successo
			CheckSuccesCondition();
		}		
	}
	
	/**
	 * Per la definizione delle posizioni di vittoria (situazione base pezzi)
	 **/
	class Point{
		public float X{get; set;}
		public float Y{get; set;}
		
		public Point(float x, float y){
			this.X = x;
			this.Y = y;
		}
	}
	
	/**
	 * Verifichiamo se la combinazione è corretta, ovvero lo stato è SUCCESS o meno
	 **/
	private void CheckSuccesCondition(){
		//ogni volta ri-ricalcolo la cond. di vittoria, per poi in caso avviare l'animazione di blinking per l'impronta e avvisare il LM della vittoria
		CalculateWinCondition();
		if(correctCombination){
			// Started by name so the string must match the method name.
			StartCoroutine("FingerPrintBlink");
			LogicManager.MinigameSuccess();
		}
	}
	
	/**
	 * Calcoliamo se la combinazione è vincente
	 **/
	private void CalculateWinCondition(){
		// Only the 0.01 tolerance is checked; because moves are whole steps from a shuffled start,
		// a piece is either on its spot or at least one step away.
		correctCombination = (Mathf.Abs(slot1.transform.position.x-startSlot1.X) < 0.01 && Mathf.Abs(slot1.transform.position.y-startSlot1.Y) < 0.01)
			&& (Mathf.Abs(slot2.transform.position.x-startSlot2.X) < 0.01 && Mathf.Abs(slot2.transform.position.y-startSlot2.Y) < 0.01)
				&& (Mathf.Abs(slot3.transform.position.x-startSlot3.X) < 0.01 && Mathf.Abs(slot3.transform.position.y-startSlot3.Y) < 0.01)
					&& (Mathf.Abs(slot4.transform.position.x-startSlot4.X) < 0.01 && Mathf.Abs(slot4.transform.position.y-startSlot4.Y) < 0.01)
						&& (Mathf.Abs(slot5.transform.position.x-startSlot5.X) < 0.01 && Mathf.Abs(slot5.transform.position.y-startSlot5.Y) < 0.01)
							&& (Mathf.Abs(slot6.transform.position.x-startSlot6.X) < 0.01 && Mathf.Abs(slot6.transform.position.y-startSlot6.Y) < 0.01)
								&& (Mathf.Abs(slot7.transform.position.x-startSlot7.X) < 0.01 && Mathf.Abs(slot7.transform.position.y-startSlot7.Y) < 0.01);
	}
	
	/**
	 * rimozione dei listener di input
	 **/
	void OnDestroy() {
		InputManager.Mouse0DownDetach(OnClick);
		InputManager.MouseOverDetach(OnOver);
	}
	
	#region Fingerprint
	//gestore della fingerprint di vittoria - la mostra e la nasconde, in blink
	IEnumerator FingerPrintBlink() {		
		// Toggles visibility every half second for as long as the component stays enabled.
		while(enabled) {
			fingerprint.SetActive(!fingerprint.activeSelf);
			
			yield return new WaitForSeconds(0.5f);
		}
	}	
	#endregion
}
