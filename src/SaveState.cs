/*
 * Captures and restores view states of the model. For every mesh under MainObjectRead it records
 * the hierarchy path and whether the mesh is faded. It also records the position and rotation of
 * three rig objects and the camera field of view, and serializes all of this to XML through
 * DataHolder. Restoring hides every part, reactivates the recorded parts with their fade state,
 * and tweens the rig back, unlocking dragging once the tween completes. Preset scenes from
 * Resources are listed as thumbnail buttons, by category or favourite, which a coroutine spawns
 * one at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Linq;
using System.Text;
using UnityEngine.UI;

public class SaveState : MonoBehaviour {

	/// <summary>
	/// PositionMainSet must carry a Camera. Its transform and field of view are saved, and its
	/// position tween fires the unlock callback.
	/// </summary>
	public GameObject PositionMainSet;
	public GameObject RotationMainSet;
	public GameObject Item3Pos;
	public MeshRenderer[] AllChildsItems;
	public SaveState.DataHolder SetHolder;

	public GameObject MainObjectRead;
	public string NameSave;
	public TextAsset  LoadLocalTextAsset;
	AppRoot ControlCamera;
	public string FavoriteNameLoad;
	public List<TextAsset> AssetsT = new List<TextAsset>();
	public InputField TextFroSave;
	/// <summary>
	/// These flags choose the folders under Application.dataPath: Resources/SavedScenes or
	/// SavedScenes.
	/// </summary>
	public bool LoadFromExport = false;
	public bool LoadFromResources;
	public static bool LoadFromExportS ;
	public static bool LoadFromResourcesS ;
	/// <summary>
	/// Name of the preset to load when neither folder flag is set.
	/// </summary>
	string NameLoad = string.Empty;

	public Dropdown DropDownList;
	public string SelectedPrecon = string.Empty;
	public float MovingSpeed = 1f;

	Object[] Saves;
	string LocalXml;
	public GameObject FavoriteHolder;
	public GameObject FavoritePrefab;
	DirectoryInfo dir;
	FileInfo[] info;
	List<string> LocalSaves;
	List<string> StringNames = new List<string> ();
	List<GameObject> FavoritesSpawned = new List<GameObject> ();
	bool LocalScenes;

	/// <summary>
	/// Builds a slash-separated path from the scene root down to obj. For example, Bone under Arm
	/// under Body gives /Body/Arm/Bone, which the loaders pass back to Transform.Find.
	/// </summary>
	public static string GetGameObjectPath (GameObject obj) {
		string path = "/" + obj.name;
		while (obj.transform.parent != null) {
			obj = obj.transform.parent.gameObject;
			path = "/" + obj.name + path;
		}
		
		return path;
	}

	/// <summary>
	/// Does nothing while the name field is empty. Otherwise it saves under NameSave, which Update
	/// copies from that field every frame.
	/// </summary>
	public void SaveItems ()
	{
		if (TextFroSave.text == string.Empty) {
			return;
		}

		// Both lists are rebuilt in step, so index i in ItemIsFade describes the renderer whose
		// path is at index i.
		SetHolder.ItemIsFade.Clear ();
		SetHolder.AllChildsItemsNames.Clear ();
		AllChildsItems = MainObjectRead.GetComponentsInChildren<MeshRenderer> ();

		for (int i = 0; i < AllChildsItems.Length; i++) {
			
			SetHolder.AllChildsItemsNames.Add (GetGameObjectPath(AllChildsItems [i].gameObject));
			// Defaults to not faded, so only renderers with a MaterialObjectController can record
			// a fade.
			SetHolder.ItemIsFade.Add (false);
			if (AllChildsItems [i].GetComponent<MaterialObjectController> ()) {
				if (AllChildsItems [i].GetComponent<MaterialObjectController> ().IsFaded) {
					SetHolder.ItemIsFade [i] = true;
				} else {
					SetHolder.ItemIsFade [i] = false;
				}
			}
		}
		SetHolder.Obj1Pos = PositionMainSet.transform.position;
		SetHolder.Obj2Pos = RotationMainSet.transform.position;
		SetHolder.Obj3Pos = Item3Pos.transform.position;
		SetHolder.Obj1Rot = PositionMainSet.transform.eulerAngles;
		SetHolder.Obj2Rot = RotationMainSet.transform.eulerAngles;
		SetHolder.Obj3Rot = Item3Pos.transform.eulerAngles;
		// Zoom is stored as the field of view text. Loading parses it back into
		// ZoomTarget2.distance.
		SetHolder.CameraZoom = PositionMainSet.GetComponent<Camera> ().fieldOfView.ToString ();
		// If both flags are set, the same state is written to both folders.
		if (LoadFromResources) {
			SetHolder.Save(Path.Combine(Application.dataPath, "Resources/SavedScenes/" + NameSave + ".xml"));
		}
		if (LoadFromExport) {
			SetHolder.Save(Path.Combine(Application.dataPath, "SavedScenes/" + NameSave + ".xml"));
		}
		// Refreshes the dropdown and the favourite rows so the new file appears in them.
		LoadSavedFiles ();
		TextFroSave.text = string.Empty;
	}

	/// <summary>
	/// Captures the same state as SaveItems but always writes to the LocalScenes folder under the
	/// given name, with no empty-name check, and always returns true.
	/// </summary>
	public bool SaveItemsLocal (string Name)
	{
		SetHolder.ItemIsFade.Clear ();
		SetHolder.AllChildsItemsNames.Clear ();
		AllChildsItems = MainObjectRead.GetComponentsInChildren<MeshRenderer> ();

		for (int i = 0; i < AllChildsItems.Length; i++) {
			SetHolder.AllChildsItemsNames.Add (GetGameObjectPath(AllChildsItems [i].gameObject));
			SetHolder.ItemIsFade.Add (false);
			if (AllChildsItems [i].GetComponent<MaterialObjectController> ()) {
				if (AllChildsItems [i].GetComponent<MaterialObjectController> ().IsFaded) {
					SetHolder.ItemIsFade [i] = true;
				} else {
					SetHolder.ItemIsFade [i] = false;
				}
			}
		}
		SetHolder.Obj1Pos = PositionMainSet.transform.position;
		SetHolder.Obj2Pos = RotationMainSet.transform.position;
		SetHolder.Obj3Pos = Item3Pos.transform.position;
		SetHolder.Obj1Rot = PositionMainSet.transform.eulerAngles;
		SetHolder.Obj2Rot = RotationMainSet.transform.eulerAngles;
		SetHolder.Obj3Rot = Item3Pos.transform.eulerAngles;
		SetHolder.CameraZoom = PositionMainSet.GetComponent<Camera> ().fieldOfView.ToString ();
		SetHolder.Save(Path.Combine(Application.dataPath, "Resources/LocalScenes/" + Name + ".xml"));
		return true;
	}

	/// <summary>
	/// Picks the source in priority order: a favourite name, then the Resources folder, then the
	/// export folder, and otherwise a preset TextAsset named by NameLoad.
	/// </summary>
	public void LoadItems () {
		if (FavoriteNameLoad != string.Empty) {
			NameLoad = FavoriteNameLoad;
			Debug.Log (NameLoad);
			// Favourite rows show names with .xml stripped, so the extension is added back here.
			SetHolder.Load (Path.Combine (Application.dataPath, "SavedScenes/" + FavoriteNameLoad + ".xml"));
		} else if (LoadFromResources) {
			NameLoad = DropDownList.captionText.text;
			SetHolder.Load (Path.Combine (Application.dataPath, "Resources/SavedScenes/" + NameLoad + ".xml"));
		} else if (LoadFromExport) {
			NameLoad = DropDownList.captionText.text;
			// Export dropdown entries are raw file names that already end in .xml, so nothing is
			// appended.
			SetHolder.Load (Path.Combine (Application.dataPath, "SavedScenes/" + NameLoad));
		} else if (!LoadFromExport && !LoadFromResources) {
			LoadLocalTextAsset = Resources.Load ("SavedScenesPrecon/" + NameLoad) as TextAsset;
			SelectedPrecon = NameLoad;
			SetHolder.LoadOut (LoadLocalTextAsset);
		}
		// Model dragging stays locked until the position tween finishes and calls UnLockControls.
		ControlCamera = FindObjectOfType<AppRoot> ();
		ControlCamera.LockModelMovementDragElement = true;
		// Everything is switched off and hidden first, so only the parts listed in the state end
		// up visible.
		BroadcastMessage ("SwitchOOffAll", SendMessageOptions.DontRequireReceiver);
		PartsContoller Controller = FindObjectOfType<PartsContoller> ();
		for (int i =0; i< Controller.AllCategories.Length; i++) {
			Controller.HideAllMeshesPreconCall ();
		}
		Controller.DisableAllMuscles ();
		// An empty state leaves the model hidden and skips the camera restore.
		if (SetHolder.AllChildsItemsNames.Count == 0) {
			ControlCamera.LockModelMovementDragElement = false;
			LoadFromExport = true;
			FavoriteNameLoad = string.Empty;
			return;
		}
		for (int i = 0; i< SetHolder.AllChildsItemsNames.Count; i++) {
			Transform Item = MainObjectRead.transform.Find (SetHolder.AllChildsItemsNames [i]);
			if (Item) {
				// The parent is activated as well, because an active child under an inactive
				// parent would stay invisible.
				if (Item.parent.gameObject.activeSelf == false) {
					Item.parent.gameObject.SetActive (true);
				}
				Item.gameObject.SetActive (true);
				MaterialObjectController ItemController = Item.gameObject.GetComponent<MaterialObjectController> ();
				if (ItemController) {
					// Clears the selection before applying the saved fade or normal look.
					ItemController.UnsetSelection ();
					if (SetHolder.ItemIsFade [i] == true) {
						ItemController.SetFade ();
					} else {
						ItemController.SetNormal ();
					}
				}
			}
		}
		// Stops running tweens so they cannot fight the restore. All six tweens share MovingSpeed,
		// so they finish together.
		iTween.Stop ();
		// Only this tween carries the completion callback that unlocks dragging.
		iTween.MoveTo (PositionMainSet, iTween.Hash("position",SetHolder.Obj1Pos,"time",MovingSpeed, "oncompletetarget",gameObject, "oncomplete","UnLockControls"));
		iTween.MoveTo (RotationMainSet,SetHolder.Obj2Pos,MovingSpeed);
		iTween.MoveTo (Item3Pos,SetHolder.Obj3Pos,MovingSpeed);
		iTween.RotateTo (PositionMainSet,SetHolder.Obj1Rot,MovingSpeed);
		iTween.RotateTo (RotationMainSet,SetHolder.Obj2Rot,MovingSpeed);
		iTween.RotateTo (Item3Pos,SetHolder.Obj3Rot,MovingSpeed);
		float newvalue = float.Parse(SetHolder.CameraZoom);
		PositionMainSet.GetComponent<Camera>().GetComponent<ZoomTarget2>().distance=newvalue;
		GameObject.Find("UI").GetComponent<UIMainCatStatus>().CheckStatus();
		if (GameObject.Find ("Precon2")) {
			GameObject.Find ("Precon2").SetActive (false);
		}
		// After any load this flag is set back to true, so a later call that doesn't go through
		// LoadPreconSystem reads the export folder.
		LoadFromExport = true;
		MELSAREL.Selection.SelectionItems.SelectedMode=MELSAREL.Selection.SelectionItems.SelectionModes.Single ;
		// Clearing the favourite name stops it from taking priority on the next load.
		FavoriteNameLoad = string.Empty;
		Debug.Log ("Load Precon");
	}

	/// <summary>
	/// Restores a state from the LocalScenes folder like LoadItems does, but with no empty-list
	/// return, and it unlocks dragging at once instead of waiting for the tween.
	/// </summary>
	public bool LoadItemsLocal (string Name)
	{
		SetHolder.Load (Path.Combine (Application.dataPath, "Resources/LocalScenes/" + Name + ".xml"));
		ControlCamera = FindObjectOfType<AppRoot> ();
		ControlCamera.LockModelMovementDragElement = true;
		BroadcastMessage ("SwitchOOffAll", SendMessageOptions.DontRequireReceiver);
		PartsContoller Controller = FindObjectOfType<PartsContoller> ();
		for (int i =0; i< Controller.AllCategories.Length; i++) {
			Controller.HideAllMeshesPreconCall ();
		}
		Controller.DisableAllMuscles ();

		for (int i = 0; i< SetHolder.AllChildsItemsNames.Count; i++) {
			Transform Item = MainObjectRead.transform.Find (SetHolder.AllChildsItemsNames [i]);
			if (Item) {
				if (Item.parent.gameObject.activeSelf == false) {
					Item.parent.gameObject.SetActive (true);
				}
				Item.gameObject.SetActive (true);
				MaterialObjectController ItemController = Item.gameObject.GetComponent<MaterialObjectController> ();
				if (ItemController) {
					ItemController.UnsetSelection ();
					if (SetHolder.ItemIsFade [i] == true) {
						ItemController.SetFade ();
					} else {
						ItemController.SetNormal ();
					}
				}
			}
		}
		iTween.Stop ();
		iTween.MoveTo (PositionMainSet, iTween.Hash("position",SetHolder.Obj1Pos,"time",MovingSpeed, "oncompletetarget",gameObject, "oncomplete","UnLockControls"));
		iTween.MoveTo (RotationMainSet,SetHolder.Obj2Pos,MovingSpeed);
		iTween.MoveTo (Item3Pos,SetHolder.Obj3Pos,MovingSpeed);
		iTween.RotateTo (PositionMainSet,SetHolder.Obj1Rot,MovingSpeed);
		iTween.RotateTo (RotationMainSet,SetHolder.Obj2Rot,MovingSpeed);
		iTween.RotateTo (Item3Pos,SetHolder.Obj3Rot,MovingSpeed);
		float newvalue = float.Parse(SetHolder.CameraZoom);
		PositionMainSet.GetComponent<Camera>().GetComponent<ZoomTarget2>().distance=newvalue;
		GameObject.Find("UI").GetComponent<UIMainCatStatus>().CheckStatus();
		if (GameObject.Find ("Precon2")) {
			GameObject.Find ("Precon2").SetActive (false);
		}

		UnLockControls ();
		return true;
	}

	/// <summary>
	/// Called by the position tween's oncomplete, or directly by LoadItemsLocal.
	/// </summary>
	public void UnLockControls ()
	{
		ControlCamera = FindObjectOfType<AppRoot> ();
		ControlCamera.LockModelMovementDragElement = false;
	}

	void ChangeFov (float newValue)
	{
		PositionMainSet.GetComponent<Camera> ().fieldOfView = newValue;
	}

	/// <summary>
	/// Rebuilds the name lists. With LoadFromResources it reads Resources; with LoadFromExport it
	/// reads the export folder and builds one favourite row per file.
	/// </summary>
	public void LoadSavedFiles ()
	{
		StringNames.Clear();
		AssetsT.Clear ();
		if (LoadFromResources) {
			Saves = Resources.LoadAll ("SavedScenes");
			for (int i=0; i<Saves.Length; i++) {
				AssetsT.Add (Saves [i] as TextAsset);
			}
			for (int i=0; i<AssetsT.Count; i++) {
				StringNames.Add (AssetsT [i].name);
			}
		}
		if (LoadFromExport) {
			// Old favourite rows are destroyed before new ones are built, so each file gets a
			// single row.
			if (FavoritesSpawned.Count > 0) {
				for (int i =0; i<FavoritesSpawned.Count; i++) {
					Destroy (FavoritesSpawned [i]);
				}
			}
			FavoritesSpawned.Clear ();
			LocalSaves = new List<string> ();
			dir = new DirectoryInfo (Application.dataPath + "/SavedScenes");
			info = dir.GetFiles ("*.*");
			foreach (FileInfo file in info) {
				// Skips Unity .meta companions so only the save files themselves are listed.
				if (!file.Name.Contains (".meta")) {
					LocalSaves.Add (file.Name);
				}
			}
			DropDownList.options.Clear ();
			foreach (string line in LocalSaves) {
				DropDownList.options.Add (new Dropdown.OptionData (line));
			}
			DropDownList.RefreshShownValue ();
			for (int i =0; i<LocalSaves.Count; i++) {
				GameObject here = Instantiate<GameObject> (FavoritePrefab);
				// Child 1 of the prefab holds the label. The .xml is stripped here, and LoadItems
				// adds it back for favourites.
				here.transform.GetChild (1).gameObject.GetComponent<Text> ().text = LocalSaves [i].Replace (".xml", string.Empty);
				here.transform.SetParent (FavoriteHolder.transform);
				here.transform.localScale = new Vector3 (0.9986029f, 0.9986029f, 0.9986029f);
				FavoritesSpawned.Add (here);
			}
		}
	}
	public void LoadFileExternal () {
		// Reads the first export file as text, so LoadSavedFiles must already have run with
		// LoadFromExport set and found at least one file.
		System.IO.StreamReader reader = new System.IO.StreamReader(Application.dataPath + "/SavedScenes/"+LocalSaves[0], System.Text.Encoding.Default);
		LocalXml = reader.ReadToEnd();
		reader.Close();
		Debug.Log(LocalXml);
	}
	public Object[] SavespRECON;


	public Sprite[] PreconInsImagesPublic;

	public bool PreconEnable;
	public GameObject PreconHolder;
	public GameObject PreconPrefab;
	public int NumOfPrecon;
	public float TimeForNextSpawn;
	/// <summary>
	/// Editor context action that fills the preset and thumbnail arrays from Resources, so
	/// PreconSetup has data to list at runtime.
	/// </summary>
	[ContextMenu("Load Save Screens")]
	public void LoadFromEditorRecourses() {
		SavespRECON = Resources.LoadAll ("SavedScenesPrecon");
		PreconInsImagesPublic  = Resources.LoadAll<Sprite>("SavedScenesPreconSceenshots");
	
	}
	public void Awake () {
		// Creates the export folder first, because DirectoryInfo.GetFiles in LoadSavedFiles throws
		// if the folder is missing.
		if (!Directory.Exists (Application.dataPath + "/SavedScenes")) {
			Directory.CreateDirectory (Application.dataPath + "/SavedScenes");
		}

		LoadSavedFiles ();
	}
	public void Update () {
		// Keeps NameSave matching the input field, with a guard for scenes that have no field.
		if(TextFroSave){
		NameSave = TextFroSave.text;
		}
	}
	//for PRECON
	public void OpenWindowPrecon() {
		// Opens the preset window on category 01 when presets are enabled.
		if (PreconEnable == true) {
			SetNewCat("01");
		}
	}
	//save service
	public void DeleteSaveState (string FileDelete) {
		// Takes the name without its extension, deletes the file, then refreshes the lists and
		// favourite rows.
		File.Delete (Application.dataPath + "/SavedScenes/" + FileDelete + ".xml");
		LoadSavedFiles ();
		
	}
	public void DeleteSaveStateLocal (string FileDelete) {

		File.Delete (Application.dataPath + "/Resources/LocalScenes/" + FileDelete + ".xml");
		LoadSavedFiles ();
		
	}
	/// <summary>
	/// Clears LoadFromExport and sets NameLoad so that LoadItems falls through to the preset
	/// branch, as long as no favourite name is pending and LoadFromResources is off.
	/// </summary>
	public void LoadPreconSystem (string NameToLoad) {
		
		
		Debug.Log ("CALL Precon");
		LoadFromExport =false;
		NameLoad = NameToLoad;
		LoadItems ();
		
	}
	/// <summary>
	/// Current preset category: a two-character code, or fav.
	/// </summary>
	public string CatPreconLoad = "01";
	/// <summary>
	/// Reloads presets only if the toggle for that category is on. Without the icons object, it
	/// reloads the current category.
	/// </summary>
	public void SetNewCat (string CatName) {
		if (GameObject.Find ("PreconCategoriesIcons")) {
			if (GameObject.Find ("PreconCategoriesIcons").transform.Find (CatName).GetComponent<Toggle> ().isOn == true) {
				CatPreconLoad = CatName;
				StartCoroutine (PreconSetup ());
			}
		} else {
			StartCoroutine (PreconSetup ());
		}
	}
	public List <GameObject> PreconIns = new List<GameObject> ();
	public List <string> PreconInsNames = new List<string> ();
	public bool StartLoading;
	public CanvasGroup CatPrecons;
	/// <summary>
	/// Coroutine that replaces the preset buttons. It destroys the old ones, collects preset names,
	/// then spawns one button per match, waiting TimeForNextSpawn between spawns.
	/// </summary>
	public IEnumerator PreconSetup () {
		// The category bar is not interactable while buttons spawn, and StartLoading keeps a
		// second run from starting in the meantime.
		CatPrecons.interactable = false;
		if (PreconEnable == true) {
			if (StartLoading == false) {
				StartLoading = true;
				if (PreconIns.Count > 0) {
					for (int i =0; i<PreconIns.Count; i++) {
						Destroy (PreconIns [i]);
					}
				}
				PreconIns.Clear ();
				PreconInsNames.Clear ();
				if (SavespRECON.Length>0) {
					for (int i =0; i<SavespRECON.Length; i++) {
						if(!SavespRECON[i].name.Contains(".meta")){
							PreconInsNames.Add (SavespRECON [i].name);
						}
					}
				}
				for (int i =0; i< SavespRECON.Length; i++) {
					// The first two characters of a preset name are its category. The fav category
					// instead lists names that are marked true in PlayerPrefs.
					if (PreconInsNames [i].Substring (0,2) == CatPreconLoad && CatPreconLoad!="fav") {
						GameObject Clone = Instantiate<GameObject>(PreconPrefab);
						Clone.transform.SetParent(PreconHolder.transform,false);
						
						// The label starts at character 6, and the thumbnail is a sprite whose
						// name contains the first five characters and a B. For example, 02-05 Knee
						// gives category 02, key 02-05 and label Knee.
						Clone.transform.Find("Text").GetComponent<Text>().text=PreconInsNames[i].Substring(6);
						// The button takes the preset's name, which PreconButton passes to
						// LoadPreconSystem and SetNewFavoritePrecon uses as the PlayerPrefs key.
						Clone.name = PreconInsNames[i];
						for (int j =0; j< PreconInsImagesPublic.Length; j++) {
							if(PreconInsImagesPublic[j].name.Contains(PreconInsNames[i].Substring(0,5))&& PreconInsImagesPublic[j].name.Contains("B")) {
								
								Clone.transform.Find("HolderImage").GetComponent<Image>().sprite =PreconInsImagesPublic[j];
							}
						}
			
						PreconIns.Add (Clone);
						yield return new WaitForSeconds (TimeForNextSpawn);
					}
				else 
					if(CatPreconLoad == "fav" && string.Equals (PlayerPrefs.GetString(PreconInsNames[i]), "true", System.StringComparison.OrdinalIgnoreCase)) {
						// Favourite buttons are built the same way as category buttons.
						GameObject Clone = Instantiate<GameObject>(PreconPrefab);
						Clone.transform.SetParent(PreconHolder.transform,false);
						Clone.transform.Find("Text").GetComponent<Text>().text=PreconInsNames[i].Substring(6);
						Clone.name = PreconInsNames[i];
						for (int j =0; j< PreconInsImagesPublic.Length; j++) {
							if(PreconInsImagesPublic[j].name.Contains(PreconInsNames[i].Substring(0,5))&& PreconInsImagesPublic[j].name.Contains("B")) {
								
								Clone.transform.Find("HolderImage").GetComponent<Image>().sprite =PreconInsImagesPublic[j];
							}
						}
						
						PreconIns.Add (Clone);
						yield return new WaitForSeconds (TimeForNextSpawn);
					}
					// Drops list entries whose buttons have been destroyed in the meantime.
					if(PreconIns.Count>0) {
						for (int j =0; j<PreconIns.Count; j++) {
							if(PreconIns[j]==null) {
								PreconIns.RemoveAt(j);
							}
						}
					}

				}
			}
			StartLoading = false;
		}
		CatPrecons.interactable = true;
	}

	/// <summary>
	/// Stores the toggle state as true or false under the name of the toggle's parent, which is the
	/// preset name, as FavoritePreconAdd writes and reads it.
	/// </summary>
	public void SetNewFavoritePrecon(Toggle FavToggle) {
		Debug.Log (FavToggle.isOn.ToString ());
		Debug.Log (FavToggle.transform.parent.name);
		PlayerPrefs.SetString (FavToggle.transform.parent.name,FavToggle.isOn.ToString().ToLower());
	}
	//data holder class and serialization!
	[System.Serializable]
	[XmlRoot("Status")]
	public class  DataHolder {
		/// <summary>
		/// Serializable state record, written with XmlSerializer under a Status root. The name and
		/// fade lists are parallel by index.
		/// </summary>
		[SerializeField]public string CameraZoom;
		[SerializeField]public Vector3 Obj1Pos;
		[SerializeField]public Vector3 Obj2Pos ;
		[SerializeField]public	Vector3 Obj3Pos;
		[SerializeField]public Vector3 Obj1Rot;
		[SerializeField]public	Vector3 Obj2Rot ;
		[SerializeField]public Vector3 Obj3Rot ;
		[SerializeField]public List<string>  AllChildsItemsNames = new List<string>() ;
		[SerializeField]public List<bool> ItemIsFade = new List<bool>();
		/// <summary>
		/// Writes UTF-8 XML, overwriting any existing file at path.
		/// </summary>
		public void Save (string path)
		{
			var serializer = new XmlSerializer (typeof(DataHolder));
			Encoding enc = Encoding.GetEncoding("UTF-8");
			using (var stream = new StreamWriter(path,false,enc))
			{
				serializer.Serialize(stream, this);
			}
		}
		/// <summary>
		/// Writes the same XML with the serializer's default encoding, truncating any existing
		/// file.
		/// </summary>
		public void Save2 (string path)
		{
		
			var serializer = new XmlSerializer(typeof(DataHolder));
			using(var stream = new FileStream(path, FileMode.Create))
			{
			serializer.Serialize(stream, this);
			}
		}
		/// <summary>
		/// Deserializes a TextAsset's text into a new instance, then copies its fields onto this
		/// one.
		/// </summary>
		public void LoadOut (TextAsset Asset)
		{
			Debug.Log (Asset.name);
			var reader = new XmlTextReader(new StringReader(Asset.text));
			// With no resolver set, external DTDs and entities are not fetched.
			reader.XmlResolver = null;
			var serializer = new XmlSerializer(typeof(DataHolder));
			var Data = serializer.Deserialize(reader) as DataHolder;
			AllChildsItemsNames= Data.AllChildsItemsNames;
			ItemIsFade= Data.ItemIsFade;
			CameraZoom= Data.CameraZoom;
			Obj1Pos= Data.Obj1Pos;
			Obj2Pos = Data.Obj2Pos;
			Obj3Pos= Data.Obj3Pos;
			Obj1Rot= Data.Obj1Rot;
			Obj2Rot= Data.Obj2Rot;
			Obj3Rot= Data.Obj3Rot;
			// Paths saved under an older root object name are rewritten to the current root name,
			// so Transform.Find still resolves them.
			for (int i =0; i < AllChildsItemsNames.Count; i++) {
				if(AllChildsItemsNames[i].Contains("3D Orgaonon_export_13-07-2015")){
					AllChildsItemsNames[i] = AllChildsItemsNames[i].Replace("3D Orgaonon_export_13-07-2015","3D_Organon_model");
				}
			}
		}
		/// <summary>
		/// Works like LoadOut but reads from a file path, and closes the stream after
		/// deserializing.
		/// </summary>
		public void Load (string path)
		{
			var serializer = new XmlSerializer(typeof(DataHolder));
			var stream = new FileStream(path, FileMode.Open);
			var reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			var Data = serializer.Deserialize(reader) as DataHolder;
			stream.Close();
			AllChildsItemsNames= Data.AllChildsItemsNames;
			ItemIsFade= Data.ItemIsFade;
			CameraZoom= Data.CameraZoom;
			Obj1Pos= Data.Obj1Pos;
			Obj2Pos = Data.Obj2Pos;
			Obj3Pos= Data.Obj3Pos;
			Obj1Rot= Data.Obj1Rot;
			Obj2Rot= Data.Obj2Rot;
			Obj3Rot= Data.Obj3Rot;
			for (int i =0; i < AllChildsItemsNames.Count; i++) {
				if(AllChildsItemsNames[i].Contains("3D Orgaonon_export_13-07-2015")){
					AllChildsItemsNames[i] = AllChildsItemsNames[i].Replace("3D Orgaonon_export_13-07-2015","3D_Organon_model");
				}
			}
			
		}
	}
}
