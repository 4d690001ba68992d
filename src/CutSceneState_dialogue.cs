/*
 * Prints a line of dialogue through the Gui object and, when an id is given, plays that dialogue
 * through Ariel; over-long text is split into two lines at construction.
 */
using UnityEngine;

public class CutSceneState_dialogue : CutSceneState {

	string dialogueId;
	private int MAXRAWLENGHT = 60;
	private int[] rawLenghtArray= new int[] {60,57,55,50,42,38};

	public CutSceneState_dialogue (string name, float startingTime, float totalTime, string textString, string id=""):
	base(name,startingTime,totalTime){
		// The row limit comes from the current aspect ratio, whose integer value must index the
		// six-entry table; for example, 0 gives 60 characters.
		MAXRAWLENGHT =rawLenghtArray[(int)HOEngine.currentAspectRatio];
		if(textString.Length> MAXRAWLENGHT){
			textString= RecursivelySplitText(textString,2);
		}
		_text = textString;
		dialogueId = id;
	}

	public override void Execute() {
		
		GameObject.Find("Gui").GetComponent<Gui>().PrintText(_text);

		if(dialogueId != string.Empty){
			Ariel.PlayDialogue(dialogueId);
		}


	}

	string RecursivelySplitText(string f, int lines){
		string[] words = f.Split(' ');
		string splitText = string.Empty;
		string rest = string.Empty;


		for(int i = 0; i < lines; i++){
			rest =string.Empty;
			bool linebreak= false;
			for( int j=0; j< words.Length;j++){
				// Each pass fills the text up to its share, f.Length/(lines - i), counted over all
				// of splitText: for 100 characters on two lines, words are taken while the total
				// stays under 50, then a newline is added and the remaining words carry over.
				if(!linebreak && splitText.Length+ words[j].Length< f.Length/ (lines - i)){
					splitText += words[j]+" ";
				}
				else{
					if(!linebreak && i!= lines -1){
						splitText += "\n";
					}
					linebreak= true;

					rest += words[j]+" ";
				}
			}
			words = rest.Split(' ');

		}

		return splitText+rest;
	}
}
