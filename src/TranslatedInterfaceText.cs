/*
 * Replaces a TextMesh's text at Start with the interface translation for id, shrinking the object
 * when the translation is longer and optionally wrapping it into several lines.
 */
using System;
using UnityEngine;


public class TranslatedInterfaceText : MonoBehaviour {

	public string id;
	public bool useEngSize;
    public int usecustomSize;
    public int splitInLines = 1;
	private int originalCharCount;

	private TextMesh textMesh;

	void Start () {
		textMesh = gameObject.GetComponent<TextMesh>();
		// An empty id falls back to the game object's name.
		if(id == string.Empty)
			id = gameObject.name;
		if(useEngSize)
			originalCharCount = textMesh.text.Length;
        textMesh.text = TranslationManager.GetTranslatedInterfaceName(id);
        if(useEngSize && originalCharCount < textMesh.text.Length )
        {
            Debug.Log(originalCharCount / textMesh.text.Length);
            // Scale shrinks by the length ratio and never grows: 10 original characters and a
            // 20-character translation halve it.
            gameObject.transform.localScale *= (float)originalCharCount / (float)textMesh.text.Length;
        }
        if (splitInLines > 1)
        {
            textMesh.text = RecursivelySplitText(textMesh.text, splitInLines);
        }
	}

    /// <summary>
    /// Sets the translation again without rescaling or splitting, and needs Start to have run so
    /// that textMesh is set.
    /// </summary>
    public void ForceUpdate()
    {
        textMesh.text = TranslationManager.GetTranslatedInterfaceName(id);
    }

    /// <summary>
    /// Greedy wrap: line i takes pieces while the total wrapped length plus the piece stays below
    /// text.Length/(lines-i); the first miss adds a newline, and the remaining pieces are retried
    /// for the next line. For "aa bb cc dd" in 2 lines the first line is "aa ".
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
                if (!end && (wrapped.Length + pieces[j].Length) < (text.Length / (lines - i) ))
                {
                    wrapped = wrapped + pieces[j] + " ";
                }
                else
                {
                    if (!end &&  i != (lines - 1))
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
