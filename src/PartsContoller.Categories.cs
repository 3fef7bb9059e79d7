/*
 * Drives the anatomy model. Awake sorts each category root's children into CategoryItems by the
 * third character of their names, hides most categories and attaches MaterialObjectController,
 * SRCMesh and DRCMesh components. UI toggles go through CheckToggle and ToggleMainSystem, which
 * map a toggle named like "05" to CategoryItemsSet index 4. "03" instead drives the muscle holder
 * and the four muscle layers stepped by SetDotsGraphics. The static isMale, isFemale and isLock
 * flags are shared with CategoryItems and SearchToToggleMap, and LockSet snapshots the visible
 * parts so later enable calls restore only those.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class PartsContoller : MonoBehaviour
{
    /// <summary>
    /// These flags are set as a pair by SetupGenderMale and SetupGenderFemale, and by
    /// DataShowController when the gender is switched, so after Awake exactly one of them is true.
    /// CategoryItems reads them directly.
    /// </summary>
    public static bool isMale;
    public static bool isFemale;
	/// <summary>
	/// Copied from TogLock in LockSet. When true, enable calls restore only the snapshot taken by
	/// LockSetCall.
	/// </summary>
	public static bool isLock;
	/// <summary>
	/// Update rewrites this every frame from the gender flags.
	/// </summary>
	public static string GenderString;

    [Header("Parts Controller Version 1.1")]
    [Header("All Categories")]
    public GameObject[] AllCategories;
	public GameObject MainHolder;
	/// <summary>
	/// Awake copies the holders into these statics so static code can reach them without an
	/// instance.
	/// </summary>
	public static GameObject MainHolderStatic;
	public static GameObject MainHolderStaticAnimation;
	public GameObject MainHolderAnimation;
    [Header("Muscle Arrays")]
    public GameObject MuscleHolder;
    /// <summary>
    /// The four muscle layers. SetDotsGraphics shows layers 1 to CurrentDot and hides the rest.
    /// Muscle01 needs at least one element, because SetDotsGraphics reads Muscle01[0].
    /// </summary>
    public GameObject[] Muscle01, Muscle02, Muscle03, Muscle04;
    [Header("Muscle UI Dots")]
    public int CurrentDot;
    public Image[] Dot;
    public Toggle TogMuscleCheck;
    /// <summary>
    /// Last toggle passed to CheckToggle, or the muscle toggle after a layer step.
    /// </summary>
    public Toggle TogCheck;
    public Toggle TogLock;


    /// <summary>
    /// Awake appends one entry per category, so this list must start empty for index i to match
    /// AllCategories[i] and toggle number i+1.
    /// </summary>
    public List<CategoryItems> CategoryItemsSet = new List<CategoryItems>();

    public UISettings_SO UIsettings;



    private Color DotColorOn; // the dots
    private Color DotColorOff; // the dots





    /// <summary>
    /// Awake runs before any Start, so the statics are set before other scripts use them in Start.
    /// SetPublicSkinnedSRCObjectController runs first and uses MainHolderAnimation, so that field
    /// must be assigned. UIsettings must be assigned too.
    /// </summary>
    void Awake()
    {
        MainHolderStatic = MainHolderLocal;
        MainHolderStaticAnimation = MainHolderAnimationLocal;
        MainStatic = GetComponent<PartsContoller>();

        Left = LeftLocal;
        Right = RightLocal;
        Both = BothLocal;

        SetPublicSkinnedSRCObjectController();

        DotColorOn = UIsettings.DotColorSelected;
        DotColorOff = UIsettings.DotColorBase;
		// Only logs. Execution continues with a null static holder.
		if (MainHolder == null) {
			Debug.LogError("Main Holder IS NULL");
		}
		MainHolderStatic = MainHolder;
		MainHolderStaticAnimation = MainHolderAnimation;

		isMale = true;
		
        for (int i = 0; i < AllCategories.Length; i++)
        {
            CategoryItemsSet.Add(new CategoryItems());

            CategoryItemsSet[i].CategoryName = AllCategories[i].name;

            for (int j = 0; j < AllCategories[i].transform.childCount; j++)
            {
                // The third character of a child's name picks its list. Example: "01M3" goes to
                // male, "01F3" to female, anything else to general. Names shorter than three
                // characters make Substring throw.
                if (AllCategories[i].transform.GetChild(j).name.Substring(2, 1) == "M")
                {
                    CategoryItemsSet[i].ItemsMale.Add(AllCategories[i].transform.GetChild(j).gameObject);
                }
                else if (AllCategories[i].transform.GetChild(j).name.Substring(2, 1) == "F")
                {
                    CategoryItemsSet[i].ItemsFemale.Add(AllCategories[i].transform.GetChild(j).gameObject);
                }
                else
                {
                    CategoryItemsSet[i].ItemsGeneral.Add(AllCategories[i].transform.GetChild(j).gameObject);
                }

            }

            // Categories whose names contain "03" or "01" stay visible at start. Every item of
            // every other category is hidden.
            if (!CategoryItemsSet[i].CategoryName.Contains("03") && !CategoryItemsSet[i].CategoryName.Contains("01"))
            {

                for (int M = 0; M < CategoryItemsSet[i].ItemsMale.Count; M++)
                {
                    CategoryItemsSet[i].ItemsMale[M].SetActive(false);
                }
                for (int F = 0; F < CategoryItemsSet[i].ItemsFemale.Count; F++)
                {
                    CategoryItemsSet[i].ItemsFemale[F].SetActive(false);
                }
                for (int G = 0; G < CategoryItemsSet[i].ItemsGeneral.Count; G++)
                {
                    CategoryItemsSet[i].ItemsGeneral[G].SetActive(false);
                }
            }
        }

        CurrentDot = 0;
        // All layers start hidden with CurrentDot at 0. The first SetDotsGraphics call then raises
        // it to 1.
        DisableAllMuscles();

        SetMaterialObjectController();
        SetSRCObjectController();
        isMale = true;
        isFemale = false;
        isLock = false;
    }


    /// <summary>
    /// For each category, male and female items are paired by list index. The new gender's item is
    /// shown only if its partner is active and both names agree in characters 0–1 and character 3.
    /// Example: "01F3" active turns on "01M3". Afterwards every item of the old gender is hidden.
    /// Each branch needs the other gender's list to be at least as long as the one it loops over.
    /// </summary>
    public void ToggleGender()
    {

        for (int j = 0; j < CategoryItemsSet.Count; j++)
        {
            if (isMale)
            {

                for (int M = 0; M < CategoryItemsSet[j].ItemsMale.Count; M++)
                {

                    if (CategoryItemsSet[j].ItemsMale[M].name.Substring(0, 2) == CategoryItemsSet[j].ItemsFemale[M].name.Substring(0, 2) &&
                        CategoryItemsSet[j].ItemsMale[M].name.Substring(3, 1) == CategoryItemsSet[j].ItemsFemale[M].name.Substring(3, 1) &&
                       CategoryItemsSet[j].ItemsFemale[M].activeSelf)
                    {
                        CategoryItemsSet[j].ItemsMale[M].SetActive(true);

                        // For the fifteenth category (index 14), when unlocked, children are also
                        // copied one by one from the partner, both on and off. When locked,
                        // children keep the state the lock left them in.
                        if (j == 14 && !isLock)
                        {
                            for (int i = 0; i < CategoryItemsSet[j].ItemsMale[M].transform.childCount; i++)
                            {

                                if (CategoryItemsSet[j].ItemsFemale[M].transform.GetChild(i).gameObject.activeSelf)
                                {
                                    CategoryItemsSet[j].ItemsMale[M].transform.GetChild(i).gameObject.SetActive(true);
                                }
                                else
                                {
                                    CategoryItemsSet[j].ItemsMale[M].transform.GetChild(i).gameObject.SetActive(false);
                                }


                            }
                        }


                    }


                }

                for (int M = 0; M < CategoryItemsSet[j].ItemsFemale.Count; M++)
                {
                    CategoryItemsSet[j].ItemsFemale[M].SetActive(false);
                }

            }
			else if(isFemale)
			{
                for (int M = 0; M < CategoryItemsSet[j].ItemsFemale.Count; M++)
                {
                    if (CategoryItemsSet[j].ItemsFemale[M].name.Substring(0, 2) == CategoryItemsSet[j].ItemsMale[M].name.Substring(0, 2) &&
                        CategoryItemsSet[j].ItemsFemale[M].name.Substring(3, 1) == CategoryItemsSet[j].ItemsMale[M].name.Substring(3, 1) &&
                        CategoryItemsSet[j].ItemsMale[M].activeSelf)
                    {
                        CategoryItemsSet[j].ItemsFemale[M].SetActive(true);

                        if (j == 14 && !isLock) 
                        {
                            for (int i = 0; i < CategoryItemsSet[j].ItemsFemale[M].transform.childCount; i++)
                            {
                                if (i < CategoryItemsSet[j].ItemsMale[M].transform.childCount)
                                {
                                    if (CategoryItemsSet[j].ItemsMale[M].transform.GetChild(i).gameObject.activeSelf)
                                    {
                                        CategoryItemsSet[j].ItemsFemale[M].transform.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        CategoryItemsSet[j].ItemsFemale[M].transform.GetChild(i).gameObject.SetActive(false);
                                    }
                                }



                            }
                        }


                    }


                }

                for (int M = 0; M < CategoryItemsSet[j].ItemsMale.Count; M++)
                {
                    CategoryItemsSet[j].ItemsMale[M].SetActive(false);
                }

            }

        }
		// SendMessage reaches only components on this same GameObject, and only when a GameObject
		// named "SearchHolder" exists.
		if(GameObject.Find("SearchHolder"))// check if search is on active
		{
			SendMessage("CallGenderSwitchSearch");
		}
    }



    /// <summary>
    /// The toggle's name is the category number as text.
    /// </summary>
    public void CheckToggle(Toggle Tog)
    {
        TogCheck = Tog;
        ToggleMainSystem(Tog.name, Tog.isOn);
    }

    public void ToggleMainSystem(string IDCat, bool CatStatus)
    {
        // The name is parsed as a number: "05" gives 5 and selects CategoryItemsSet[4]. A
        // non-numeric name throws a FormatException before any branch runs.
        int _num = System.Convert.ToInt16(IDCat);

        if (CatStatus)
        {
            // The muscle category shows every child of MuscleHolder, then reapplies the current
            // layer count.
            if (IDCat == "03")
            {

                for (int i = 0; i < MuscleHolder.transform.childCount; i++)
                {
                    MuscleHolder.transform.GetChild(i).gameObject.SetActive(true);
                }

                SetDotsGraphics(CurrentDot);

            }
            else
            {
                CategoryItemsSet[_num - 1].EnableSingleMainCaterogies();
            }

        }

        if (!CatStatus)
        {
            if (IDCat == "03")
            {

                for (int i = 0; i < MuscleHolder.transform.childCount; i++)
                {
                    MuscleHolder.transform.GetChild(i).gameObject.SetActive(false);
                }

            }
            else
            {
                CategoryItemsSet[_num - 1].DisableSingleMainCaterogies();
            }
        }
    }




    /// <summary>
    /// The flags are set before ToggleGender because it reads them to decide which way to swap.
    /// </summary>
    public void SetupGenderFemale()
    {
        isMale = false;
        isFemale = true;
        ToggleGender();
    }


    public void SetupGenderMale()
    {
        isMale = true;
        isFemale = false;
        ToggleGender();
    }

    /// <summary>
    /// Every dot is reset to off each frame and the first CurrentDot dots are lit. Example:
    /// CurrentDot 2 colours Dot[0] and Dot[1] as selected and the rest as base.
    /// </summary>
    public void Update()
    {
        if(isFemale)
        {
            GenderString = "Female";
        }
        if(isMale)
        {
            GenderString = "Male";
        }
		
        for (int i = 0; i < Dot.Length; i++)
        {
            Dot[i].color = DotColorOff;
        }

        for (int j = 0; j < CurrentDot; j++)
        {
            Dot[j].color = DotColorOn;
        }


    }
    /// <summary>
    /// Turns on every object in all four layers, ignoring CurrentDot and the lock snapshot.
    /// </summary>
    public void EnableAllMuscles()
    {

        for (int i = 0; i < Muscle01.Length; i++)
        {
            Muscle01[i].SetActive(true);
        }
        for (int j = 0; j < Muscle02.Length; j++)
        {
            Muscle02[j].SetActive(true);
        }
        for (int k = 0; k < Muscle03.Length; k++)
        {
            Muscle03[k].SetActive(true);
        }
        for (int L = 0; L < Muscle04.Length; L++)
        {
            Muscle04[L].SetActive(true);
        }
    }

    /// <summary>
    /// A snapshot is taken only when the lock turns on. Turning it off keeps the old lists, but
    /// isLock false makes every reader ignore them.
    /// </summary>
    public void LockSet()
    {
		isLock = TogLock.isOn;
       
        LockSetCall();
		Debug.Log("islock" + isLock.ToString());
        
    }

    public void LockSetCall()
    {
        if (isLock)
        {
            LockMuscles();
            // For each category, the children whose own active flag is on are recorded. The loop
            // runs over AllCategories, so CategoryItemsSet must have at least as many entries.
            for (int i = 0; i < AllCategories.Length; i++)
            {
                CategoryItemsSet[i].ItemsLockedOnly.Clear();

                for (int j = 0; j < AllCategories[i].transform.childCount; j++)
                {
                    if (AllCategories[i].transform.GetChild(j).gameObject.activeSelf) 
                    {

                        CategoryItemsSet[i].ItemsLockedOnly.Add(AllCategories[i].transform.GetChild(j).gameObject );

                    }


                }


            }


        }

    }



    /// <summary>
    /// Muscles visible at lock time. CheckLockMuscle shows only these while locked.
    /// </summary>
    private List<GameObject> AllMuscles = new List<GameObject>();

    public void LockMuscles()
    {
        AllMuscles.Clear(); 

        for (int i = 0; i < Muscle01.Length; i++)
        {
            // activeInHierarchy is used, so a muscle under a hidden parent is left out even if its
            // own flag is on.
            if(Muscle01[i].activeInHierarchy)
            {
            AllMuscles.Add(Muscle01[i]);
            }

        }
        for (int j = 0; j < Muscle02.Length; j++)
        {
            if (Muscle02[j].activeInHierarchy)
            {
                AllMuscles.Add(Muscle02[j]);
            }


        }
        for (int k = 0; k < Muscle03.Length; k++)
        {
            if (Muscle03[k].activeInHierarchy)
            {
                AllMuscles.Add(Muscle03[k]);
            }


        }
        for (int L = 0; L < Muscle04.Length; L++)
        {
            if (Muscle04[L].activeInHierarchy)
            {
                AllMuscles.Add(Muscle04[L]);
            }


        }


        for (int i = 0; i < AllMuscles.Count; i++)
        {
            if(!AllMuscles[i].activeInHierarchy)
            {
                AllMuscles[i].SetActive(false);
            }


        }


    }

    /// <summary>
    /// Enables the main cat.
    /// </summary>
    public void EnableMainCat()
    {
        // CurrentDot is never 8 or 9 while it stays in range, so this call only reapplies the
        // current layers without stepping.
        SetDotsGraphics(CurrentDot);
    }




    public void DisableAllMuscles()
    {

        for (int i = 0; i < Muscle01.Length; i++)
        {
            Muscle01[i].SetActive(false);
        }
        for (int j = 0; j < Muscle02.Length; j++)
        {
            Muscle02[j].SetActive(false);
        }
        for (int k = 0; k < Muscle03.Length; k++)
        {
            Muscle03[k].SetActive(false);
        }
        for (int L = 0; L < Muscle04.Length; L++)
        {
            Muscle04[L].SetActive(false);
        }
    }

    /// <summary>
    /// Num 8 steps one layer deeper, up to 4, and Num 9 steps one back. Any other value just
    /// reapplies. Example: CurrentDot 2 with Num 8 becomes 3, so layers 1–3 are set through
    /// CheckLockMuscle and layer 4 is hidden.
    /// </summary>
    public void SetDotsGraphics(int Num)
    {
		// First activates every child of Muscle01[0]'s grandparent, so the layer parents are
		// visible before single muscles are switched.
		for(int i=0;i<Muscle01[0].transform.parent.parent.childCount;i++)
		{
			Muscle01[0].transform.parent.parent.GetChild(i).gameObject.SetActive(true);
		}
		
        if (Num == 8 && CurrentDot < 4)
        {

            CurrentDot++;

            // Setting isOn raises the toggle's value-changed event when the value actually
            // changes.
            TogCheck = TogMuscleCheck;
            TogMuscleCheck.isOn = true;
            ToggleParent(TogMuscleCheck.name);
        }
        if (Num == 9 && CurrentDot > 0)
        {

            CurrentDot--;
            TogCheck = TogMuscleCheck;
            TogMuscleCheck.isOn = true;
            ToggleParent(TogMuscleCheck.name);


        }

        // Zero counts as one layer. Example: CurrentDot 1 with Num 9 drops to 0 and is raised back
        // to 1, so layer 1 always shows.
        if (CurrentDot == 0)
        {
            CurrentDot = 1;

        }
        // Each muscle in an active layer is deselected and then shown or hidden by the lock rule.
        // Higher layers are hidden outright.
        if (CurrentDot == 1)
        {
            for (int i = 0; i < Muscle01.Length; i++)
            {
                UnSetelectItem(Muscle01[i]);
                CheckLockMuscle(Muscle01[i]);
            }
            for (int j = 0; j < Muscle02.Length; j++)
            {
                Muscle02[j].SetActive(false);
            }
            for (int k = 0; k < Muscle03.Length; k++)
            {
                Muscle03[k].SetActive(false);
            }
            for (int L = 0; L < Muscle04.Length; L++)
            {
                Muscle04[L].SetActive(false);
            }
        }
        if (CurrentDot == 2)
        {
            for (int i = 0; i < Muscle01.Length; i++)
            {
                UnSetelectItem(Muscle01[i]);
                CheckLockMuscle(Muscle01[i]);
            }
            for (int j = 0; j < Muscle02.Length; j++)
            {
                UnSetelectItem(Muscle02[j]);
                CheckLockMuscle(Muscle02[j]);
            }
            for (int k = 0; k < Muscle03.Length; k++)
            {
                Muscle03[k].SetActive(false);
            }
            for (int L = 0; L < Muscle04.Length; L++)
            {
                Muscle04[L].SetActive(false);
            }
        }
        if (CurrentDot == 3)
        {
            for (int i = 0; i < Muscle01.Length; i++)
            {
                UnSetelectItem(Muscle01[i]);
                CheckLockMuscle(Muscle01[i]);
            }
            for (int j = 0; j < Muscle02.Length; j++)
            {
                UnSetelectItem(Muscle02[j]);
                CheckLockMuscle(Muscle02[j]);
            }
            for (int k = 0; k < Muscle03.Length; k++)
            {
                UnSetelectItem(Muscle03[k]);
                CheckLockMuscle(Muscle03[k]);
            }
            for (int L = 0; L < Muscle04.Length; L++)
            {
                Muscle04[L].SetActive(false);
            }
        }
        if (CurrentDot == 4)
        {
            for (int i = 0; i < Muscle01.Length; i++)
            {
                UnSetelectItem(Muscle01[i]);
                CheckLockMuscle(Muscle01[i]);
            }
            for (int j = 0; j < Muscle02.Length; j++)
            {
                UnSetelectItem(Muscle02[j]);
                CheckLockMuscle(Muscle02[j]);
            }
            for (int k = 0; k < Muscle03.Length; k++)
            {
                UnSetelectItem(Muscle03[k]);
                CheckLockMuscle(Muscle03[k]);
            }
            for (int L = 0; L < Muscle04.Length; L++)
            {
                UnSetelectItem(Muscle04[L]);
                CheckLockMuscle(Muscle04[L]);
            }
            

        }
        // Afterwards CategoryItemsSet[2] is re-enabled. It takes the muscle path only if its name
        // starts with "03".
        CategoryItemsSet[2].EnableSingleMainCaterogies();
    }

    /// <summary>
    /// Uns the setelect item.If any item is selected then under new system find the selected item then set it to Unset it
    /// </summary>
    /// <param name="Target">Target.</param>
    public void UnSetelectItem(GameObject Target)
    {

        // Same rule as in CategoryItems: nothing happens without a MaterialObjectController or an
        // active selection, and the first selected item is never unset.
        if(Target.GetComponent<MaterialObjectController>()&&MELSAREL.Selection.SelectionItems.SelectedItems.Count>0)
        {
            if(Target != MELSAREL.Selection.SelectionItems.SelectedItems [0])
            {
                
                Target.GetComponent<MaterialObjectController>().UnsetSelection();
            }
        }
   
    }


    /// <summary>
    /// Checks the state of the lock muscle
    /// </summary>
    /// <param name="Target">Target.</param>
    public void CheckLockMuscle(GameObject Target)
    {
        // While locked, a muscle is shown only if it was in AllMuscles at lock time. Unlocked, it
        // is always shown.
        if(isLock)
        {
            if (AllMuscles.Contains(Target))
            {
                Target.SetActive(true);
            }
            else
            {
                Target.SetActive(false);
            }
        }
        else
        {
            Target.SetActive(true);
        }
        
    }

    public void ToggleParent(string ID)
    {

        for (int i = 0; i < AllCategories.Length; i++)
        {
            if (AllCategories[i].name.Contains(ID))
            {

                if (TogCheck.isOn)
                {


                }



            }

        }

        // Reaches only components on this same GameObject.
        SendMessage("SetupGender");
    }

    /// <summary>
    /// MainHolder must have a direct child with exactly this name, or reading gameObject throws.
    /// Category names are matched with Contains, so "02" enables every category whose name includes
    /// "02".
    /// </summary>
    public void SingleCatEnabled(string name)
    {
        MainHolder.transform.Find(name).gameObject.SetActive(true);
        for (int i = 0; i < CategoryItemsSet.Count; i++)
        {
            if (CategoryItemsSet[i].CategoryName.Contains(name))
            {
                for (int f = 0; f < CategoryItemsSet[i].ItemsGeneral.Count; f++)
                {
                    CategoryItemsSet[i].ItemsGeneral[f].SetActive(true);
                }
                if (isMale)
                {
                    for (int m = 0; m < CategoryItemsSet[i].ItemsMale.Count; m++)
                    {
                        CategoryItemsSet[i].ItemsMale[m].SetActive(true);
                    }
                }
                if (isFemale)
                {
                    for (int f = 0; f < CategoryItemsSet[i].ItemsFemale.Count; f++)
                    {
                        CategoryItemsSet[i].ItemsFemale[f].SetActive(true);
                    }
                }

            }
        }

    }


    /// <summary>
    /// ContextMenu lets this run from the inspector as well as from Awake. A
    /// MaterialObjectController is added to every grandchild of every category root without
    /// checking for an existing one.
    /// </summary>
    [ContextMenu("Add Material Controller Scirpt")]
    /// <summary>
    /// Sets the material object controller.
    /// </summary>
    public void SetMaterialObjectController()
    {
        for (int i = 0; i < AllCategories.Length; i++)
        {
            for (int j = 0; j < AllCategories[i].transform.childCount; j++)
            {
                for (int k = 0; k < AllCategories[i].transform.GetChild(j).childCount; k++)
                {

                    AllCategories[i].transform.GetChild(j).GetChild(k).gameObject.AddComponent<MaterialObjectController>();

                }

            }
        }
    }

    [ContextMenu("Add SRC Controller Scirpt")]
    /// <summary>
    /// Sets the SRC object controller.
    /// </summary>
    public void SetSRCObjectController()
    {
        // Only grandchildren that have a Renderer and no SRCMesh receive one, so running this
        // again adds nothing new.
        for (int i = 0; i < AllCategories.Length; i++)
        {
            for (int j = 0; j < AllCategories[i].transform.childCount; j++)
            {
                for (int k = 0; k < AllCategories[i].transform.GetChild(j).childCount; k++)
                {
                    GameObject assign = AllCategories[i].transform.GetChild(j).GetChild(k).gameObject;
                    if (!assign.GetComponent<SRCMesh>())
                    {
                        if (assign.GetComponent<Renderer>())
                        {

                            assign.AddComponent<SRCMesh>().Initialize(assign.GetComponent<Renderer>(), assign.transform);
                        }
                    }


                }

            }
        }
    }


    [ContextMenu("Add public  SRC Controller Scirpt")]
    /// <summary>
    /// Sets the public SRC object controller.
    /// </summary>
    public void SetPublicMeshSRCObjectController()
    {
        // FindGameObjectsWithTag returns only active objects. For each tagged object with a
        // MeshRenderer and no SRCMesh, any DRCMesh is removed before an SRCMesh is added and
        // initialised.
        GameObject[] ObjectTags;
        ObjectTags = GameObject.FindGameObjectsWithTag("Body");

        for (int i = 0; i < ObjectTags.Length; i++)
        {

            if (!ObjectTags[i].GetComponent<SRCMesh>())
            {
                if (ObjectTags[i].GetComponent<MeshRenderer>())
                {
                    if (ObjectTags[i].GetComponent<DRCMesh>())
                    {
                        DestroyImmediate(ObjectTags[i].GetComponent<DRCMesh>());
                    }
                    if (ObjectTags[i].GetComponent<SRCMesh>())
                    {
                        DestroyImmediate(ObjectTags[i].GetComponent<SRCMesh>());
                    }

                    ObjectTags[i].AddComponent<SRCMesh>();
                    ObjectTags[i].GetComponent<SRCMesh>().Initialize(ObjectTags[i].GetComponent<MeshRenderer>(), ObjectTags[i].transform);
                }

            }


        }
    }


    [ContextMenu("Add public Skinned Renderer Controller Scirpt")]

    /// <summary>
    /// Sets the skinned and mesh renderer controllers under the animation holder.
    /// </summary>
    public void SetPublicSkinnedSRCObjectController()
    {
        // GetComponentsInChildren skips inactive objects by default, so only active renderers
        // under MainHolderAnimation get DRCMesh or SRCMesh.
        SkinnedMeshRenderer[] ObjectTags;
        
        ObjectTags = MainHolderAnimation.GetComponentsInChildren<SkinnedMeshRenderer>();
        
        
        MeshRenderer[] Trails;
        Trails = MainHolderAnimation.GetComponentsInChildren<MeshRenderer>();


        Debug.Log(ObjectTags.Length);
        for (int i = 0; i < ObjectTags.Length; i++)
        {
            
			if (ObjectTags [i].gameObject.GetComponent<SkinnedMeshRenderer> ()) {
				ObjectTags [i].gameObject.AddComponent<DRCMesh> ().Initialize (ObjectTags [i].GetComponent<SkinnedMeshRenderer> (), ObjectTags [i].GetComponent<SkinnedMeshRenderer> ().transform);
			}

            
        }
        
        for(int i = 0; i < Trails.Length; i++)
        {
            if (Trails[i].gameObject.GetComponent<MeshRenderer>())
            {
                       
                Trails[i].gameObject.AddComponent<SRCMesh>().Initialize(Trails[i].GetComponent<MeshRenderer>(), Trails[i].GetComponent<MeshRenderer>().transform);
            }

        }
    }







    /// <summary>
    /// Hides all meshes precon call.
    /// </summary>
    public void HideAllMeshesPreconCall()
    {
        // Only grandchildren are hidden. The category roots and their direct children keep their
        // active state.
        for (int i = 0; i < AllCategories.Length; i++)
        {
            for (int j = 0; j < AllCategories[i].transform.childCount; j++)
            {
                for (int k = 0; k < AllCategories[i].transform.GetChild(j).childCount; k++)
                {


                    AllCategories[i].transform.GetChild(j).GetChild(k).gameObject.SetActive(false);

                }

            }
        }
    }

    /// <summary>
    /// Among ParentsID's direct children, those whose fourth name character equals ID are set to
    /// Status. When unlocked and switching on, their children are shown too. The other gender's
    /// item is then hidden again. Example: ID "3" with isMale sets "01F3" on and then off, because
    /// the name contains "F3". Names need at least four characters.
    /// </summary>
    public static void SearchToToggleMap(GameObject ParentsID, string ID, bool Status)
    {

        List<GameObject> Map = new List<GameObject>();

        Map.Clear();
        for (int i = 0; i < ParentsID.transform.childCount; i++)
        {

            Map.Add(ParentsID.transform.GetChild(i).gameObject);


        }


        for (int i = 0; i < Map.Count; i++)
        {

            if (Map[i].name.Substring(3, 1) == ID)
            {
                Map[i].SetActive(Status);


                if (!isLock)
                {
                    if (Status)
                    {
                        for (int j = 0; j < Map[i].transform.childCount; j++)
                        {
                            Map[i].transform.GetChild(j).gameObject.SetActive(true);
                        }
                    }

                }




                if (isMale && Map[i].name.Contains("F" + ID))
                {
                    Map[i].SetActive(false);
                }
                if (isFemale && Map[i].name.Contains("M" + ID))
                {
                    Map[i].SetActive(false);
                }
            }


        }


    }


    public void ResetScene()
    {
        // iTween animations are stopped before the active scene is reloaded by build index. Static
        // fields survive the reload: Awake resets the gender flags and isLock.
        iTween.Stop();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Debug.Log("Reset");
    }
    public void Exitapp()
    {
        // Application.Quit has no effect when running in the editor, so only the log line shows
        // there.
        Application.Quit();
        Debug.Log("Quit");
    }
}
