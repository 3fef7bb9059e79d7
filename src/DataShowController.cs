/*
 * Drives the anatomy viewer's selection panel and window handling. A mouse release that did not
 * rotate the model goes through SelectItem, which raycasts and hands a hit to the MELSAREL selection
 * system; SelectItemObj then fills the name, description, Latin name and ancestor breadcrumb from
 * the parallel arrays in DataHolderLocal. DisTextSetup builds the disease list, and the centre
 * methods re-pivot the model around a part before the camera recentres. Update runs every frame:
 * it enforces a 1280x900 minimum window, switches canvas scaling, times double taps and mirrors
 * the disease toggle. The note, info and disease panels are kept mutually exclusive.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Xml;
using TMPro;
using UnityEngine.EventSystems;
using System.Linq;
using MHLab.PATCH.Serialization;
using MHLab.PATCH.Utilities;

public class DataShowController : MonoBehaviour
{
    public Text TotalLoads;
    public DataHolder DataHolderLocal;
    public static TextAsset XMLItems;
    public TextAsset XMLItems2;
    public GameObject BasicBodymodel;
    public TextMeshProUGUI SelectedName;
    public Text SelectedNameLatin;
    public GameObject SelectedItem;
    public Shader SelectedItemShader;
    Color LocalColor;
    public Color SelectionColor;
    /// <summary>
    /// Cleared on each new selection or clear.
    /// </summary>
    public List<Shader> SelectedItemPrivieusShader = new List<Shader>();
    public List<Color> SelectedItemPrivieusColor = new List<Color>();
    public GameObject ItemInfoTextHolder;
    public Text ItemInfoText;
    public Text ItemParentRootText;
    public DeseaseHolder Dease;
    public GameObject DisSetupPrefab;
    public GameObject DisSetupPrefabText;
    public GameObject DisSetupPrefabTextHeader;
    public GameObject DisSetupHolder;
    public GameObject DisSetupMain;
    public List<GameObject> DisSetupList = new List<GameObject>();
    public List<GameObject> DisSetupListT = new List<GameObject>();
    public Scrollbar DisScroll;
    public Scrollbar InfoScroll;
    public Toggle DisCheck;
    public GameObject NotesHolder;
    public bool isFullScreen;
    public Dropdown ScreenSet;
    public string GenderOn;
    /// <summary>
    /// This field is shadowed by a local of the same name in ScreenShotsDelay.
    /// </summary>
    int NumberLocal;
    public bool StartTouch;
    public bool RotationIsDiff;
    /// <summary>
    /// RotationStarted is sampled on mouse press and RotationCheck on release; if they differ, the
    /// release was a drag and does not select.
    /// </summary>
    public Vector3 RotationCheck;
    public Vector3 RotationStarted;
    public GameObject CameraRotation;
    public Material TransMaterial;
    public Toggle SingleFadeToggle;
    public Toggle SingleFadeOthersToggle;
    public List<Material> SingleSelectionGetMaterial = new List<Material>();
    List<Material> SingleSelectionGetMaterialLOCAL = new List<Material>();
    public Material[] FadeOtherList;
    public bool isDeadArea;
    public GameObject previousselected;
    public bool isSelected;
    /// <summary>
    /// Seconds since the last first tap; Update advances it only while isSelected is true, and
    /// TapCenterItem treats a repeat tap under 0.7 seconds as a double tap.
    /// </summary>
    public float TimeToDoubleTap;
    /// <summary>
    /// Last windowed size, copied from Screen in Update and reused by ChangeMinScreen when leaving
    /// full screen.
    /// </summary>
    public float ResolutionWidth;
    public float ResolutionHeight;
    public Text WidthRes;
    public Text HeightRes;
    public Rect screenBug;
    public GameObject HolderRotateCheck;
    /// <summary>
    /// ParentButtons and ParentButtonsLines own the breadcrumb UI clones and are destroyed before
    /// every rebuild; ParentButtonsNames holds one label per breadcrumb step, with the selected
    /// part last.
    /// </summary>
    List<GameObject> ParentButtons = new List<GameObject>();
    List<GameObject> ParentButtonsLines = new List<GameObject>();
    List<string> ParentButtonsNames = new List<string>();
    public bool CheckMouseRotation;
    public float RotationCounter;
    public bool SingleisRotated;
    public bool DoubleFingers;
    public float TimeCountFromDoubleFingers;
    public Vector3 StartPosSingle;
    public Vector3 EndPosSingle;
    public float SingeTouchDistance;
    public GameObject ButtonParentChild;
    public GameObject ParentHolder;
    public GameObject ParentHolderSpawmed;
    public GameObject ParentHolderHorizontal;
    int ChildPerLine;
    public TextMeshProUGUI DescriptionUI;
    public Slider CheckTouch;
    public Text TouchValue;
    /// <summary>
    /// Characters placed on the current breadcrumb line; ButtonsCall starts a new line once it
    /// reaches 100.
    /// </summary>
    public int charcounts;
    /// <summary>
    /// Current breadcrumb line that new buttons are parented into; set by CreateLineParent.
    /// </summary>
    GameObject HorLine;

    public void findchildren()
    {
        FindPaths();
    }

    /// <summary>
    /// Removes every stored key, which includes the screenshot counter and the saved image path
    /// read by ScreenShotsDelay.
    /// </summary>
    public void ResetAllPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// For each data entry, builds a comma-terminated string of indices of its ancestors: the entry
    /// whose DataChild contains its ID, then the one holding that entry's ID, and so on up. It is
    /// stored in DataChildOrder, and the method yields between entries so the work is spread over
    /// frames.
    /// </summary>
    IEnumerator FindPaths()
    {
        yield return null;

        for (int i = 0; i < DataHolderLocal.DataChild.Length; i++)
        {
            string Path = string.Empty;
            string LookingChild = i.ToString();

            bool Found = false;

            do
            {
                Found = false;

                for (int a = 0; a < DataHolderLocal.DataChild.Length; a++)
                {


                    if (DataHolderLocal.DataChild[a].Contains(DataHolderLocal.DataID[int.Parse(LookingChild)]))
                    {
                        Path = Path + a.ToString() + ",";
                        LookingChild = a.ToString();
                        Found = true;
                        break;
                    }
                }
            }
            while (Found == true);

            DataHolderLocal.DataChildOrder[i] = Path;
            yield return new WaitForSeconds(0.0001f);
        }
        yield break;
    }

    void Awake()
    {
        // The info panel starts hidden, and SearchController receives the model object names so
        // search works over the same keys that selection uses.
        ItemInfoTextHolder.SetActive(false);
        GameObject.Find("ModelController").GetComponent<SearchController>().ItemName = DataHolderLocal.DataMaxFileName.ToList();
    }

    /// <summary>
    /// Toggles the notes panel; opening it closes the info and disease panels so only one is shown.
    /// </summary>
    public void Notes()
    {
        if (NotesHolder.activeSelf == false)
        {
            NotesHolder.SetActive(true);
            ItemInfoTextHolder.SetActive(false);
            DisSetupMain.SetActive(false);
        }
        else
        {
            NotesHolder.SetActive(false);
        }

    }

    /// <summary>
    /// Opens the info panel only when a part is selected, has a data entry and the panel is closed;
    /// any other call with a selection closes it. Without a selection, nothing changes.
    /// </summary>
    public void InfoTextSetup()
    {
        if (SelectedItem != null)

        {
            if (DataHolderLocal.DataMaxFileName.Contains(SelectedItem.name) && ItemInfoTextHolder.activeSelf == false)
            {
                NotesHolder.SetActive(false);
                ItemInfoTextHolder.SetActive(true);
                DisSetupMain.SetActive(false);
            }
            else
            {
                ItemInfoTextHolder.SetActive(false);
            }
        }

    }

    public void ScreenSizeSet()
    {
        // The dropdown's visible caption decides the mode, so its option text must be exactly "On"
        // for full screen.
        if (ScreenSet.captionText.text == "On")
        {
            ChangeFullScreen();
        }
        else
        {
            ChangeMinScreen();
        }

        Debug.Log(ScreenSet.captionText.text + "aaa");
    }

    public void ChangeFullScreen()
    {
        // Full screen always uses the monitor's current resolution, not a stored size.
        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        isFullScreen = true;

        Debug.Log("Fullscreen is on");
        Screen.fullScreen = true;
    }

    public void ChangeMinScreen()
    {
        // Restores the last windowed size that Update recorded, which is kept at or above 1280x900
        // on large enough monitors.
        Screen.SetResolution((int)ResolutionWidth, (int)ResolutionHeight,false);
        isFullScreen = false;

        Debug.Log("Fullscreen is off");
        Screen.fullScreen = false;
    }

    public void OpenWebSite()
    {
        Application.OpenURL("http://www.anatomyviewer.example/");
        Debug.Log("Open site");
    }

    /// <summary>
    /// Rebuilds the disease list for the current selection. The info and notes panels are closed,
    /// and earlier clones are destroyed and forgotten before new ones are made.
    /// </summary>
    public void DisTextSetup()
    {
        ItemInfoTextHolder.SetActive(false);
        NotesHolder.SetActive(false);

        for (int z = 0; z < DisSetupList.Count; z++)
        {
            Destroy(DisSetupList[z]);
        }
        for (int zz = 0; zz < DisSetupListT.Count; zz++)
        {
            Destroy(DisSetupListT[zz]);
        }
        DisSetupList.Clear();
        DisSetupListT.Clear();

        if (SelectedItem != null)
        {
            for (int i = 0; i < Dease.DiseaseID.Length; i++)
            {

                // A disease belongs to the part when the first two characters of its ID equal
                // those of the part's grandparent name. Both strings need at least two characters,
                // and the part needs a grandparent.
                if (Dease.DiseaseID[i].Substring(0, 2) == SelectedItem.transform.parent.parent.name.Substring(0, 2))
                {
                    // The first match becomes a header showing only the disease name; each later
                    // match gets a button plus a separate text object holding DiseaseInfo, which
                    // the button's DisEnableText refers to.
                    if(DisSetupList.Count == 0)
                    {
                        GameObject Clone = Instantiate(DisSetupPrefabTextHeader);
                        DisSetupList.Add(Clone);
                        Clone.transform.SetParent(DisSetupHolder.transform);
                        Clone.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                        Clone.name = Dease.DiseaseName[i];
                        Clone.transform.Find("Text").GetComponent<Text>().text = Dease.DiseaseName[i];
                        Clone.SetActive(true);
                    }
                    else
                    {
                        GameObject Clone = Instantiate(DisSetupPrefab);
                        DisSetupList.Add(Clone);
                        Clone.transform.GetChild(0).GetComponent<Text>().text = Dease.DiseaseName[i];
                        Clone.transform.SetParent(DisSetupHolder.transform);
                        Clone.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                        Clone.name = Dease.DiseaseName[i];
                        Clone.SetActive(true);

                        GameObject CloneText = Instantiate(DisSetupPrefabText);
                        DisSetupListT.Add(CloneText);
                        CloneText.transform.SetParent(DisSetupHolder.transform);
                        CloneText.name = Dease.DiseaseName[i] + "T";
                        CloneText.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                        Clone.GetComponent<DisEnableText>().TextHolder = CloneText;
                        CloneText.GetComponent<TextMeshProUGUI>().text = Dease.DiseaseInfo[i];
                    }
                    

                }
            }
        }



        // Puts the scrollbar back at its start for the new list.
        DisScroll.value = 0;
    }

    public void SwitchGender()
    {
        // Sent to every component on this GameObject without DontRequireReceiver, so Unity logs an
        // error if none has ToggleGender.
        SendMessage("ToggleGender");
    }

    public void SetupGender()
    {
    }

    /// <summary>
    /// Sets the static gender flags and, for each entry with a model file name, broadcasts to the
    /// whole body model: male parts receive MaleSetupOn and female parts FeMaleSetupOff, each with
    /// the file name as argument. Entries tagged neither "Male" nor "Female" are not touched.
    /// DataMaxFileName and DataPartOfMaleOrFemale must be at least as long as DataName.
    /// </summary>
    public void EnaleMaleParts()
    {
        PartsContoller.isMale = true;
        PartsContoller.isFemale = false;
        GenderOn = "Male";

        if (DataHolderLocal.DataName.Length > 0)
        {
            for (int i = 0; i < DataHolderLocal.DataName.Length; i++)
            {
                if (DataHolderLocal.DataMaxFileName[i] != string.Empty)
                {
                    if (DataHolderLocal.DataPartOfMaleOrFemale[i] == "Male")
                    {
                        BasicBodymodel.BroadcastMessage("MaleSetupOn", DataHolderLocal.DataMaxFileName[i], SendMessageOptions.DontRequireReceiver);
                    }
                }

                if (DataHolderLocal.DataMaxFileName[i] != string.Empty)
                {
                    if (DataHolderLocal.DataPartOfMaleOrFemale[i] == "Female")
                    {
                        BasicBodymodel.BroadcastMessage("FeMaleSetupOff", DataHolderLocal.DataMaxFileName[i], SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Mirror of EnaleMaleParts: male parts get MaleSetupOff and female parts FeMaleSetupOn.
    /// </summary>
    public void EnableFemaleParts()
    {
        PartsContoller.isMale = false;
        PartsContoller.isFemale = true;
        GenderOn = "Female";

        if (DataHolderLocal.DataName.Length > 0)
        {
            for (int i = 0; i < DataHolderLocal.DataName.Length; i++)
            {
                if (DataHolderLocal.DataMaxFileName[i] != string.Empty)
                {
                    if (DataHolderLocal.DataPartOfMaleOrFemale[i] == "Male")
                    {
                        BasicBodymodel.BroadcastMessage("MaleSetupOff", DataHolderLocal.DataMaxFileName[i], SendMessageOptions.DontRequireReceiver);
                    }
                }

                if (DataHolderLocal.DataMaxFileName[i] != string.Empty)
                {
                    if (DataHolderLocal.DataPartOfMaleOrFemale[i] == "Female")
                    {
                        BasicBodymodel.BroadcastMessage("FeMaleSetupOn", DataHolderLocal.DataMaxFileName[i], SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }

    void Start()
    {
        // Start values come from the GeneralSettings asset under a Resources folder. If it is
        // missing, Load returns null and the next line throws.
        GeneralSettings_SO GSO = Resources.Load<GeneralSettings_SO>("ScriptableObjects/GeneralSettings");
        Screen.SetResolution(GSO.Width, GSO.Height, GSO.FullScreenDefault);
    }

    public void TakeScreenShot()
    {
        // GetInt returns 0 for a missing key, so the first screenshot stores 1.
        PlayerPrefs.SetInt("Screen", PlayerPrefs.GetInt("Screen") + 1);
        StartCoroutine(ScreenShotsDelay());
    }
    public IEnumerator ScreenShotsDelay()
    {
        GameObject DrawHolder = null;
        if (GameObject.Find("DrawLines"))
        {
            DrawHolder = GameObject.Find("DrawLines");
        }
            

        int NumberLocal = PlayerPrefs.GetInt("Screen");
        // CaptureScreenshot writes PNG data, so a stored ".jpg" path is turned into ".png";
        // Replace changes every "jpg" in the path, including in folder names.
        string LocalImagePath = PlayerPrefs.GetString("IMAGEPATHSAVE").Replace("jpg", "png");

        Application.CaptureScreenshot(LocalImagePath);
        // The flash is triggered half a second after the capture is requested, so it is not in the
        // image.
        yield return new WaitForSeconds(0.5f);

        GameObject.Find("Flash").GetComponent<FlashCamera>().SetFlashOn();

        if (DrawHolder)
        {
            DrawHolder.SetActive(true);

        }
        Debug.Log("Screen is on");
    }
    public void ReloadScene()
    {
        // The "Center" object and any running iTween tweens are cleared before the scene reloads.
        Destroy(GameObject.Find("Center"));
        iTween.Stop();
        Application.LoadLevel(Application.loadedLevelName); //Load current scene again
        Debug.Log("Reload Scene");
    }

    /// <summary>
    /// Applies the single-fade toggle to the selected part by message, so a part without a SetFade
    /// or SetNormal receiver is silently skipped.
    /// </summary>
    public void SetTransSingle()
    {
        if (SelectedItem)
        {
            if (SingleFadeToggle.isOn)
            {
                SelectedItem.SendMessage("SetFade", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                SelectedItem.SendMessage("SetNormal", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void SetTransSingleOthers()
    {

        // FindGameObjectsWithTag returns only active objects, so hidden parts keep their current
        // look.
        GameObject[] List = GameObject.FindGameObjectsWithTag("Body");

        List<GameObject> TempList = new List<GameObject>();

        for (int i = 0; i < List.Length; i++)
        {
            if (List[i].GetComponent<Renderer>())
            {
                if (List[i] != SelectedItem)
                {
                    TempList.Add(List[i]);
                }
            }
        }

        for (int i = 0; i < TempList.Count; i++)
        {
            if (SingleFadeOthersToggle.isOn)
            {
                TempList[i].SendMessage("SetFade", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // Turning the fade off also sends UnsetSelection to every other part.
                TempList[i].SendMessage("SetNormal", SendMessageOptions.DontRequireReceiver);
                TempList[i].SendMessage("UnsetSelection", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Called on a mouse release that did not rotate the model. A hit selects the part; a miss
    /// clears the whole selection unless Left Control is held.
    /// </summary>
    public void SelectItem()
    {
        isDeadArea = false;
        // Only these four selection modes respond to clicks, and only while AddMode is None.
        if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Multiple || MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Search || MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Animation || MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Single)
        {
            if (MELSAREL.Selection.SelectionItems.AddMode == MELSAREL.Selection.SelectionItems.AddModes.None)
            {

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                DRCHitInfo hitInfo = new DRCHitInfo();
                // Casts from the mouse click up to a distance of 100; the true result branch
                // handles a hit.
                if (DRCS.RayCast(DRCRay.RayCastMouseClick(), 100, ref hitInfo, true))
                {
                    if (hitInfo.hitObject != null)
                    {
                        DisSetupMain.SetActive(false);
                        // In Animation mode a hit only closes the disease panel and selects
                        // nothing.
                        if (MELSAREL.Selection.SelectionItems.SelectedMode != MELSAREL.Selection.SelectionItems.SelectionModes.Animation)
                        {
                            MELSAREL.Selection.SelectionItems.SetSelectedItem(hitInfo.hitObject);

                            // The disease list is rebuilt only while the Btn_Dis toggle exists and
                            // is on.
                            if (GameObject.Find("Btn_Dis"))
                            {
                                if (GameObject.Find("Btn_Dis").GetComponent<Toggle>().isOn == true)
                                {
                                    DisTextSetup();
                                }
                            }
                        }
                    }

                }
                else
                {
                    if (Input.GetKey(KeyCode.LeftControl))
                    {
                        return;
                    }
                    // GameObject.Find sees only active objects, so an open TextHolder or
                    // DeseaseHolder keeps the selection; a click after a rotation also keeps it.
                    if (RotationIsDiff == false && GameObject.Find("TextHolder") == false && GameObject.Find("DeseaseHolder") == false)
                    {
                        ItemParentRootText.text = string.Empty;
                        SelectedItemPrivieusShader.Clear();
                        SelectItemObj(null);
                        SelectedItem = null;
                        ItemInfoTextHolder.transform.parent.gameObject.SetActive(false);
                        ClearParentLines();
                        MELSAREL.Selection.SelectionItems.ClearAllItems();
                    }


                }
            }
        }
    }

    /// <summary>
    /// Re-pivots the model around the selected part. Active holders are detached first, so moving
    /// CenterLocalFocus does not drag them along; they are then re-parented with world positions
    /// kept, so the model stays still while its pivot now sits on the part. AppRoot then rotates
    /// around the focus, and RotateCenter centres the camera on the part.
    /// </summary>
    public void CustomCenterItem(GameObject Selected)
    {

        

        Vector3 LocalPoint = Selected.transform.position; //desired spot for our CenterPoint

        if (PartsContoller.MainHolderStatic.activeSelf)
        {
            PartsContoller.MainHolderStatic.transform.SetParent(null);
        }
        if (PartsContoller.MainHolderStaticAnimation.activeSelf)
        {
            PartsContoller.MainHolderStaticAnimation.transform.SetParent(null);
        }

        GameObject.Find("CenterLocalFocus").transform.position = Selected.transform.position;


        if (PartsContoller.MainHolderStatic.activeSelf)
        {
            PartsContoller.MainHolderStatic.transform.SetParent(GameObject.Find("CenterLocalFocus").transform, true);
        }
        if (PartsContoller.MainHolderStaticAnimation.activeSelf)
        {
            PartsContoller.MainHolderStaticAnimation.transform.SetParent(GameObject.Find("CenterLocalFocus").transform, true);
        }

        GameObject.Find("ModelController").GetComponent<AppRoot>().SetNewRotateObject(GameObject.Find("CenterLocalFocus"));
        GameObject.Find("Main Camera").GetComponent<RotateCenter>().ParentCenter = Selected;
        GameObject.Find("Main Camera").GetComponent<RotateCenter>().CallCenter();
    }

    public void CallCustomCenterItemTime(GameObject Selected)
    {
        Debug.Log("1");
        StartCoroutine(CustomCenterItemTime(Selected));
    }

    /// <summary>
    /// Same re-pivot as CustomCenterItem, run only after CenterCam.ResetForNextPos(25) returns true
    /// (polled once per frame) and a further half second, so the camera reset finishes first.
    /// </summary>
    public IEnumerator CustomCenterItemTime(GameObject Selected)
    {
        Debug.Log("2");
        yield return new WaitUntil(() => GameObject.Find("CenterButtonUI").GetComponent<CenterCam>().ResetForNextPos(25) == true);
        yield return new WaitForSeconds(0.5f);

        Debug.Log("3");

        Vector3 LocalPoint = Selected.transform.position; //desired spot for our CenterPoint

        if (PartsContoller.MainHolderStatic.activeSelf)
        {
            PartsContoller.MainHolderStatic.transform.SetParent(null);
        }
        if (PartsContoller.MainHolderStaticAnimation.activeSelf)
        {
            PartsContoller.MainHolderStaticAnimation.transform.SetParent(null);
        }

        GameObject.Find("CenterLocalFocus").transform.position = Selected.transform.position;


        if (PartsContoller.MainHolderStatic.activeSelf)
        {
            PartsContoller.MainHolderStatic.transform.SetParent(GameObject.Find("CenterLocalFocus").transform, true);
        }
        if (PartsContoller.MainHolderStaticAnimation.activeSelf)
        {
            PartsContoller.MainHolderStaticAnimation.transform.SetParent(GameObject.Find("CenterLocalFocus").transform, true);
        }

        GameObject.Find("ModelController").GetComponent<AppRoot>().SetNewRotateObject(GameObject.Find("CenterLocalFocus"));
        GameObject.Find("Main Camera").GetComponent<RotateCenter>().ParentCenter = Selected;
        GameObject.Find("Main Camera").GetComponent<RotateCenter>().CallCenter();

        Debug.Log("4");
    }

    /// <summary>
    /// Double-tap centring. A tap on the object that is already first in the MELSAREL selection, less
    /// than 0.7 seconds after the timer was reset, re-pivots the model onto it and restarts the
    /// timer. The first tap ever starts the timer; any other tap restarts it. Example: tap A at
    /// 0 s, A becomes the first selected item, tap A at 0.4 s; 0.4 &lt; 0.7 centres on A.
    /// </summary>
    public void TapCenterItem(GameObject Selected)
    {

        
        if (MELSAREL.Selection.SelectionItems.SelectedItems.Count > 0 && MELSAREL.Selection.SelectionItems.SelectedItems[0] == Selected && TimeToDoubleTap < 0.7f)
        {

            if (PartsContoller.MainHolderStatic.activeSelf)
            {
                PartsContoller.MainHolderStatic.transform.SetParent(null);
            }
            if (PartsContoller.MainHolderStaticAnimation.activeSelf)
            {
                PartsContoller.MainHolderStaticAnimation.transform.SetParent(null);
            }

            GameObject.Find("CenterLocalFocus").transform.position = Selected.transform.position;


            if (PartsContoller.MainHolderStatic.activeSelf)
            {
                PartsContoller.MainHolderStatic.transform.SetParent(GameObject.Find("CenterLocalFocus").transform, true);
            }
            if (PartsContoller.MainHolderStaticAnimation.activeSelf)
            {
                PartsContoller.MainHolderStaticAnimation.transform.SetParent(GameObject.Find("CenterLocalFocus").transform, true);
            }

            GameObject.Find("ModelController").GetComponent<AppRoot>().SetNewRotateObject(GameObject.Find("CenterLocalFocus"));

            GameObject.Find("Main Camera").GetComponent<RotateCenter>().ParentCenter = Selected;
            GameObject.Find("Main Camera").GetComponent<RotateCenter>().CallCenter();
            TimeToDoubleTap = 0;
        }
        else if (previousselected == null)
        {
            TimeToDoubleTap = 0;
            isSelected = true;
            previousselected = Selected;
        }
        else
        {
            TimeToDoubleTap = 0;
            previousselected = Selected;
        }
    }

    void Update()
    {

        // The on-screen labels show the live window size every frame.
        WidthRes.text = Screen.width.ToString();
        HeightRes.text = Screen.height.ToString();


        // Windowed mode on a monitor of at least 1280x900 never stays below that size. Example: a
        // window dragged to 1100x950 records 1100 and 950, then is reset to 1280x950.
        if(Screen.fullScreen == false)
        {
            if (Screen.currentResolution.width > 1279)
            {
                if (Screen.currentResolution.height > 899)
                {
                    ResolutionWidth = Screen.width;
                    ResolutionHeight = Screen.height;

                    if(ResolutionWidth < 1280)
                    {
                        Screen.SetResolution(1280, (int)ResolutionHeight, false);
                    }
                    if (ResolutionHeight < 900)
                    {
                        Screen.SetResolution((int)ResolutionWidth, 900, false);
                    }
                }
            }
        }

        // A window still under the minimum, as on a smaller monitor, scales both canvases to a
        // 1920x1080 reference. Otherwise they use constant pixel size. The inner check avoids
        // reassigning the scaler every frame.
        if (Screen.fullScreen == false && ((Screen.width < 1280) || (Screen.height < 900)))
        {
            if(GameObject.Find("UI").GetComponent<CanvasScaler>().uiScaleMode != CanvasScaler.ScaleMode.ScaleWithScreenSize)
            {
                GameObject.Find("UI").GetComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
                GameObject.Find("UI").GetComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
                GameObject.Find("Canvas").GetComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
                GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
            }
        }
        else
        {
            GameObject.Find("Canvas").GetComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
            GameObject.Find("UI").GetComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
        }

        // Full screen is held at the monitor's native width; any other width is reset.
        if (Screen.fullScreen)
        {
            if (Screen.width != Screen.currentResolution.width)
            {
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            }
        }
        if (isSelected == true)
        {
            TimeToDoubleTap += 1 * Time.deltaTime;
        }
        
        // The disease toggle is forced off while a "Map" object is active, and the disease panel
        // then follows the toggle.
        if (GameObject.Find("Map") && DisCheck.isOn == true)
        {
            DisCheck.isOn = false;

        }

        if (DisCheck.isOn == true)
        {
            if (DisSetupMain.activeSelf == false)
            {
                DisSetupMain.SetActive(true);
            }
        }
        else
        {
            if (DisSetupMain.activeSelf == true)
            {
                DisSetupMain.SetActive(false);
            }
        }


        // Clicks over UI stop here, so pressing a button never starts selection or rotation
        // tracking.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            RotationIsDiff = false;
            RotationStarted = HolderRotateCheck.transform.eulerAngles;
        }
        if (Input.GetMouseButtonUp(0))
        {

            RotationCheck = HolderRotateCheck.transform.eulerAngles;

            if (RotationStarted != RotationCheck)
            {
                RotationIsDiff = true;
            }
        }

        // RotationIsDiff stays set until the next press, so only a click-and-release without model
        // rotation reaches SelectItem.
        if (RotationIsDiff == false)
        {
            if (Input.GetMouseButtonUp(0))
            {
                SelectItem();
                
            }
            
        }
    }

    /// <summary>
    /// Resets the displayed selection and cached materials but, unlike the miss branch in
    /// SelectItem, leaves the breadcrumb buttons and the MELSAREL selection list as they are.
    /// </summary>
    public void Clear()
    {
        Debug.Log("CLEAR ITEM");

        ItemParentRootText.text = string.Empty;
        SelectedItemPrivieusShader.Clear();
        SelectItemObj(null);
        SelectedItem = null;
        ItemInfoTextHolder.transform.parent.gameObject.SetActive(false);

        SingleSelectionGetMaterial.Clear();
        SingleSelectionGetMaterialLOCAL.Clear();

    }

    public void ClearParentLines()
    {
        StopCoroutine("ButtonsCall");
        for (int i = 0; i < ParentButtons.Count; i++)
        {
            Destroy(ParentButtons[i]);
        }
        for (int i = 0; i < ParentButtonsLines.Count; i++)
        {
            Destroy(ParentButtonsLines[i]);
        }
        ParentButtonsLines.Clear();
        ParentButtons.Clear();
        ParentButtonsNames.Clear();
    }
    /// <summary>
    /// Makes LocalObj the current part and fills the panel from DataHolderLocal. The lookups rely
    /// on DataName, DataInfo, DataChildOrder and the other arrays being parallel to
    /// DataMaxFileName, index for index, with the object name as key. Passing null only clears
    /// state.
    /// </summary>
    public void SelectItemObj(GameObject LocalObj)
    {
        if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Multiple)
        {

            ClearParentLines();
        }

        SelectedItemPrivieusColor.Clear();

        SingleSelectionGetMaterial.Clear();
        SingleSelectionGetMaterialLOCAL.Clear();

        SelectedItem = LocalObj;

        // Every selected object is given a MaterialObjectController if it lacks one.
        if (SelectedItem && !SelectedItem.GetComponent<MaterialObjectController>())
        {
            SelectedItem.AddComponent<MaterialObjectController>();
        }

        if (SelectedItem != null)
        {

            if (Array.IndexOf(DataHolderLocal.DataMaxFileName, SelectedItem.name) != -1)
            {
                SelectedName.text = DataHolderLocal.DataName[Array.IndexOf(DataHolderLocal.DataMaxFileName, SelectedItem.name)];
            }
            else
            {
                SelectedName.text = "NO DATA";
            }

            if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Single)
            {
                string Localy = string.Empty;

                if (SelectedItem.transform.parent.parent)
                {
                    Localy = SelectedItem.transform.parent.parent.name.Substring(2);
                }

                if (SelectedItem.transform.parent)
                {
                    Localy = Localy + " > " + SelectedItem.transform.parent.name.Substring(4);
                }

                Localy = Localy + " > " + SelectedItem.name;

                // Stops a breadcrumb build still running from an earlier selection, so it cannot
                // add buttons to the lists cleared below.
                StopCoroutine("ButtonsCall");

                for (int i = 0; i < ParentButtons.Count; i++)
                {
                    Destroy(ParentButtons[i]);
                }
                for (int i = 0; i < ParentButtonsLines.Count; i++)
                {
                    Destroy(ParentButtonsLines[i]);
                }
                ParentButtonsLines.Clear();
                ParentButtons.Clear();
                ParentButtonsNames.Clear();

                int DataCount = Array.IndexOf(DataHolderLocal.DataMaxFileName, SelectedItem.name);

                if (DataCount >= 0)
                {
                    // DataChildOrder holds the ancestor chain as comma-separated entries. Chains
                    // of three characters or fewer produce no breadcrumb. It is reversed so the
                    // breadcrumb starts at the outermost entry, and each entry is resolved to a
                    // display name through DataID. Example: "A1,B2" gives "name of B2 > name of A1
                    // > selected name".
                    string DataPath = DataHolderLocal.DataChildOrder[DataCount];

                    if (DataPath.Length > 3)
                    {
                        string[] PathData = DataPath.Split(',');

                        Array.Reverse(PathData);

                        string LocalString = string.Empty;

                        List<string> LocalLines = new List<string>();
                        if (PathData.Length > 0)
                        {

                            for (int i = 0; i < PathData.Length; i++)
                            {
                                LocalLines.Add(PathData[i]);

                                string LocalName = DataHolderLocal.DataName[Array.IndexOf(DataHolderLocal.DataID, PathData[i])];
                                LocalString = LocalString + LocalName + " > ";
                                ParentButtonsNames.Add(LocalName + " > ");

                            }

                            ItemParentRootText.text = LocalString + string.Empty + DataHolderLocal.DataName[Array.IndexOf(DataHolderLocal.DataMaxFileName, SelectedItem.name)];
                            ParentButtonsNames.Add(DataHolderLocal.DataName[Array.IndexOf(DataHolderLocal.DataMaxFileName, SelectedItem.name)]);

                            // The selected part's own name is always added last, so ButtonsCall
                            // has at least one button and can colour the last one.
                            ParentCreateButtons();

                        }
                    }

                }
                else
                {
                    ItemParentRootText.text = "NO DATA";
                    SelectedName.text = "NO DATA";
                }

            }

            // Description lookup is keyed by model file name; an entry with empty text shows "NO
            // DATA" in ItemInfoText, while DescriptionUI receives the empty text.
            if (System.Linq.Enumerable.Contains(DataHolderLocal.DataMaxFileName, SelectedItem.name))
            {
                int DescriptionFinder = Array.IndexOf(DataHolderLocal.DataMaxFileName, SelectedItem.name);
                DescriptionUI.text = DataHolderLocal.DataInfo[DescriptionFinder];
                InfoScroll.value = 0.99f;

                if (InfoScroll.value > 1)
                {
                    InfoScroll.value = 1;
                }
                if (InfoScroll.value < 0.5)
                {
                    InfoScroll.value = 1;
                }

                if (DataHolderLocal.DataInfo[DescriptionFinder] == string.Empty)
                {
                    ItemInfoText.text = "NO DATA";
                }
                else
                {
                    ItemInfoText.text = string.Empty;
                }
            }
            else
            {
                ItemInfoText.text = "ITEM DOESNT EXIST";
            }


            // The Latin name is looked up by model file name, like the name and description.
            if (System.Linq.Enumerable.Contains(DataHolderLocal.DataMaxFileName, SelectedItem.name))
            {
                int DescriptionFinder = Array.IndexOf(DataHolderLocal.DataMaxFileName, SelectedItem.name);
                SelectedNameLatin.text = DataHolderLocal.DataLatin[DescriptionFinder];
            }

        }
    }

    /// <summary>
    /// Started by name so that StopCoroutine("ButtonsCall") in SelectItemObj can stop it; Unity's
    /// string overload stops only coroutines started by string.
    /// </summary>
    public void ParentCreateButtons()
    {
        if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Single)
        {
            StartCoroutine("ButtonsCall");
        }

    }

    /// <summary>
    /// Lays out the breadcrumb as buttons, one every 0.03 seconds, wrapping to a new line when the
    /// characters already on a line reach 100. Example: labels of 40, 45 and 30 characters stay on
    /// one line (85 before the third), and a fourth then starts line two because the count is 115.
    /// </summary>
    IEnumerator ButtonsCall()
    {
        int Counter = 0;
        charcounts = 0;
        CreateLineParent();
        for (int i = 0; i < ParentButtonsNames.Count; i++)
        {
            if (charcounts >= 100)
            {
                CreateLineParent();
                Counter = 0;
                charcounts = 0;
            }
            
            GameObject CloneB = Instantiate(ButtonParentChild);

            CloneB.transform.SetParent(HorLine.transform.Find("Horizontal"),false);
            CloneB.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = ParentButtonsNames[i];
            CloneB.SetActive(true);
       
            charcounts = charcounts + ParentButtonsNames[i].Length;
            ParentButtons.Add(CloneB);

            Counter++;
            yield return new WaitForSeconds(0.03f);
        }

        // The last button is the selected part and takes the single-selection header's text
        // colour.
        MELSAREL.SelectionUI.SelectionItemsUI sel = FindObjectOfType<MELSAREL.SelectionUI.SelectionItemsUI>();
        ParentButtons[ParentButtons.Count - 1].transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = sel.HeaderSingle.color;

        if (ParentButtonsLines.Count >= 1)
        {
            for (int i = 0; i < ParentButtonsLines.Count; i++)
            {
                ParentButtonsLines[i].GetComponent<HorizontalLayoutGroup>().SetLayoutHorizontal();
            }
        }
        // Toggling the group and nudging its spacing mark the layout dirty, so Unity recalculates
        // positions for the newly added buttons.
        for (int i = 0; i < ParentButtonsLines.Count; i++)
        {
            ParentButtonsLines[i].GetComponent<HorizontalLayoutGroup>().enabled = false;
            ParentButtonsLines[i].GetComponent<HorizontalLayoutGroup>().enabled = true;
            HorizontalLayoutGroup HLG = ParentButtonsLines[i].GetComponent<HorizontalLayoutGroup>();
            HLG.spacing = HLG.spacing + 0.2f;
        }
    }

    /// <summary>
    /// Clones the line template next to it, keeping local values; every line after the first is
    /// placed 35 units below the template's position.
    /// </summary>
    void CreateLineParent()
    {
        GameObject Clone = Instantiate(ParentHolderSpawmed);
        Clone.transform.SetParent(ParentHolderSpawmed.transform.parent, false);
        Clone.transform.Find("Horizontal").gameObject.SetActive(true);

        if (ParentButtonsLines.Count >= 1)
        {
            RectTransform RTLocal = Clone.GetComponent<RectTransform>();
            RTLocal.localPosition = RTLocal.localPosition - new Vector3(0, 35, 0);
        }
        Clone.SetActive(true);
        HorLine = Clone;
        ParentButtonsLines.Add(Clone);
    }

    /// <summary>
    /// XML-backed store of all part data as parallel arrays, where one index describes one part
    /// across every array.
    /// </summary>
    [System.Serializable]
    [XmlRoot("ItemsData")]
    public class DataHolder
    {
        [SerializeField]
        public string[] DataID;
        [SerializeField]
        public string[] DataName;
        [SerializeField]
        public string[] DataInfo;
        [SerializeField]
        public string[] DataLatin;
        [SerializeField]
        public string[] DataMaxFileName;
        [SerializeField]
        public string[] DataPartOfMaleOrFemale;
        [SerializeField]
        public string[] DataChild;
        [SerializeField]
        public string[] DataDisease;
        [SerializeField]
        public string[] DataChildOrder;
        [SerializeField]
        public BelongsTo[] SelectionBelongs;

        /// <summary>
        /// Replaces the arrays with those in the XML file at path. XmlResolver is null, so external
        /// resources referenced by the document are not fetched. SelectionBelongs is not copied.
        /// SearchController then receives the new model names.
        /// </summary>
        public void Load(string path)
        {
            XmlSerializer Serializer = new XmlSerializer(typeof(DataHolder));
            FileStream Stream = new FileStream(path, FileMode.Open);
            XmlTextReader Reader = new XmlTextReader(Stream);
            Reader.XmlResolver = null;
            DataHolder Loaded = Serializer.Deserialize(Reader) as DataHolder;
            Stream.Close();

            DataID = Loaded.DataID;
            DataName = Loaded.DataName;
            DataInfo = Loaded.DataInfo;
            DataLatin = Loaded.DataLatin;
            DataMaxFileName = Loaded.DataMaxFileName;
            DataPartOfMaleOrFemale = Loaded.DataPartOfMaleOrFemale;
            DataChild = Loaded.DataChild;
            DataDisease = Loaded.DataDisease;
            DataChildOrder = Loaded.DataChildOrder;

            Debug.Log("LOADDATAHOLDER1");
            GameObject.Find("ModelController").GetComponent<SearchController>().ItemName = DataMaxFileName.ToList();
        }

        /// <summary>
        /// Same as Load, but reads the text of the static XMLItems asset, which must be assigned
        /// before the call.
        /// </summary>
        public void DeserializeString()
        {
            XmlSerializer Serializer = new XmlSerializer(typeof(DataHolder));
            StringReader TextReader = new StringReader(XMLItems.ToString());
            XmlTextReader Reader = new XmlTextReader(TextReader);
            Reader.XmlResolver = null;
            DataHolder Loaded = (DataHolder)Serializer.Deserialize(Reader);
            Reader.Close();
            TextReader.Close();

            DataID = Loaded.DataID;
            DataName = Loaded.DataName;
            DataInfo = Loaded.DataInfo;
            DataLatin = Loaded.DataLatin;
            DataMaxFileName = Loaded.DataMaxFileName;
            DataPartOfMaleOrFemale = Loaded.DataPartOfMaleOrFemale;
            DataChild = Loaded.DataChild;
            DataDisease = Loaded.DataDisease;
            DataChildOrder = Loaded.DataChildOrder;

            Debug.Log("LOADDATAHOLDER2");
            GameObject.Find("ModelController").GetComponent<SearchController>().ItemName = DataMaxFileName.ToList();
        }

        public void Load2()
        {
        }

        public enum BelongsTo
        {
            Male = 0,
            Female = 1,
            Both = 2,
        }
    }

    /// <summary>
    /// Parallel arrays of diseases; DiseaseID's first two characters link a disease to a body
    /// region in DisTextSetup.
    /// </summary>
    [System.Serializable]
    [XmlRoot("DiseasesData")]
    public class DeseaseHolder
    {
        [SerializeField]
        public string[] DiseaseID;
        [SerializeField]
        public string[] DiseaseName;
        [SerializeField]
        public string[] DiseaseInfo;
    }

    public enum BelongsTo
    {
        Male = 0,
        Female = 1,
        Both = 2,
    }
}
