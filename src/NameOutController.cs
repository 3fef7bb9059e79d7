/*
 * Each frame copies the selected part's name into a floating label, choosing what to show by which
 * menus are active, since GameObject.Find returns only active objects. The checks run in order,
 * and later ones win within the same frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameOutController : MonoBehaviour
{
    public GameObject TextHolder;
    public Text NameOriginSingle;
    public Text NameOriginMulti;
    public Text NameOut;
    public Text NameInInfo;

    void Start()
    {

    }

    void Update()
    {

        if (GameObject.Find("SingleMenu"))
        {
            TextHolder.SetActive(true);
            GetComponent<Image>().enabled = true;
            NameOut.text = NameOriginSingle.text;
        }

        if (GameObject.Find("MutliMenu"))
        {
            TextHolder.SetActive(true);
            GetComponent<Image>().enabled = true;
            NameOut.text = NameOriginMulti.text;
        }

        // With SingleMenu open and TextHolder or DeseaseHolder active, the name goes into the info
        // text and the floating label is hidden again.
        if (GameObject.Find("SingleMenu"))
        {
            if (GameObject.Find("TextHolder") || GameObject.Find("DeseaseHolder"))
            {
                NameInInfo.text = NameOriginSingle.text;
                TextHolder.SetActive(false);
                GetComponent<Image>().enabled = false;
            }
        }

        if (GameObject.Find("MutliMenu"))
        {
            GetComponent<Image>().enabled = true;
            TextHolder.SetActive(true);
        }
        // With neither menu open, the label is hidden and the info text takes the multi name.
        if (!GameObject.Find("SingleMenu") && !GameObject.Find("MutliMenu"))
        {
            NameInInfo.text = NameOriginMulti.text;
            TextHolder.SetActive(false);
            GetComponent<Image>().enabled = false;
        }
    }
}
