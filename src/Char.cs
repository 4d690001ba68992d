/*
 * Animates a character's talking by fading the talk object in and out in a timed chain of Invoke
 * calls, with iTalk counting the flaps left.
 */
using UnityEngine;

public class Char : MonoBehaviour {

    public FadeObject talk;
    public FadeObject eyes;
    private tk2dSprite sprite;

    void Awake()
    {
        sprite = gameObject.GetComponent<tk2dSprite>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Flaps still to follow the current one; zero or below means no chain is running or it is on
    /// its last flap.
    /// </summary>
    int iTalk = 0;
    /// <summary>
    /// Calling it again during a chain only resets the count. Talk(2) gives three fade-ins:
    /// EndTalkOnce reschedules while iTalk is 2, then 1, and stops at 0.
    /// </summary>
    public void Talk(int times)
    {
        if (talk == null)
        {
            return;
        }
        if(iTalk <=0)
        {                        
            // A chain's last flap may still be pending: it gives way to the new chain.
            CancelInvoke("TalkOnce");
            CancelInvoke("EndTalkOnce");
            Invoke("TalkOnce", 0.5f);                        
        }
        iTalk = times;          
    }
     
    public void StopTalk()
    {           
        Debug.Log("Stop Talk");
        CancelInvoke("TalkOnce");
        CancelInvoke("EndTalkOnce");
        if (talk != null)
        {
            talk.FadeOut(0.1f, false);
        }
        iTalk = 0;
    }

    void TalkOnce()
    {
        float fadeTime = Random.Range(0.1f, 0.5f);        
        talk.FadeIn(fadeTime);
        Invoke("EndTalkOnce", fadeTime*1.1f);
    }

    void EndTalkOnce()
    {
        float fadeTime = Random.Range(0.1f, 0.5f);            
        talk.FadeOut(fadeTime, false);
        if (iTalk > 0)
        {
            Invoke("TalkOnce", fadeTime * 1.1f);
            iTalk--;
        }
    }

}
