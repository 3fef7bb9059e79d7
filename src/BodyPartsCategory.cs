/*
 * Manages a group of body parts. Its direct children form the Parents list, each with a
 * MaterialObjectController, and their own children are the individual pieces that get shown or
 * hidden. The setup methods refresh Parents and then toggle the piece with a given name under
 * every parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class BodyPartsCategory : MonoBehaviour
{

	public List<GameObject> Parents = new List<GameObject>();
	public List<GameObject> Childss = new List<GameObject>();

	/// <summary>
	/// Awake also tags each child Body and adds MaterialObjectController where it is missing, which
	/// EnableAllObjCatMeshes relies on.
	/// </summary>
	void Awake()
	{
		Parents.Clear();
		foreach (Transform child in transform)
		{
			Parents.Add(child.gameObject);
			child.tag = "Body";
			if (!child.gameObject.GetComponent<MaterialObjectController>())
			{
				child.gameObject.AddComponent<MaterialObjectController>();
			}

		}
	}

	public void GatherChilds()
	{
		Parents.Clear();
		foreach (Transform child in transform)
		{
			Parents.Add(child.gameObject);
		}
	}

	public void EnableAllObjCat()
	{
		for (int i = 0; i < Parents.Count; i++)
		{
			for (int b = 0; b < Parents[i].transform.childCount; b++)
			{
				Parents[i].transform.GetChild(b).gameObject.SetActive(true);
			}
		}
	}

	public void DisableAllObjCat()
	{

		// Hides every active object in the hierarchy that has a MeshRenderer, including this one
		// if it has one; GetComponentsInChildren skips inactive ones.
		MeshRenderer[] _AllRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
		for (int i = 0; i < _AllRenderers.Length; i++)
		{
			_AllRenderers[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reactivates the parents only, not their pieces; EnableAllObjCat handles the pieces.
	/// </summary>
	public void EnableAllObjCatMeshes()
	{
		Debug.Log("Enable All Cat");
		for (int i = 0; i < Parents.Count; i++)
		{

			Parents[i].GetComponent<MaterialObjectController>().UnsetSelection();
			Parents[i].SetActive(true);
			Parents[i].GetComponent<MaterialObjectController>().SetNormal();

		}
	}


	public void MaleSetupOn(string name)
	{
		GatherChilds();
		for (int i = 0; i < Parents.Count; i++)
		{
			// Transform.Find with a plain name checks direct children only, so only pieces one
			// level under each parent are matched.
			if (Parents[i].transform.Find(name))
			{
				Parents[i].transform.Find(name).gameObject.SetActive(true);
			}
		}
	}

	public void MaleSetupOff(string name)
	{
		GatherChilds();
		for (int i = 0; i < Parents.Count; i++)
		{
			if (Parents[i].transform.Find(name))
			{
				Parents[i].transform.Find(name).gameObject.SetActive(false);
			}
		}
	}

	public void FeMaleSetupOn(string name)
	{
		GatherChilds();
		for (int i = 0; i < Parents.Count; i++)
		{
			if (Parents[i].transform.Find(name))
			{
				Parents[i].transform.Find(name).gameObject.SetActive(true);
			}
		}
	}

	public void FeMaleSetupOff(string name)
	{
		GatherChilds();
		for (int i = 0; i < Parents.Count; i++)
		{
			if (Parents[i].transform.Find(name))
			{
				Parents[i].transform.Find(name).gameObject.SetActive(false);
			}
		}
	}

	public void BothSetup(string name)
	{
		for (int i = 0; i < Parents.Count; i++)
		{

		}
	}

}
