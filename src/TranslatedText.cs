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
        // A forced label is left untouched until ForceUpdate sets its id.
        if (MUST_BE_FORCED)
            return;
		textMesh = gameObject.GetComponent<TextMesh>();
		if(id == string.Empty)
			id = gameObject.name;
		if(useEngSize)
			originalCharCount = textMesh.text.Length;
        
        textMesh.text = TranslationManager.GetTranslatedName(id);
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
        // Start runs again. If useEngSize is set, the reference is the text now shown, and each
        // call can shrink the scale further.
        Start();
    }
    public void ForceUpdateText( string _text )
    {
        textMesh = gameObject.GetComponent<TextMesh>();
        // The reference length is whatever text is showing now, not the authored text.
        if(useEngSize)
			originalCharCount = textMesh.text.Length;
        textMesh.text = _text;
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


    private string RecursivelySplitText(string f, int lines)
    {
        string[] pieces = f.Split(' ');
        string resultStr = string.Empty;
        string resultStr2 = string.Empty;
        string rest1 = string.Empty;

        for (int i = 0; i < lines; i++)
        {
            rest1 = string.Empty;
            bool end = false;
            for (int j = 0; j < pieces.Length; j++)
            {
                // This uses the same scheme as TranslatedInterfaceText, but the limit is one char
                // looser and the length may equal it. "aa bb cc dd" in 2 lines gives "aa bb \ncc
                // dd ".
                if (!end && (resultStr2.Length + pieces[j].Length) <= (f.Length / (lines - i) + 1))
                {
                    resultStr2 = resultStr2 + pieces[j] + " ";
                }
                else
                {
                    if (!end && i != (lines - 1))
                    {
                        resultStr2 += "\n";
                    }
                    end = true;
                    rest1 = rest1 + pieces[j] + " ";
                }
            }
            pieces = rest1.Split(' ');

        }
        return resultStr2 + rest1;


    }
}
