/*
 * Reveals the Text's starting contents one character every 0.125 s, so a 40-character text takes 5
 * s.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TextEffects : MonoBehaviour {
	Text txt;
	string story;
	
	void Awake () {
		txt = GetComponent<Text>();
		story = txt.text;
		txt.text = "";
		StartCoroutine("PlayText");
	}
	
	IEnumerator PlayText () {
		foreach (char c in story)
		{
			txt.text += c;
			yield return new WaitForSeconds(0.125f);
		}
	}
}
