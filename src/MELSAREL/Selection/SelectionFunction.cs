/*
 * Toggles isolation, hiding and fading for the parts in the shared SelectionItems.SelectedItems
 * list, and fades or restores every other tagged body part. The instance Call* methods are button
 * and toggle entry points that forward to static workers. The isolation flag, the saved field of
 * view and the isolated list are therefore shared by every instance. Isolating moves the selected
 * parts to another layer, swaps the main camera's culling mask, locks the tool bars and bottom
 * buttons, and saves the camera's field of view. The next call reverses each step and passes that
 * field of view back to CenterCam.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MELSAREL.Selection
{
    public class SelectionFunction : MonoBehaviour
    {
        /// <summary>
        /// Shared across instances and flipped on every CallisolateItem call, so isolation is a
        /// two-state toggle and the first call turns it on.
        /// </summary>
        private static bool IsolateOn = false;
        /// <summary>
        /// Once isolation starts, this refers to the same list object as
        /// SelectionItems.SelectedItems rather than a copy. It therefore holds whatever that list
        /// contains when isolation ends.
        /// </summary>
        private static List<GameObject> TargetIsolation = new List<GameObject>();
        /// <summary>
        /// The selected parts that were faded when isolation began, faded again when it ends.
        /// </summary>
        private static List<GameObject> FadedBeforeIsolation = new List<GameObject>();

        /// <summary>
        /// Both tool bar groups are made non-interactable for as long as isolation is on, and
        /// restored when it ends.
        /// </summary>
        public CanvasGroup LeftToolBar;
        public CanvasGroup RightToolBar;

        //Bottom
        public Toggle HideBtn;
        public Toggle BackBtn;
        public Toggle FadeBtn;
        public Toggle FadeOthersBtn;

        /// <summary>
        /// The main camera's field of view, saved when isolation starts and handed to
        /// CenterCam.ReturnFromIsolateCall when it ends.
        /// </summary>
        private static float FoVCameraiSO;

        public void CallisolateItem()
        {
            // Flipped first so that the branch below and IsolateSelection both see the new state.
            IsolateOn = !IsolateOn;
            if (IsolateOn)
            {
                TargetIsolation = SelectionItems.SelectedItems;
                FoVCameraiSO = Camera.main.fieldOfView;
                LeftToolBar.interactable = false;
                RightToolBar.interactable = false;
                HideBtn.interactable = false;
                BackBtn.interactable = false;
                FadeBtn.interactable = false;
                FadeOthersBtn.interactable = false;
            }
            else
            {
                LeftToolBar.interactable = true;
                RightToolBar.interactable = true;
                HideBtn.interactable = true;
                BackBtn.interactable = true;
                FadeBtn.interactable = true;
                FadeOthersBtn.interactable = true;
            }

            // Runs after the buttons are locked or unlocked. With no selected items it does
            // nothing, but the flag and the button states have still changed.
            IsolateSelection();
        }

        public static void IsolateSelection()
        {
            if (SelectionItems.SelectedItems.Count > 0)
            {
                // Each selected part is moved to the other layer and loses its fade and selection
                // colour. The culling-mask changes are repeated for every part, but clearing one
                // bit and setting another gives the same mask each time.
                if (IsolateOn)
                {
                    for (int i = 0; i < SelectionItems.SelectedItems.Count; i++)
                    {
                        //Store isFaded state
                        var IfFadedisActive = SelectionItems.SelectedItems[i].GetComponent<MaterialObjectController>().IsFaded;
                        if (IfFadedisActive) FadedBeforeIsolation.Add(SelectionItems.SelectedItems[i]);

                        SelectionItems.SetAddEnum("Isolate");
                        SelectionItems.SelectedItems[i].layer = 9;
                        FindObjectOfType<CenterCam>().ReturnFromIsolateGetPos();
                        // Example: for a layer index of 3, 1 << 3 is 8, and &= ~8 clears only that
                        // bit. Every other layer stays visible, and the next line sets the Isolate
                        // layer's bit.
                        Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("Body"));
                        Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("Isolate");

                        //Reset isFaded state
                        SelectionItems.SelectedItems[i].GetComponent<MaterialObjectController>().IsFaded = false;
                        // Clears the highlight from every selected part on each pass. The part
                        // itself is then set to normal and unselected, so isolated parts render
                        // with neither fade nor selection colour.
                        SelectionItems.IsolateRemoveColor();
                        SelectionItems.SelectedItems[i].GetComponent<MaterialObjectController>().SetNormal();
                        SelectionItems.SelectedItems[i].GetComponent<MaterialObjectController>().UnsetSelection();
                    }

                    if (SelectionItems.SelectedItems.Count > 0)
                    {
                        // Centres the view on the first selected part only, however many parts are
                        // isolated.
                        GameObject.Find("ModelController").GetComponent<DataShowController>().CustomCenterItem(SelectionItems.SelectedItems[0]);
                    }

                }
                else
                {
                    // Reverses isolation for every selected part: the part goes back to the other
                    // layer, Body becomes visible again, Isolate is hidden, and the saved field of
                    // view is passed back to CenterCam.
                    for (int i = 0; i < SelectionItems.SelectedItems.Count; i++)
                    {
                        //Read the isFaded state stored when isolation began
                        var IfFadedisActive = FadedBeforeIsolation.Remove(SelectionItems.SelectedItems[i]);

                        SelectionItems.SetAddEnum("None");
                        FindObjectOfType<CenterCam>().ReturnFromIsolateCall(FoVCameraiSO);
                        SelectionItems.SelectedItems[i].layer = 8;
                        Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("Body");
                        Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("Isolate"));
                        SelectionItems.SelectedItems[i].GetComponent<MaterialObjectController>().isSelected = false;

                        //Reset isFaded state
                        if (IfFadedisActive)
                        {
                            // The fade is reapplied only if the part was faded when isolation
                            // began.
                            SelectionItems.SelectedItems[i].GetComponent<MaterialObjectController>().SetFade();
                        }

                        // Reapplies the selection colour to every part in TargetIsolation. Because
                        // this loop sits inside the outer loop, each part is coloured once for
                        // every selected part.
                        for (int j = 0; j < TargetIsolation.Count; j++)
                        {
                            SelectionItems.IsolateAddedColor(TargetIsolation[j]);
                        }

                    }
                }
            }
        }

        public void CallDeisolateItem()
        {
            DeIsolateSelection();
        }

        public static void DeIsolateSelection()
        {

        }

        public void CallHideSelection()
        {
            HideSelection();
        }

        /// <summary>
        /// The first selected part's active state decides the direction for all of them. If it is
        /// active, every part is deactivated; otherwise every part is reactivated. A mixed
        /// selection therefore ends up uniform.
        /// </summary>
        public static void HideSelection()
        {
            if (SelectionItems.SelectedItems.Count > 0)
            {
                if (SelectionItems.SelectedItems[0].activeSelf)
                {
                    for (int i = 0; i < SelectionItems.SelectedItems.Count; i++)
                    {
                        SelectionItems.SelectedItems[i].SetActive(false);
                        // Only the hide direction records a history entry; showing the parts again
                        // records nothing.
                        History.MELSAREL_History.HideItemControls(SelectionItems.SelectedItems[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < SelectionItems.SelectedItems.Count; i++)
                    {
                        //if a item is added then the function to get data will make all paretns and its childs be unset so it dosnt loose its color
                        if (i != 0 && SelectionItems.SelectedMode == SelectionItems.SelectionModes.Single)
                        {
                            // In Single mode every part after the first loses its selection
                            // colour, which leaves only index 0 highlighted.
                            SelectionItems.SelectedItems[i].GetComponent<MaterialObjectController>().UnsetSelection();
                        }
                        Debug.Log("Unset All");
                        SelectionItems.SelectedItems[i].SetActive(true);
                    }
                }
            }
        }

        public void CallFadeOutSelection()
        {
            FadeSelection();
        }

        /// <summary>
        /// Each part is toggled by its own IsFaded flag, so in a mixed selection the faded parts
        /// return to normal and the others fade. Every selected part needs a
        /// MaterialObjectController, or reading IsFaded throws.
        /// </summary>
        public static void FadeSelection()
        {
            for (int i = 0; i < SelectionItems.SelectedItems.Count; i++)
            {
                if (SelectionItems.SelectedItems[i].GetComponent<MaterialObjectController>().IsFaded)
                {
                    SelectionItems.SelectedItems[i].SendMessage("SetNormal", SendMessageOptions.DontRequireReceiver);
                    SelectionItems.SelectedItems[i].SendMessage("RemoveColorsOverlay", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    SelectionItems.SelectedItems[i].SendMessage("SetFade", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        public void CallFadeOutOthers( string isFaded )
        {
            FadeOthers( isFaded );
        }
        /// <summary>
        /// isFaded is a string flag: exactly "ON" fades the other parts, and any other value,
        /// including null, restores them.
        /// </summary>
        public static void FadeOthers(string isFaded)
        {

            // FindGameObjectsWithTag returns only active objects, so hidden parts are not faded or
            // restored.
            var _list_targets = GameObject.FindGameObjectsWithTag("Body");
            var targetsFaded_list = new List<GameObject>();

            for (int i = 0; i < _list_targets.Length; i++)
            {
                //Only get objects that have mesh, and are not selected
                if (_list_targets[i].GetComponent<Renderer>())
                {
                    if (!SelectionItems.SelectedItems.Contains(_list_targets[i]))
                    {
                        targetsFaded_list.Add(_list_targets[i]);
                    }
                }
            }

            for (int i = 0; i < targetsFaded_list.Count; i++)
            {
                if (!targetsFaded_list[i].GetComponent<MaterialObjectController>())
                {
                    // A controller is added to parts that lack one, so the SendMessage calls below
                    // always have a receiver.
                    targetsFaded_list[i].AddComponent<MaterialObjectController>();
                }

                if (isFaded == "ON")
                {
                    targetsFaded_list[i].SendMessage("SetFade", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    targetsFaded_list[i].SendMessage("UnsetSelection", SendMessageOptions.DontRequireReceiver);
                    targetsFaded_list[i].SendMessage("SetNormal", SendMessageOptions.DontRequireReceiver);
                }
            }
        }

    }

}
