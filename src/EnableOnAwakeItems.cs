/*
 * Activates the listed objects one at a time, 0.1 seconds apart, after the object starts.
 */
using UnityEngine;
using System.Collections;

public class EnableOnAwakeItems : MonoBehaviour {

	public GameObject[] ItemsToEnabled;

	IEnumerator Start()
	{
		for (int i = 0; i < ItemsToEnabled.Length; i++) {
			yield return new WaitForSeconds (0.1f);
			ItemsToEnabled [i].SetActive (true);
		}
	}
}
