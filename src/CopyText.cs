/*
 * Each frame mirrors SourceCopy's text into this object's Text, or into its TextMeshProUGUI when
 * no Text is present. After a short delay it sets the source scrollbar to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CopyText : MonoBehaviour {
	public Text SourceCopy;
	public Scrollbar SourceCopyScrollbar;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		if(GetComponent<Text>()){
			if(GetComponent<Text>().text != SourceCopy.text){
				GetComponent<Text>().text = SourceCopy.text;
				StartCoroutine(SetUpscrollBar());

			}			
		}
		else{ if(GetComponent<TMPro.TextMeshProUGUI>().text != SourceCopy.text){
				GetComponent<TMPro.TextMeshProUGUI>().text = SourceCopy.text;
				StartCoroutine(SetUpscrollBar());
			}
		}
	}
	public IEnumerator SetUpscrollBar(){
		yield return new WaitForSeconds(0.01f);
		SourceCopyScrollbar.value = 1;
	}
}
