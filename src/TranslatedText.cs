/*
 * Fills a TextMesh with the translation for id, or with given text, shrinking the object when the
 * new text is longer and optionally wrapping it into lines. With MUST_BE_FORCED set, Start does
 * nothing until ForceUpdate supplies an id, clears the flag and reruns Start.
 */
using System;
using UnityEngine;


public class TranslatedText : MonoBehaviour
{

    public bool MUST_BE_FORCED;
	public string id;
	public bool useEngSize;
    public int usecustomSize;
    public int splitInLines = 1;
	private int originalCharCount;
	
	private TextMesh textMesh;

	void Start () {
        if (MUST_BE_FORCED)
            return;
		textMesh = gameObject.GetComponent<TextMesh>();
		if(id == string.Empty)
			id = gameObject.name;
		if(useEngSize)
			originalCharCount = textMesh.text.Length;
        
        textMesh.text = TranslationManager.GetTranslatedName(id);
        // Compares against the text the mesh held before, which may already be a translation.
        if(useEngSize && originalCharCount < textMesh.text.Length )
        {
            Debug.Log(originalCharCount / textMesh.text.Length);
            gameObject.transform.localScale *= (float)originalCharCount / (float)textMesh.text.Length;
        }
        if (splitInLines > 1)
        {
            textMesh.text = RecursivelySplitText(textMesh.text, splitInLines);
        }
	}

    public void ForceUpdate(string _id)
    {
        id = _id;
        MUST_BE_FORCED = false;
        Start();
    }
    public void ForceUpdateText( string _text )
    {
        // Fetches the TextMesh itself, so this works even if Start returned early.
        textMesh = gameObject.GetComponent<TextMesh>();
        if(useEngSize)
			originalCharCount = textMesh.text.Length;
        textMesh.text = _text;
        if(useEngSize && originalCharCount < textMesh.text.Length )
        {
            Debug.Log(originalCharCount / textMesh.text.Length);
            // Scaling compounds: each call with longer text multiplies the current scale again,
            // and shorter text never restores it.
            gameObject.transform.localScale *= (float)originalCharCount / (float)textMesh.text.Length;
        }
        if (splitInLines > 1)
        {
            textMesh.text = RecursivelySplitText(textMesh.text, splitInLines);
        }

    }


    /// <summary>
    /// Greedy wrap: a piece joins the wrapped text while the total wrapped length plus the piece is
    /// at most text.Length/(lines-i)+1, measured across all lines so far; the first miss ends the
    /// line. For "aa bb cc dd" in 2 lines the limit is 6, so the first line is "aa bb ".
    /// </summary>
    private string RecursivelySplitText(string text, int lines)
    {
        string[] pieces = text.Split(' ');
        string resultStr = string.Empty;
        string wrapped = string.Empty;
        string rest = string.Empty;

        for (int i = 0; i < lines; i++)
        {
            rest = string.Empty;
            bool end = false;
            for (int j = 0; j < pieces.Length; j++)
            {
                if (!end && (wrapped.Length + pieces[j].Length) <= (text.Length / (lines - i) + 1))
                {
                    wrapped = wrapped + pieces[j] + " ";
                }
                else
                {
                    if (!end && i != (lines - 1))
                    {
                        wrapped += "\n";
                    }
                    end = true;
                    rest = rest + pieces[j] + " ";
                }
            }
            pieces = rest.Split(' ');

        }
        return wrapped + rest;


    }
}
