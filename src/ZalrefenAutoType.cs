using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ZalrefenAutoType : MonoBehaviour
{

    // text string to display
    string message;

    // how long to wait before each letter
    public float letterPause = 0.2f;

    // display text
    public void typeText (Text txt, string messg)
    {
        // Each call starts its own coroutine, and earlier ones keep running.
        message = messg;
        // reset the text to nothing before we start
        txt.text = string.Empty;
        StartCoroutine(TypeText(txt));
    }

    // simple effect for typing letter by letter, coroutine
    IEnumerator TypeText(Text txt)
    {                
        foreach (char letter in message.ToCharArray())
        {
            txt.text += letter;
            // Each letter waits one frame plus letterPause. At 0.2 s, ten letters take just over 2
            // s.
            yield return 0;         //wait for next frame.. so the loop will continue runnig
            yield return new WaitForSeconds(letterPause);
        }
    }

    
}
