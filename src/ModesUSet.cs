/*
 * Keeps the mode toggles and side menus in step with the global MELSAREL selection mode.
 * ChangeSelectionModeUI first hides every menu with SwitchOff and turns every toggle off with
 * SwitchOffAll. It then shows the menus and turns on the toggle that belong to the current mode.
 * Each toggle is changed while its persistent listeners are briefly set to Off, so changing isOn
 * from code does not run the handlers wired in the inspector as if the user had clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModesUSet : MonoBehaviour
{
    /// <summary>
    /// Search, Precons and Favorite are handled as having two persistent onValueChanged listeners
    /// (indices 0 and 1); the other toggles have only one.
    /// </summary>
    public Toggle Search;
    public Toggle Precons;
    public Toggle Topographic;
    public Toggle Multiselect;
    public Toggle Favorite;
    public Toggle _Animation;
    public Button ScreenShot;
    public Button Gender_M;
    public Button Gender_F;

    public GameObject RightMenu;
    public GameObject TopographicMenu;
    public GameObject RegionalMenu;
    public GameObject SearchMenu;
    public GameObject FavoriteMenu;
    public GameObject AnimationMenu;
    public GameObject AnimationsHolder;

    /// <summary>
    /// Turns every mode toggle off without running its persistent listeners; each listener is set
    /// back to RuntimeOnly afterwards so user clicks still reach it.
    /// </summary>
    public void SwitchOffAll()
    {
        Search.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
        Search.onValueChanged.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.Off);
        Search.isOn = false;
        // RuntimeOnly is restored only after isOn has changed, because the change event is raised
        // inside the isOn setter.
        Search.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        Search.onValueChanged.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.RuntimeOnly);

        Multiselect.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
        Multiselect.isOn = false;
        Multiselect.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);

        Topographic.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
        Topographic.isOn = false;
        Topographic.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);

        Precons.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
        Precons.onValueChanged.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.Off);
        Precons.isOn = false;
        Precons.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        Precons.onValueChanged.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.RuntimeOnly);

        Favorite.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
        Favorite.onValueChanged.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.Off);
        Favorite.isOn = false;
        Favorite.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        Favorite.onValueChanged.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.RuntimeOnly);

        _Animation.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
        _Animation.isOn = false;
        _Animation.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
    }
    /// <summary>
    /// Hides all six menus; AnimationsHolder is not touched here.
    /// </summary>
    public void SwitchOff()
    {
        RightMenu.SetActive(false);
        TopographicMenu.SetActive(false);
        RegionalMenu.SetActive(false);
        SearchMenu.SetActive(false);
        FavoriteMenu.SetActive(false);
        AnimationMenu.SetActive(false);
    }
    /// <summary>
    /// The order matters: menus and toggles are cleared first, so only the ones for the current
    /// mode end up on. For example, in Regional mode RightMenu and RegionalMenu are shown and
    /// Precons is on, while every other menu is hidden and every other toggle is off.
    /// </summary>
    public void ChangeSelectionModeUI()
    {
        SwitchOff();
        SwitchOffAll();
        // Single, the single-selection mode, shows only RightMenu and leaves every toggle off.
        if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Single)
        {
            RightMenu.SetActive(true);
        }
        else if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Topographic)
        {
            TopographicMenu.SetActive(true);
            // Topographic gets its own menu instead of RightMenu.
            Topographic.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
            Topographic.isOn = true;
            Topographic.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        }
        else if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Search)
        {
            Search.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
            Search.onValueChanged.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.Off);
            Search.isOn = true;
            Search.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            Search.onValueChanged.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            // CheckColor is called after isOn is set, so it runs against the toggle's new state.
            Search.GetComponent<ToggleBackController>().CheckColor();
            SearchMenu.SetActive(true);
        }
        else if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Multiple)
        {
            // Multiple shows RightMenu, the same menu as Single, and adds only the Multiselect
            // toggle.
            RightMenu.SetActive(true);
            Multiselect.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
            Multiselect.isOn = true;
            Multiselect.GetComponent<ToggleBackController>().CheckColor();
            Multiselect.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        }
        else if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Favorite)
        {
            // Favorite shows only FavoriteMenu, and both Favorite listeners are muted while the
            // toggle is switched on.
            FavoriteMenu.SetActive(true);
            Favorite.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
            Favorite.onValueChanged.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.Off);
            Favorite.isOn = true;
            Favorite.GetComponent<ToggleBackController>().CheckColor();
            Favorite.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            Favorite.onValueChanged.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        }
        else if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Regional)
        {
            Precons.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
            Precons.onValueChanged.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.Off);
            Precons.isOn = true;
            Precons.GetComponent<ToggleBackController>().CheckColor();
            Precons.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            Precons.onValueChanged.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            RightMenu.SetActive(true);
            RegionalMenu.SetActive(true);
        }
        else if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Animation)
        {
            // Animation is the only mode that also activates AnimationsHolder, and nothing in this
            // class deactivates it again.
            AnimationMenu.SetActive(true);
            AnimationsHolder.SetActive(true);
            _Animation.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
            _Animation.isOn = true;
            _Animation.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        }
    }
}
