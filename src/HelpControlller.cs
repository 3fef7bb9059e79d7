/*
 * Builds and runs a help panel from the HelpDataHolder asset. Start clones a header template for
 * each main category and a tile template for each subcategory into HelperHolder, naming each tile
 * by its UniqueID. ShowSelected maps a clicked tile back through that name to fill the detail view
 * and play its clip. Close leaves the detail view first and then the whole panel, and FixedUpdate
 * fades and scales the play icon while the video runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class HelpControlller : MonoBehaviour 
{
	public HelpSettings_SO HelpDataHolder;
	public GameObject HelperHolder;
	public GameObject SelectedObjectHolder;

	public GameObject HelperMainPrefab;
	public GameObject HelderSubPrefab;

	public Text Description;
	public Text Title;

	public MovieTexture Video;

	public Sprite PlaySprite;
	public Sprite StopSprite;
	public Button TogglePlayButton;
	public Image BackCircle;
	public Image Icon;

	public VideoPlayer _PlayerMovie;



	public float FloatVideoAlpha;
	public float FloatVideoScale;

	public GameObject Scrollbarr;


	/// <summary>
	/// The templates and the detail view start hidden; Start reactivates only the clones.
	/// </summary>
	void Awake ()
	{
		HelperMainPrefab.SetActive(false);
		HelderSubPrefab.SetActive(false);
		SelectedObjectHolder.SetActive(false);
    }

	/// <summary>
	/// Eases values toward targets each physics step. While playing, alpha moves toward 0 and scale
	/// toward 4; while stopped, toward 1 and 2.8, with the circle at half alpha. With a 0.02 second
	/// step, alpha closes 4 percent of the gap per step and scale 20 percent.
	/// </summary>
	public void FixedUpdate () 
	{
		if (_PlayerMovie.isPlaying) {
			FloatVideoAlpha = Mathf.Lerp(FloatVideoAlpha, 0.0f, 2.0f * Time.deltaTime);
			FloatVideoScale = Mathf.Lerp(FloatVideoScale, 4.0f, 10.0f * Time.deltaTime);
			Icon.color = new Color(Icon.color.r, Icon.color.g, Icon.color.b, FloatVideoAlpha);
			BackCircle.color = new Color(1,1,1, FloatVideoAlpha);

			BackCircle.transform.localScale = new Vector3(FloatVideoScale, FloatVideoScale, FloatVideoScale);
		} else {
			FloatVideoAlpha = Mathf.Lerp(FloatVideoAlpha, 1.0f, 2.0f * Time.deltaTime);
			FloatVideoScale = Mathf.Lerp(FloatVideoScale, 2.8f, 10.0f * Time.deltaTime);
			Icon.color = new Color(Icon.color.r, Icon.color.g, Icon.color.b, FloatVideoAlpha);
			BackCircle.color = new Color(1,1,1, FloatVideoAlpha / 2);

			BackCircle.transform.localScale = new Vector3(FloatVideoScale, FloatVideoScale, FloatVideoScale);
		}
	}

	public void ToggleVideo ()
	{
		if (_PlayerMovie.isPlaying) {
			Icon.sprite = StopSprite;
			_PlayerMovie.Stop();
		} else {
			Icon.sprite = PlaySprite;
			_PlayerMovie.Play();
		}
	}

	void Start ()
	{
		for (int i = 0; i < HelpDataHolder._HelperDataMain.Length; i++) {
			GameObject _MainHolder = Instantiate(HelperMainPrefab);
			_MainHolder.transform.GetChild(0).GetComponent<Text>().text = HelpDataHolder._HelperDataMain[i].Main_Name;
			_MainHolder.SetActive(true);
			// worldPositionStays is false, so the clone keeps its template's local layout under
			// the list.
			_MainHolder.transform.SetParent(HelperHolder.transform, false);

			for (int j = 0; j < HelpDataHolder._HelperDataMain[i].SubCategories.Length; j++) {
				GameObject _SubHolder = Instantiate(HelderSubPrefab);
				// Relies on the tile template's child order: child 3 holds the label and child 1
				// the image.
				_SubHolder.transform.GetChild(3).GetComponent<Text>().text = HelpDataHolder._HelperDataMain[i].SubCategories[j].Sub_Name;
				_SubHolder.transform.GetChild(1).GetComponent<Image>().sprite = HelpDataHolder._HelperDataMain[i].SubCategories[j].Sub_Image;
				// The tile's name carries the UniqueID that ShowSelected matches.
				_SubHolder.name = HelpDataHolder._HelperDataMain[i].SubCategories[j].UniqueID.ToString();
				_SubHolder.SetActive(true);
				_SubHolder.transform.SetParent(HelperHolder.transform, false);
			}

		}
	}

	/// <summary>
	/// When the detail view is open, returns to the list and stops the video; otherwise hides the
	/// grandparent of HelperHolder.
	/// </summary>
	public void Close ()
	{

		if (SelectedObjectHolder.activeSelf) {
			Scrollbarr.SetActive(true);
			SelectedObjectHolder.SetActive(false);
			_PlayerMovie.Stop();
		} else {
			

			if(HelperHolder.transform.parent.parent.gameObject.activeSelf)
			{
				HelperHolder.transform.parent.parent.gameObject.SetActive(false);
			}
		}
	}


	public void ShowSelected (GameObject Selected)
	{
		int Index = 0;
		int MainIndex = 0;
		for (int i = 0; i < HelpDataHolder._HelperDataMain.Length; i++) {
			for (int j = 0; j < HelpDataHolder._HelperDataMain[i].SubCategories.Length; j++) {
				// The last matching tile wins. With no match, both indices stay 0 and the first
				// subcategory of the first category is shown.
				if (Selected.name == HelpDataHolder._HelperDataMain[i].SubCategories[j].UniqueID.ToString ()) {
					MainIndex = i;
					Index = j;
				}
			}
		}

		Scrollbarr.SetActive(false);
		Title.text = HelpDataHolder._HelperDataMain[MainIndex].SubCategories[Index].Sub_Name;
		_PlayerMovie.clip = HelpDataHolder._HelperDataMain[MainIndex].SubCategories[Index].Sub_Video;
		Description.text = HelpDataHolder._HelperDataMain[MainIndex].SubCategories[Index].Sub_Description;
		SelectedObjectHolder.SetActive(true);
		_PlayerMovie.Play();
		Debug.Log ("Show Help");
	}
}
