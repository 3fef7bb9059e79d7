/*
 * Keeps a multi-selection of body parts. Each MatC entry remembers a part, its renderer's
 * materials and their original colours, so the part can be tinted with SelectMultiColor and
 * restored later. Adding a part already present removes it and restores its colours, and adding a
 * new one records it and tints it. The hide and fade actions set IsEditSelection, which makes the
 * next add first clear the old selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectionController : MonoBehaviour
{
    public Color SelectMultiColor;

    public GameObject SingleSelectItem;

    [System.Serializable]
    public class MultiMat
    {
        public GameObject Item;
        public int ID;
        public string nameI;
        public List<Material> MatItem = new List<Material>();
        public List<Color> ColorItem = new List<Color>();
    }

    /// <summary>
    /// Incremented on each new add and never reset in this class, so IDs do not repeat after
    /// removals or clears.
    /// </summary>
    public int TotalCounter;

    public Text TextMulti;
    public Toggle FadeAllT;
    public Toggle FadeAllOthersT;

    public List<GameObject> MultiSelect = new List<GameObject>();
    public List<Material> MultiSelectMaterial = new List<Material>();
    public List<Color> MultiSelectColor = new List<Color>();
    public List<int> MultiID = new List<int>();
    public List<string> MultiName = new List<string>();
    	
    public List<Color> LocalList = new List<Color>();
    public List<MultiMat> MatC = new List<MultiMat>(0);
    public GameObject UINAME;

    bool WaitUntilEndToAdd;
    public bool IsEditSelection;

    public void Update()
    {
        // Refreshed every frame from MatC.Count.
        TextMulti.text = "Items Selected:  " + MatC.Count;
    }

    /// <summary>
    /// Each part's own active flag is flipped, so a selection with mixed states swaps them instead
    /// of all turning hidden.
    /// </summary>
    public void ToggleHideAllObjects()
    {
        IsEditSelection = true;
        if (MatC.Count > 0)
        {
            for (int i = 0; i < MatC.Count; i++)
            {
                if (!MatC[i].Item.activeSelf)
                {
                    MatC[i].Item.SetActive(true);
                }
                else
                {
                    MatC[i].Item.SetActive(false);
                }
            }
        }
    }

    public void AddMutliItem(GameObject ItemToAdd)
    {
        // After a hide or fade action, the next add starts a fresh selection.
        if(IsEditSelection)
		{
			ClearMultiMaterial();
			IsEditSelection = false;
		}

		bool IsExist = false;
		
		int indexcount = 0;
		// The loop has no break, so the last entry holding this part is the one used.
		for(int _i = 0; _i < MatC.Count; _i++)
		{
			if (MatC[_i].Item == ItemToAdd)
			{
				IsExist  = true;
				indexcount = _i;
			}
		}
		// An existing item counts as a deselect: its original colours come back and it leaves
		// MatC.
		if(IsExist)
		{
			for (int i = 0; i < MatC[indexcount].ColorItem.Count; i++)
			{
				MatC[indexcount].MatItem[i].color = MatC[indexcount].ColorItem[i];
			}
			
			MatC[indexcount].Item.SendMessage("UnsetSelection",SendMessageOptions.DontRequireReceiver);
			MatC.RemoveAt(indexcount);

			// Every remaining selected part gets a MaterialObjectController if it lacks one.
			for (int i = 0; i < MatC.Count; i++)
			{
				if (!MatC[i].Item.GetComponent<MaterialObjectController>())
                {
					MatC[i].Item.AddComponent<MaterialObjectController>();
				}
			}
		}
		else
		{
			// When the EnableG toggle is on, it is switched off, and the current selection is
			// hidden and cleared before the new part is added.
			if (GameObject.Find("EnableG").GetComponent<Toggle>().isOn)
			{
				GameObject.Find("EnableG").GetComponent<Toggle>().isOn = false;

				if (MatC.Count > 0)
				{
					for (int i = 0; i < MatC.Count; i++)
					{
						MatC[i].Item.SetActive(false);
					}
				}

				ClearMultiMaterial();
			}

			TotalCounter += 1;
			List<Material> MaterialItem = new List<Material>();
			List<Color> ColorItem = new List<Color>();
			// Renderer.materials returns this renderer's own material instances, so the tint and
			// the later restore touch only this object.
			for (int i = 0 ; i < ItemToAdd.GetComponent<Renderer>().materials.Length; i++)
			{
				MaterialItem.Add(ItemToAdd.GetComponent<Renderer>().materials[i]);
				ColorItem.Add(ItemToAdd.GetComponent<Renderer>().materials[i].color);
			}

			// ID is TotalCounter minus one, so the first part ever added gets 0.
			MatC.Add(new MultiMat { Item = ItemToAdd,  ID = TotalCounter-1,nameI = ItemToAdd.name, MatItem = MaterialItem, ColorItem =  ColorItem});
            
			for(int i = 0; i < ItemToAdd.GetComponent<Renderer>().materials.Length; i++)
            {
				ItemToAdd.GetComponent<Renderer>().materials[i].color = SelectMultiColor;
			}
		}
		
		WaitUntilEndToAdd = false;
	}
	
	/// <summary>
	/// Restores each recorded colour and sends UnsetSelection once per material. It then empties
	/// MatC and the Multi lists.
	/// </summary>
	public void ClearMultiMaterial()
    {
        if (MatC.Count > 0)
        {
            for (int _itemToRemove = 0; _itemToRemove < MatC.Count; _itemToRemove++)
            {
				for (int i = 0; i < MatC[_itemToRemove].MatItem.Count; i++)
				{
					MatC[_itemToRemove].MatItem[i].color = MatC[_itemToRemove].ColorItem[i];
					MatC[_itemToRemove].Item.SendMessage("UnsetSelection",SendMessageOptions.DontRequireReceiver);
				}
			}
        }
		
        MatC.Clear();
        MultiSelect.Clear();
	    MultiSelectMaterial.Clear();
	    MultiSelectColor.Clear();
        MultiID.Clear();
        MultiName.Clear();
    }

    /// <summary>
    /// With FadeAllT on, each selected part gets SetFade; with it off, each gets UnsetSelection
    /// followed by SetNormal.
    /// </summary>
    public void FadeAllSelected()
    {
        IsEditSelection = true;
		
        for (int i = 0; i < MatC.Count; i++)
        {
            if (!MatC[i].Item.GetComponent<MaterialObjectController>())
            {
                MatC[i].Item.AddComponent<MaterialObjectController>();
            }
			
            if(!FadeAllT.isOn)
            {
                MatC[i].Item.SendMessage("UnsetSelection",SendMessageOptions.DontRequireReceiver);
                MatC[i].Item.SendMessage("SetNormal",SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                MatC[i].Item.SendMessage("SetFade",SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Takes every object tagged Body that has a Renderer, drops the selected parts, and then fades
    /// or restores the rest according to FadeAllOthersT.
    /// </summary>
    public void FadeAllOthers()
    {
        IsEditSelection = true;
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Body");

        List<GameObject> Objes = new List<GameObject>();
        for (int _item = 0; _item < objs.Length; _item++)
        {
            if (objs[_item].GetComponent<Renderer>())
            {
                Objes.Add(objs[_item]);
            }
        }

        // Removing the MatC items leaves only unselected bodies in Objes.
        for (int i = 0; i < Objes.Count; i++)
        {
            for (int e = 0; e < MatC.Count; e++)
            {
                Objes.Remove(MatC[e].Item);
            }
        }

        for (int i = 0; i < Objes.Count; i++)
        {
            if (!Objes[i].GetComponent<MaterialObjectController>())
            {
                Objes[i].AddComponent<MaterialObjectController>();
            }
            if(FadeAllOthersT.isOn)
            {
                Objes[i].SendMessage("SetFade",SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Objes[i].SendMessage("UnsetSelection",SendMessageOptions.DontRequireReceiver);
                Objes[i].SendMessage("SetNormal",SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Sends UnsetSelection only; the tinted colours and the MatC entries stay as they are.
    /// </summary>
    public void UnSelectedAllItems()
    {
        for (int i = 0; i < MatC.Count; i++)
        {
            MatC[i].Item.SendMessage("UnsetSelection",SendMessageOptions.DontRequireReceiver);
        }
    }
}
