/*
 * Finds the sibling whose name is this object's name followed by "T", and each EnableText call
 * switches that text holder between shown and hidden.
 */
using UnityEngine;

public class DisEnableText : MonoBehaviour {

	public GameObject TextHolder;

	public bool AutoColor;

	public void FindChild()
	{
		if (transform.parent.Find(gameObject.name + "T"))
		{
			TextHolder = transform.parent.Find(gameObject.name + "T").gameObject;
		}
	}


	public void EnableText()
	{
		if(TextHolder.activeSelf)
		{
			TextHolder.SetActive(false);
		}
		else
		{
			TextHolder.SetActive(true);
		}
	}




}
