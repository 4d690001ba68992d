using UnityEngine;
using System.Collections.Generic;

public class Window_Instruction : MonoBehaviour
{
	public TextMesh instructionText;
	public ParticleSystem blackParticle;
	int MAXRAWLENGHT = 120;
	int[] rawLenghtArray = new int[] {120, 117, 113, 107, 100, 95};
	float _timer;
	bool isEnding;
	int righe;
	List<string> tempTextList;
	string textBuffer;
	
	// Use this for initialization
	void Start ()
	{	
		// The aspect-ratio enum value indexes this table, so it must stay within 0 to 5; wider
		// screens get shorter lines.
		MAXRAWLENGHT = rawLenghtArray[((int)HOEngine.currentAspectRatio)];
		tempTextList = new List<string>();
		textBuffer = TranslationManager.GetTranslatedName(LogicManager.currentActiveLogicElement.id);
		// Each pass moves one line of at most MAXRAWLENGHT characters (or one longer word) into
		// tempTextList and keeps the remainder here.
		while (textBuffer.Length > MAXRAWLENGHT)
		{
			textBuffer = RecursivelySplitText(textBuffer);
		}
		tempTextList.Add(textBuffer);
		textBuffer = string.Empty;
		righe = 0;
		foreach (string st in tempTextList)
		{
			// IndexOf finds the first match, so a repeated line earlier in the list also counts as
			// last and gets no newline.
			if (tempTextList.IndexOf(st) == tempTextList.Count-1)
			{
				textBuffer += st;
			}
			else
			{
				textBuffer += st + "\n";
			}
			righe++;
		}
		// The backing panel grows one unit per line and shifts down 0.05 per line, e.g. three
		// lines give height 3 at y -0.15.
		blackParticle.transform.localScale = new Vector3(1.0f, 1*righe, 1.0f);
		blackParticle.transform.localPosition = new Vector3(0, -0.05f*righe, 0.5f);
		instructionText.text = textBuffer;
		instructionText.renderer.material.color = new Color(1,1,1,0);
		iTween.ColorTo(instructionText.gameObject, new Color(1,1,1,1), 2.0f);
		_timer = Time.time;
	}
	
	string RecursivelySplitText (string s)
	{
		// Whole words are kept in the first line until one would not fit (the first word always
		// goes in); every later word goes to the remainder, each with a trailing space.
		string[] words = s.Split(' ');
		string line = string.Empty;
		string rest = string.Empty;
		
		line = string.Empty;
		rest = string.Empty;
		bool lineIsFull = false;
		for(int i=0; i<words.Length; i++)
		{
			if (!lineIsFull && (line == string.Empty || ( line.Length + words[i].Length ) < MAXRAWLENGHT))
			{
				line += words[i] + " ";
			}
			else
			{
				lineIsFull = true;
				rest += words[i] + " ";		
			}
		}
		tempTextList.Add (line);
		return rest;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Visible text starts fading out after 6 seconds and is destroyed at 9, leaving the
		// 2-second fade time to finish.
		if (!isEnding &&  _timer + 6.0f < Time.time )
		{
			isEnding = true;
			iTween.ColorTo(instructionText.gameObject, new Color(1,1,1,0), 2.0f);
			blackParticle.Stop();
		}
		if (isEnding && _timer + 9.0f < Time.time )
		{
			Destroy(gameObject);
		}				
	}
}
