/*
 * Shows the translated text for this object's name as word-wrapped lines over a black particle
 * backing sized to the line count, fading it in over two seconds. Any scroll wheel movement fades
 * the text out, stops the particles and destroys the object three seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class Window_Tutorial : MonoBehaviour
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
		// The aspect ratio enum indexes rawLenghtArray, so value 2 gives lines of 113 characters.
		MAXRAWLENGHT = rawLenghtArray[((int)HOEngine.currentAspectRatio)];
		tempTextList = new List<string>();
		textBuffer = TranslationManager.GetTranslatedName(gameObject.name);
		while (textBuffer.Length > MAXRAWLENGHT)
		{
			textBuffer = RecursivelySplitText(textBuffer);
		}
		tempTextList.Add(textBuffer);
		textBuffer = string.Empty;
		righe = 0;
		foreach (string st in tempTextList)
		{
			// IndexOf finds the first equal entry, so if the last line matches an earlier one it
			// also gets a trailing newline.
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
		// Three lines give a y scale of 3 and a y offset of -0.15.
		blackParticle.transform.localScale = new Vector3(1.0f, 1*righe, 1.0f);
		blackParticle.transform.localPosition = new Vector3(0, -0.05f*righe, 0.5f);
		instructionText.text = textBuffer;
		instructionText.renderer.material.color = new Color(1,1,1,0);
		iTween.ColorTo(instructionText.gameObject, new Color(1,1,1,1), 2.0f);
		_timer = Time.time;
	}

	
	string RecursivelySplitText (string s)
	{
		string[] words = s.Split(' ');
		string line = string.Empty;
		string rest = string.Empty;
		
		line = string.Empty;
		rest = string.Empty;
		bool lineIsFull = false;
		for(int i=0; i<words.Length; i++)
		{
			// The first word always enters, even past the limit. Later words need a strict fit, so
			// a 100-character line plus a 20-character word goes to the remainder.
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
		if (!isEnding && Input.GetAxis("Mouse ScrollWheel") != 0)
		{
			isEnding = true;
			iTween.ColorTo(this.instructionText.gameObject, new Color(1,1,1,0), 2.0f);
			blackParticle.Stop();
			_timer = Time.time;
		}
		if (isEnding && _timer + 3.0f < Time.time )
		{
			Destroy(this.gameObject);
		}				
	}
}
