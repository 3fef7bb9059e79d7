/*
 * Hides body parts and keeps a static undo list of them, shared by all instances. HideItemControls
 * deactivates an object and records it once. UndoCallHistory restores the most recently hidden
 * object, and UnHideAll restores every recorded one and then empties the list. Restored objects
 * that have both a Renderer and a MaterialObjectController also get UnsetSelection, so they come
 * back without a selection tint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MELSAREL.History
{
    ///<summary>
    ///This script is used for MELSAREL_History
    ///</summary>
    public class MELSAREL_History : MonoBehaviour
    {
        /// <summary>
        /// Copy of the list's count, refreshed every frame so it can be viewed in the inspector.
        /// </summary>
        public int UndoArrayLengthHistory;
        public static ArrayList undoArrayHistory = new ArrayList();/*undo capabilities*/
        public static GameObject undoGameObjectHistory;
        void Start()
        {
        }

        void Update()
        {
            UndoArrayLengthHistory = undoArrayHistory.Count;
        }

        public static void HideItemControls(GameObject HideItemSelected)
        {

            HideItemSelected.SetActive(false);
            if (HideItemSelected != null)
                if (!undoArrayHistory.Contains(HideItemSelected))
                {
                    undoArrayHistory.Add(HideItemSelected);
                }
        }

        public void UnHideAll()
        {
            if (undoArrayHistory.Count != 0)
            {
                for (int i = 0; i < undoArrayHistory.Count; i++)
                {
                    // Restores objects in the order they were hidden.
                    undoGameObjectHistory = (undoArrayHistory[i] as GameObject);
                    undoGameObjectHistory.SetActive(true);
                    if (undoGameObjectHistory.GetComponent<Renderer>() && undoGameObjectHistory.GetComponent<MaterialObjectController>())
                        undoGameObjectHistory.GetComponent<MaterialObjectController>().UnsetSelection();
                }
            }
            ResetUndoList();
        }

        public void ResetUndoList()
        {
            undoArrayHistory.Clear();
        }

        public void UndoCallHistory()
        {
            if (undoArrayHistory.Count != 0)
            {
                undoGameObjectHistory = (undoArrayHistory[undoArrayHistory.Count - 1] as GameObject);
                if (undoGameObjectHistory)
                {
                    if (undoGameObjectHistory.GetComponent<Renderer>() && undoGameObjectHistory.GetComponent<MaterialObjectController>())
                        undoGameObjectHistory.GetComponent<MaterialObjectController>().UnsetSelection();
                    undoGameObjectHistory.SetActive(true);
                }
                // The last entry goes even if its object was destroyed since. For example, hiding
                // A then B and undoing once shows B and leaves [A].
                undoArrayHistory.RemoveAt(undoArrayHistory.Count - 1);
            }
        }
    }
}
