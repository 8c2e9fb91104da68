/*
 * Appends a string to a UI Text one character every 0.08 scaled seconds, with a typing sound per
 * character. It then shows the OK button through uiHandler and nearly freezes time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LetterTyping : MonoBehaviour {

    public Text MyText;
    public uiHandler uihandlerScript;
    public soundManagerGamePlay soundHandler;

    public void startPrinting(string str)
    {
        StartCoroutine(StartTextAnimation(str));
    }

    IEnumerator StartTextAnimation(string str)
    {
        for (int i = 0; i < str.Length; i++)
        {
            MyText.text += str[i];
            soundHandler.playLetterTypingSound();
            yield return new WaitForSeconds(0.08f);
        }
        uihandlerScript.showokButton();
        // uiHandler.okButtonClicked sets the scale back to 1.
        Time.timeScale = 0.00001f;

    }

}
