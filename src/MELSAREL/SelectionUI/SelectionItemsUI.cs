/*
 * Shows the panel that matches the selection mode. That is either a single-item window with the
 * part name and hide and fade toggles, or a multi-item window with a count and one spawned row per
 * part. SelectionItems on the same object calls SetUIMode, SetSingleWindowInfo,
 * AddMultipleSelected and RemoveMultipleSelected through SendMessage. Update then reapplies panel
 * visibility every frame from the mode that SetUIMode cached.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace MELSAREL.SelectionUI
{
    public class SelectionItemsUI : MonoBehaviour
    {
        public GameObject SingleSelectionMenu;
        public GameObject MultiSelectionMenu;

        /// <summary>
        /// Static copies of the two menus, set in Awake. SetUIMode returns early until both are
        /// set.
        /// </summary>
        public static GameObject SingleSelectionMenuS;
        public static GameObject MultiSelectionMenuS;

        /// <summary>
        /// The mode cached by SetUIMode. Update decides visibility from this value, so visibility
        /// changes only after SetUIMode has run.
        /// </summary>
        public Selection.SelectionItems.SelectionModes SelectMode;


        //Single Selection Windows
        [Header("Single Window")]
        public TextMeshProUGUI HeaderSingle;
        //Toggle Hide
        public Toggle HideSingle;
        //Toggle Fade
        public Toggle FadeSingle;
        //Toggle Fade others
        public Toggle FadeOthersSingle;

        //Multiple Selection Windows
        [Header("Multi Window")]
        public Text HeaderMulti;
        //Toggle Hide
        public Toggle HideMulti;
        //Toggle Fade
        public Toggle FadeMulti;
        //Toggle Fade others
        public Toggle FadeOthersMulti;

        public GameObject MultipleHolder;
        public GameObject MultiplePrefab;
        /// <summary>
        /// Kept parallel to LocalNameSelected: the row at index i belongs to the name at index i.
        /// </summary>
        public List<GameObject> MultipleItemsSpawned = new List<GameObject>();
        public List<string> MultipleItemName = new List<string>();


        //set UI Mode
        public void SetUIMode()
        {
            if (MultiSelectionMenuS == null || SingleSelectionMenuS == null)
            {
                return;
            }

            SelectMode = Selection.SelectionItems.SelectedMode;

            // Single hides only the multi menu; Update shows the single menu once something is
            // selected. Modes not listed here leave both menus as they are, and Update then hides
            // both.
            switch (SelectMode)
            {
                case Selection.SelectionItems.SelectionModes.Single:
                    MultiSelectionMenuS.SetActive(false);
                    break;


                case Selection.SelectionItems.SelectionModes.Multiple:
                    SingleSelectionMenuS.SetActive(false);
                    MultiSelectionMenuS.SetActive(true);
                    break;
                case Selection.SelectionItems.SelectionModes.Topographic:
                    SingleSelectionMenuS.SetActive(false);
                    MultiSelectionMenuS.SetActive(false);
                    break;
            }
        }

        //Set Window Info
        public void SetSingleWindowInfo(string ItemName)
        {
            //Get Object Name
            HeaderSingle.text = ItemName;

            //Get Buttons active states
            gameObject.SendMessage("SelectItemObj", Selection.SelectionItems.SelectedItems[0]);

            //Set Hide On / Off Toggle
            if (Selection.SelectionItems.SelectedItems[0].activeSelf)
            {
                //Send a message to the button and disable it to prevent the function being called on "setisOn"
                HideSingle.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);

                HideSingle.isOn = false;

                //Finally activate again the messages
                HideSingle.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);

            }
            else
            {
                // This pauses only persistent listener 0, just as above. Listeners added from code
                // would still fire when isOn changes.
                HideSingle.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);

                HideSingle.isOn = true;

                HideSingle.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            }

            //Set Fade On / Off Toggle
            if (Selection.SelectionItems.SelectedItems[0].GetComponent<MaterialObjectController>().IsFaded)
            {
                //Send a message to the button and disable it to prevent the function being called on "setisOn"
                FadeSingle.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);

                FadeSingle.isOn = true;

                //Finally activate again the messages
                FadeSingle.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);

            }
            else
            {
                FadeSingle.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);

                FadeSingle.isOn = false;

                FadeSingle.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            }
        }

        /// <summary>
        /// Names of the parts that have rows, parallel to MultipleItemsSpawned.
        /// </summary>
        List<string> LocalNameSelected = new List<string>();
        //Add items to the multiple selection window
        public void AddMultipleSelected(GameObject item)
        {
            GameObject RuntimeParent;
            RuntimeParent = Instantiate(MultiplePrefab);
            // Passing false keeps the prefab's local layout under MultipleHolder instead of
            // preserving its world position.
            RuntimeParent.transform.SetParent(MultipleHolder.transform, false);

            //Set name
            RuntimeParent.transform.GetChild(1).GetComponent<Text>().text = item.name;
            RuntimeParent.transform.GetChild(2).GetComponent<UIFollow>().Obj = item;

            MultipleItemsSpawned.Add(RuntimeParent);
            LocalNameSelected.Add(item.name);
            RuntimeParent.SetActive(true);
        }

        //Remove items from the multiple selection window
        public void RemoveMultipleSelected(GameObject item)
        {
            // Rows are matched by name, so when two parts share a name, IndexOf finds the first
            // matching row.
            if (LocalNameSelected.Contains(item.name))
            {
                int index = LocalNameSelected.IndexOf(item.name);
                Destroy(MultipleItemsSpawned[index]);
                MultipleItemsSpawned.RemoveAt(index);
                LocalNameSelected.RemoveAt(index);
            }
        }

        //Clear all items and remove when the selection is complete
        public void ClearMultipleSelected()
        {
            // Destroy takes effect at the end of the frame, but both lists are cleared at once, so
            // they read as empty straight away.
            if (MultipleItemsSpawned.Count > 0)
            {
                for (int i = 0; i < MultipleItemsSpawned.Count; i++)
                {
                    Destroy(MultipleItemsSpawned[i]);
                }
                MultipleItemsSpawned.Clear();
                LocalNameSelected.Clear();
            }

        }

        private void Update()
        {
            // Runs every frame and overrides any other SetActive on the menus. Example: in
            // Multiple with 3 parts the header reads "3", and when the count reaches 0 every row
            // is destroyed.
            if (SelectMode == Selection.SelectionItems.SelectionModes.Single && Selection.SelectionItems.SelectedItems.Count > 0)
            {
                MultiSelectionMenuS.SetActive(false);
                SingleSelectionMenuS.SetActive(true);
            }
            else if (SelectMode == Selection.SelectionItems.SelectionModes.Multiple)
            {
                if (!MultiSelectionMenuS.activeSelf)
                {
                    MultiSelectionMenuS.SetActive(true);
                }
                SingleSelectionMenuS.SetActive(false);

                HeaderMulti.text = Selection.SelectionItems.SelectedItems.Count.ToString();

                if (Selection.SelectionItems.SelectedItems.Count == 0)
                {
                    ClearMultipleSelected();
                }
            }
            else
            {
                MultiSelectionMenuS.SetActive(false);
                SingleSelectionMenuS.SetActive(false);
            }
        }

        public void Awake()
        {
            SingleSelectionMenuS = SingleSelectionMenu;
            MultiSelectionMenuS = MultiSelectionMenu;
        }

    }
}
