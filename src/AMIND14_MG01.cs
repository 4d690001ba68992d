using UnityEngine;

/// <summary>
/// Disguise puzzle: three independent selectors cycle through their enum values and the puzzle is
/// won when all three match the chosen targets.
/// </summary>
public class AMIND14_MG01 : MonoBehaviour {
		
	/**
	 * combinazione vincente
	 **/
    //dati vittoria
    public MustachesTypes winMustache;
	public BeardTypes winBeard;
	public EyesTypes winEyes;
	
	//sprite per baffi, barba e occhi
	public tk2dSprite mustachesSprite;
	public tk2dSprite beardSprite;
	public tk2dSprite eyesSprite;
	
	/**
	 * variabili di verifica: correttezza combinazione
	 **/
	bool correctCombination;

	/// <summary>
	/// Count of enum names; cycling assumes values run 0..count-1 with 0 being the "No..." entry.
	/// </summary>
	int maxMustachesSlide;
	//oggetto di inizio per il counter dei baffi
	MustachesTypes actualMustache;
	int mustacheValue;
	
	int maxBeardSlide;

	//oggetto di inizio per il counter della barba
	BeardTypes actualBeard;
	int beardValue;
	
	int maxEyesSlide;
	
	//oggetto di inizio per il counter degli occhi
	EyesTypes actualEyes;
	int eyesValue;

	void Start () {	
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
		InputManager.Mouse0DownAttach(OnClick);
		InputManager.MouseOverAttach(OnOver);
		// Unsubscribed in OnDestroy; the static event would otherwise keep calling this destroyed
		// object.
		Interface.DragComplete += OnDragEnd;

		//ottengo il numero di valori delle enumerazioni disponibili
		maxMustachesSlide = System.Enum.GetNames(typeof(MustachesTypes)).Length;
		maxBeardSlide = System.Enum.GetNames(typeof(BeardTypes)).Length;
		maxEyesSlide = System.Enum.GetNames(typeof(EyesTypes)).Length;

		// Sprites are preset to the first type but hidden, since each selector starts at value 0,
		// the empty entry.
		mustachesSprite.SetSprite("AMIND14_MG01_" + MustachesTypes.Mustache01);
		mustachesSprite.gameObject.SetActive(false);
		
		beardSprite.SetSprite("AMIND14_MG01_" + BeardTypes.beard01);
		beardSprite.gameObject.SetActive(false);
		
		eyesSprite.SetSprite("AMIND14_MG01_" + EyesTypes.Eyes01);
		eyesSprite.gameObject.SetActive(false);
	}
	
	public void OnOver(MouseOverArgs e) {
		//riporta la freccia alla dimensione normale
		if(e.prev_over_obj!=null && e.prev_over_obj.name.Contains("bt")) {
			iTween.ScaleTo(e.prev_over_obj, iTween.Hash("scale",Vector3.one,"time",1f));
		}
		//ingrandisce la freccia
		if(e.new_over_obj!=null && e.new_over_obj.name.Contains("bt") && !correctCombination) {
			iTween.ScaleTo(e.new_over_obj, iTween.Hash("scale",Vector3.one*1.2f,"time",1f));
		}
	}
	
	//alla fine del drag del travestimento rendiamo visibili gli sprite sulla maschera e li facciamo sparire in dissolvenza
	private void OnDragEnd(DragArgs e) {
		// Assumes the three "w…Sprite" objects with a FadeObject exist in the scene; Find returns
		// null otherwise.
		if(e.drag_obj.name == "ITEM_TRAVESTIMENTO"){
			//ottenimento di tutti gli oggetti da trasformare in solidi e modifica del colore
			GameObject bSpriteOnMask = GameObject.Find("wbeardSprite");
			bSpriteOnMask.GetComponent<tk2dSprite>().color = Color.white;
			bSpriteOnMask.GetComponent<FadeObject>().FadeOut(1f, false);
			
			GameObject mSpriteOnMask = GameObject.Find("wmustachesSprite");
			mSpriteOnMask.GetComponent<tk2dSprite>().color = Color.white;
			mSpriteOnMask.GetComponent<FadeObject>().FadeOut(1f, false);
			

			GameObject eSpriteOnMask = GameObject.Find("weyesSprite");
			eSpriteOnMask.GetComponent<tk2dSprite>().color = Color.white;
			eSpriteOnMask.GetComponent<FadeObject>().FadeOut(1f, false);
		}
	}

	public void OnClick(InputEventArgs e) {
		if(e.hit_obj!=null && !correctCombination) {
			//playAudioFX
			audio.Play();
			
			//click
			switch(e.hit_obj.name) {
				//occhi
				case "btArrowRight1":				
					NextEye(1);
				break;
				case "btArrowLeft1":
					NextEye(-1);
				break;
				
				//baffi
				case "btArrowRight2":				
					NextMustache(1);
				break;
				case "btArrowLeft2":
					NextMustache(-1);
				break;
				
				//barba
				case "btArrowRight3":					
					NextBeard(1);
				break;
				case "btArrowLeft3":
					NextBeard(-1);
				break;
				default:
				break;
			}
		}
	}
	
	//per avanzare verso destra o sinistra (1 o -1) per le enumeration
	private void NextMustache(int increment) {
		// Example with 4 values: from 1, -1 gives 0 and +1 gives 2; from 3, +1 wraps to 0.
		if(mustacheValue>0){
			mustacheValue=(mustacheValue+increment)%this.maxMustachesSlide;		
		}
		else if(mustacheValue==0){
			if(increment>0){
				mustacheValue=increment;
			}
			else mustacheValue = this.maxMustachesSlide+increment;
		}
		
		// Parsing the number as a string relies on the enum having a member for every value
		// 0..count-1.
		actualMustache=(MustachesTypes)System.Enum.Parse(typeof(MustachesTypes),mustacheValue.ToString());
		//se è uguale a 0 allora nascondo gli sprite
		if(actualMustache == MustachesTypes.NoMustache){
			mustachesSprite.gameObject.SetActive(false);
		} else {
			//uso lo sprite con il nome del valore corrente
			mustachesSprite.SetSprite("AMIND14_MG01_"+actualMustache);
			mustachesSprite.gameObject.SetActive(true);
		}
		//ogni volta che premo vedo se ho vinto
		CheckSuccesCondition();
	}
	
	private void NextBeard(int increment) {
		if(beardValue>0){
			beardValue=(beardValue+increment)%this.maxBeardSlide;
		}
		else if(beardValue==0){
			if(increment>0){
				beardValue=increment;
			}
			else beardValue = this.maxBeardSlide+increment;
		}
		
		actualBeard=(BeardTypes)System.Enum.Parse(typeof(BeardTypes),beardValue.ToString());
		//se è uguale a 0 allora nascondo gli sprite
		if(actualBeard == BeardTypes.NoBeard){
			beardSprite.gameObject.SetActive(false);
		}
		else{
			//uso lo sprite con il nome del valore corrente
			beardSprite.SetSprite("AMIND14_MG01_"+actualBeard);
			beardSprite.gameObject.SetActive(true);
		}
		//ogni volta che premo vedo se ho vinto
		CheckSuccesCondition();
	}
	
	private void NextEye(int increment) {
		if(eyesValue>0){
			eyesValue=(eyesValue+increment)%this.maxEyesSlide;
		}
		else if(eyesValue==0){
			if(increment>0){
				eyesValue=increment;
			}
			else eyesValue = this.maxEyesSlide+increment;
		}
		
		actualEyes=(EyesTypes)System.Enum.Parse(typeof(EyesTypes),eyesValue.ToString());
		//se è uguale a 0 allora nascondo gli sprite
		if(actualEyes == EyesTypes.NoEyes){
			eyesSprite.gameObject.SetActive(false);
		}
		else{
			//uso lo sprite con il nome del valore corrente
			eyesSprite.SetSprite("AMIND14_MG01_"+actualEyes);
			eyesSprite.gameObject.SetActive(true);
		}
		//ogni volta che premo vedo se ho vinto
		CheckSuccesCondition();
	}
	
	private void CheckSuccesCondition() {		
		// Checked after every arrow press; only the full triple counts.
		correctCombination = actualEyes==winEyes && actualMustache==winMustache && actualBeard==winBeard;
		
		//Win condition --> notifico il LM
		if(correctCombination) {
			LogicManager.MinigameSuccess();
		}
	}
	
	void OnDestroy() {
		InputManager.Mouse0DownDetach(OnClick);
		InputManager.MouseOverDetach(OnOver);
		Interface.DragComplete -= OnDragEnd;
	}
}

/// <summary>
/// Values run from 0 with the empty entry first; the names are the sprite names after
/// "AMIND14_MG01_".
/// </summary>
public enum MustachesTypes {NoMustache, Mustache01, Mustache02, Mustache03}
public enum BeardTypes {NoBeard, beard01, beard02, beard03}
public enum EyesTypes {NoEyes, Eyes01, Eyes02, Eyes03}
