// Scene 1: the search panel. SearchController on ModelController with the search field, the "only active parts"
// toggle, the SearchHolder for the result rows, the row template (icon, label, hide and focus buttons) and Results.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene1
    {
        static partial void BuildSearch()
        {
            var search = ModelController.GetComponent<SearchController>();
            search._PartsController = ModelController.GetComponent<PartsContoller>();
            search.MainHolder = ModelRoot;
            var menu = Ui.Node("SearchMenu", UiRoot.transform).transform;
            search.SearchWindow = menu.gameObject;
            search.SearchText = Ui.Field("SearchField", menu);
            search.SearchText.onValueChanged.AddPersistentListener(search, "CallSearch");
            search.ActOn = Ui.Toggle("OnlyActive", menu);
            search.EnableButtonExit = Ui.Button("CloseSearch", menu, search, "CloseSearch").gameObject;
            search.EnableButtonExit.SetActive(false);
            Ui.Text("Results", menu);
            Ui.Node("SearchHolder", menu);

            var row = Ui.Node("SearchRow", menu);
            Ui.Add<Image>("Icon", row.transform);
            Ui.Text("Label", row.transform);
            var hide = Ui.Add<SearchButton>("Hide", row.transform);
            hide.gameObject.AddComponent<Image>();
            hide.SearchButton_Hide = true;
            var focus = Ui.Add<SearchButton>("Focus", row.transform);
            focus.gameObject.AddComponent<Image>();
            focus.SearchButton_Focus = true;
            hide.HideBtn = focus.gameObject;
            row.SetActive(false);
            search.SearchPrefab = row;
        }
    }
}
