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
		// With no id set, the object's name is used as the translation key.
		if(id == string.Empty)
			id = gameObject.name;
		if(useEngSize)
			originalCharCount = textMesh.text.Length;
        textMesh.text = TranslationManager.GetTranslatedInterfaceName(id);
        if(useEngSize && originalCharCount < textMesh.text.Length )
        {
            Debug.Log(originalCharCount / textMesh.text.Length);
            // This only shrinks the text, never enlarges it: 10 authored chars and 15 translated
            // give a scale of 0.667.
            gameObject.transform.localScale *= (float)originalCharCount / (float)textMesh.text.Length;
        }
        if (splitInLines > 1)
        {
            // Wrapping runs after scaling, so the scale is based on the unwrapped length.
            textMesh.text = RecursivelySplitText(textMesh.text, splitInLines);
        }
	}

    public void ForceUpdate()
    {
        // This only swaps the text. Scaling and wrapping are not done again.
        textMesh.text = TranslationManager.GetTranslatedInterfaceName(id);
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
                // Each pass's limit is the whole input length over the remaining lines. It is
                // compared with all output so far, earlier lines included. The last pass never
                // adds a newline. "aa bb cc dd" in 2 lines gives "aa \nbb cc dd  ".
                if (!end && (resultStr2.Length + pieces[j].Length) < (f.Length / (lines - i) ))
                {
                    resultStr2 = resultStr2 + pieces[j] + " ";
                }
                else
                {
                    if (!end &&  i != (lines - 1))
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
