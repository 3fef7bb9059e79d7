/*
 * Holds the global selection: a static list of selected parts, the current selection and add
 * modes, and values loaded from the GeneralSettings asset. Almost everything is static and reaches
 * the sibling UI component through SelfObject.SendMessage, so Awake must run before any static
 * method. A tap goes through SetSelectedItem, which clears, adds or toggles parts depending on the
 * mode. Adding highlights the part and updates the UI window or row; removing reverses both. Every
 * mode change clears the whole selection first.
 */
using System.Collections.Generic;
using UnityEngine;
using MELSAREL.SelectionUI;

namespace MELSAREL.Selection
{
    /// <summary>
    /// The UI component is required on the same object because SetUIMode, SetSingleWindowInfo and
    /// the multi-list messages are sent to this GameObject with SendMessage.
    /// </summary>
    [RequireComponent(typeof(SelectionItemsUI))]
    public class SelectionItems : MonoBehaviour
    {
        /// <summary>
        /// This is the shared selection list. Order matters, because the hide and info-window code
        /// treats index 0 as the main part. It is emptied when this component is disabled or
        /// destroyed.
        /// </summary>
        public static List<GameObject> SelectedItems = new List<GameObject>();
        private static GeneralSettings_SO GenSettings;

        //Color Settings//
        Color SingleSelectionColor;
        Color MultiSelectionColor;

        //Time Settings//
        float FadeTime;

        public enum SelectionModes
        {
            Single, Multiple, Topographic, Deseases, Search, Regional, Draw, Favorite, Animation
        }

        public enum AddModes
        {
            None, Pins, Surface, Isolate
        }

        public CenterCam _CenterCam;

        /// <summary>
        /// Starts as Single, the enum's default value.
        /// </summary>
        public static SelectionModes SelectedMode;
        public static AddModes AddMode;

        /// <summary>
        /// The string form of the last requested mode, after the Ctrl and repeat rules in
        /// SetSelectionEnum have been applied.
        /// </summary>
        public static string Selection;
        public static string Modes;

        /// <summary>
        /// Set in Awake, and every static SendMessage goes to this object, so static calls made
        /// before Awake throw. If several instances exist, the last one to wake owns it.
        /// </summary>
        static GameObject SelfObject;

        private void Awake()
        {
            SelfObject = gameObject;

            // Resources.Load returns null when the asset is not found, and the next line would
            // then throw.
            GenSettings = Resources.Load<GeneralSettings_SO>("ScriptableObjects/GeneralSettings");
            SingleSelectionColor = GenSettings.SingleSelectionColor;
            MultiSelectionColor = GenSettings.MultiSelectionColor;
            FadeTime = GenSettings.FadeTimeSelection;
            Selection = "Single";

            // Runs the full mode setup at startup, which also clears the selection and sends the
            // UI mode messages. Since SelectedMode already equals Single, the mode becomes
            // Multiple if Left Ctrl is held and Single otherwise.
            SetSelectionEnum("Single");
        }

        public void SetSelectionMode(string Mode)
        {
            SetSelectionEnum(Mode);
        }

        public void SetAddedMode(string Mode)
        {
            SetAddEnum(Mode);
        }

        /// <summary>
        /// Strings other than "None" and "Isolate" leave AddMode unchanged.
        /// </summary>
        public static void SetAddEnum(string SelectionSet)
        {
            switch (SelectionSet)
            {
                case "None":
                    AddMode = AddModes.None;
                    break;
                case "Isolate":
                    AddMode = AddModes.Isolate;
                    break;
            }
        }



        static Dictionary<string, int> hl;
        /// <summary>
        /// Choosing the current mode again falls back to Single unless Left Ctrl is held, and
        /// holding Left Ctrl switches to Multiple unless the mode is already Multiple. Examples: in
        /// Topographic without Ctrl, "Topographic" becomes "Single". In Single with Ctrl, "Search"
        /// becomes "Multiple". In Multiple with Ctrl, "Search" stays "Search".
        /// </summary>
        public static void SetSelectionEnum(string SelectionSet)
        {
            if (SelectionSet == SelectedMode.ToString())
            {
                if (!Input.GetKey(KeyCode.LeftControl))
                {
                    SelectionSet = "Single";
                }
            }
            print(SelectionSet + " /" + SelectedMode.ToString());

            if (Input.GetKey(KeyCode.LeftControl))
            {
                if (SelectedMode.ToString() != "Multiple")
                {
                    SelectionSet = "Multiple";
                }
            }

            Selection = SelectionSet;


            // An unknown string falls to the default case and selects Single without clearing the
            // parent lines.
            switch (Selection)
            {
                case "Single":
                    SelfObject.SendMessage("ClearParentLines");
                    SelectedMode = SelectionModes.Single;
                    print("Single Selection");
                    break;

                case "Multiple":
                    SelectedMode = SelectionModes.Multiple;
                    SelfObject.SendMessage("ClearParentLines");
                    print("Multiple Selection");
                    break;

                case "Topographic":
                    SelectedMode = SelectionModes.Topographic;
                    // Topographic also clears the map history and, through CallTopographicSet,
                    // asks CenterCam to position the item.
                    Map_History.ClearAll();
                    SetTopographicMode();
                    break;

                case "Deseases":
                    SelectedMode = SelectionModes.Deseases;
                    break;

                case "Search":
                    SelectedMode = SelectionModes.Search;
                    break;

                case "Regional":
                    SelectedMode = SelectionModes.Regional;
                    break;

                case "Draw":
                    SelectedMode = SelectionModes.Draw;
                    break;

                case "Favorite":
                    SelectedMode = SelectionModes.Favorite;
                    break;

                case "Animation":
                    SelectedMode = SelectionModes.Animation;
                    break;

                default:
                    SelectedMode = SelectionModes.Single;
                    break;
            }

            // Runs after the switch for every mode, so each new mode starts with no selected
            // items.
            ClearAllItems();

            if (SelectedMode == SelectionModes.Animation)
            {
                SelfObject.SendMessage("EnableAnimationHolder");
            }
            else
            {
                SelfObject.SendMessage("DisableAnimationHolder");
            }

            // RequireReceiver makes Unity log an error if no component on this object handles
            // SetUIMode.
            SelfObject.SendMessage("SetUIMode", SendMessageOptions.RequireReceiver);
            SelfObject.SendMessage("ChangeSelectionModeUI");
        }

        public static void SetTopographicMode()
        {
            // Sent as a message so that this static path can reach the instance method
            // CallTopographicSet.
            SelfObject.SendMessage("CallTopographicSet", SendMessageOptions.RequireReceiver);
        }

        public void CallTopographicSet()
        {
            FindObjectOfType<CenterCam>().PosItem();

        }
        
        //Selections

        public static void SetSelectedItem(GameObject SelectedItem)
        {
            // Single: the tapped part is centred every time, but the selection changes only when
            // the part is not already selected. Tapping the current part again therefore keeps it
            // selected.
            if (SelectedMode == SelectionModes.Single)
            {
                SelfObject.SendMessage("TapCenterItem", SelectedItem);
                if (!SelectedItems.Contains(SelectedItem))
                {
                    ClearAllItems();
                    AddSelection(SelectedItem);
                    ItemNotes.LoadNote();
                }
            }
            else if (SelectedMode == SelectionModes.Multiple)
            {
                // Multiple: AddSelection toggles, so tapping a part that is already selected
                // removes it.
                AddSelection(SelectedItem);
            }
            else if (SelectedMode == SelectionModes.Search)
            {
                // Search: the first pick drops back to Single mode and updates the UI. It then
                // selects the part as Single does, but without centring it.
                SelfObject.SendMessage("ClearParentLines");
                SelectedMode = SelectionModes.Single;
                SelfObject.SendMessage("SetUIMode", SendMessageOptions.RequireReceiver);
                SelfObject.SendMessage("ChangeSelectionModeUI");
                if (!SelectedItems.Contains(SelectedItem))
                {
                    ClearAllItems();
                    AddSelection(SelectedItem);
                    ItemNotes.LoadNote();
                }
            }
            else
            {
                // In every other mode a tap just clears the selection.
                ClearAllItems();
            }
        }



        public static void IsolateAddedColor(GameObject Target)
        {
            ApplyColor(Target);
        }
        public static void IsolateRemoveColor()
        {
            for (int i = 0; i < SelectedItems.Count; i++)
            {
                RemoveColorSingle(SelectedItems[i]);
            }
        }

        /// <summary>
        /// Toggles membership. An absent part is appended, highlighted and shown in the window; a
        /// present part is removed and un-highlighted. The multi-list row messages are sent only in
        /// Multiple mode.
        /// </summary>
        static void AddSelection(GameObject Obj)
        {
            if (!SelectedItems.Contains(Obj))
            {
                SelectedItems.Add(Obj);
                // SetSingleWindowInfo reads SelectedItems[0], so it has to run after the Add, when
                // the list is no longer empty.
                SelfObject.SendMessage("SetSingleWindowInfo", Obj.name);
                ApplyColor(Obj);
                if (SelectedMode == SelectionModes.Multiple)
                {
                    SelfObject.SendMessage("AddMultipleSelected", Obj);
                }
            }
            else
            {
                SelectedItems.Remove(Obj);
                RemoveColorSingle(Obj);
                if (SelectedMode == SelectionModes.Multiple)
                {
                    SelfObject.SendMessage("RemoveMultipleSelected", Obj);
                }
            }
        }

        
        public static void SetModeEnum(string ModeSet)
        {
            switch (ModeSet)
            {
                case "Pins":
                    AddMode = AddModes.Pins;
                    print("Pins Selection");
                    break;

                case "Surface":
                    AddMode = AddModes.Surface;
                    print("Surface Selection");
                    break;

                default:
                    print("Selected mode doesnt exist");
                    break;
            }
        }

        public static void ClearAllItems()
        {
            RemoveColorAll();
        }

        static void ApplyColor(GameObject Obj)
        {
            Obj.SendMessage("SetSelectionColor", SendMessageOptions.DontRequireReceiver);
        }

        public static void RemoveColorSingle(GameObject Obj)
        {
            iTween.StopByName("ColorChange" + Obj.name);
            Obj.SendMessage("UnsetSelection", SendMessageOptions.DontRequireReceiver);
        }

        public static void RemoveColorAll()
        {
            // Unlike RemoveColorSingle, this stops the tween named plainly "ColorChange". It then
            // unsets every part and empties the list.
            iTween.StopByName("ColorChange");
            for (int i = 0; i < SelectedItems.Count; i++)
            {
                SelectedItems[i].SendMessage("UnsetSelection", SendMessageOptions.DontRequireReceiver);
            }

            SelectedItems.Clear();
        }

        void OnDestroy()
        {
            iTween.Stop();
            SelectedItems.Clear();
        }

        /// <summary>
        /// Does the same cleanup as OnDestroy, so the static selection and any running tweens do
        /// not outlive this component.
        /// </summary>
        void OnDisable()
        {
            iTween.Stop();
            SelectedItems.Clear();
        }
    }
}
