/*
 * Switches whole groups of the anatomy model on and off: male and female holders, each with its
 * internal parts, and external, internal and accessory groups. Awake copies inspector references
 * into static fields so that other scripts, such as the centring code that re-parents
 * MainHolderStatic, can reach them without a lookup. Start reads the gender mode from
 * GenderController to choose the first layout. The Activate and DeActivate helpers are private and
 * are reached through SendMessage.
 */
using UnityEngine;
using MELSAREL.Selection;

public partial class PartsContoller : MonoBehaviour {

    public GameObject MaleHolder;
    public GameObject FemaleHolder;
    public GameObject InternalMaleHolder;
    public GameObject InternalFemaleHolder;
    public bool ReAdjust;
    public GameObject MainHolderLocal;
    public GameObject MainHolderAnimationLocal;
    public GameObject ExternalParts;
    public GameObject InternalParts;
    public GameObject AccessoryParts;
    public GameObject FocusGameObjectHolder;
    public GameObject SecondaryGameObjectHolder;
    public static PartsContoller MainStatic;
    public static GameObject Left;
    public static GameObject Right;
    public static GameObject Both;
    public GameObject LeftLocal;
    public GameObject RightLocal;
    public GameObject BothLocal;
    public GameObject TransHolder;
    public static Color OriginalColor = Color.white;

    void Start () {

        // Nothing is switched unless ModelController carries a GenderController; other gender
        // modes leave the scene as authored.
        if(GameObject.Find("ModelController").GetComponent<ORG.GenderController>())
        {
            switch (GameObject.Find("ModelController").GetComponent<ORG.GenderController>().setactiveGender)
            {
                case ORG.GenderController.GenderTypes.QuickBothMaleFemale:
                    ModelSetup();
                    break;
                case ORG.GenderController.GenderTypes.FemaleInternalOnly:
                    ActivateOrganOrBones();
                    break;
                case ORG.GenderController.GenderTypes.MaleInternalOnly:
                    ActivateOrganOrBones();
                    break;
                default:
                    break;
            }
        }
    }

    public void SetColor(GameObject Obj)
    {
    }

    public void Blues()
    {
        if (SelectionItems.SelectedItems.Count > 0)
        {
            foreach(GameObject bodyobj in SelectionItems.SelectedItems)
            {
                foreach(Transform obj in bodyobj.GetComponentsInChildren<Transform>())
                {
                    if(obj.tag == "GameBody")
                    {
                    }

                }
            }
        }
    }

    public void Reds()
    {
        if (SelectionItems.SelectedItems.Count > 0)
        {
            foreach (GameObject bodyobj in SelectionItems.SelectedItems)
            {
                foreach (Transform obj in bodyobj.GetComponentsInChildren<Transform>())
                {
                    if (obj.tag == "GameBody")
                    {
                    }
                }
            }
        }
    }

    public void ModelSetup()
    {
        ActivateMale();
        ActivateFemale();
    }

    /// <summary>
    /// The messages reach the private ActivateExternal and ActivateAccessory of any script on the
    /// main holder. The internal-only modes then show one gender's holders and hide the other's.
    /// </summary>
    public void ActivateOrganOrBones()
    {
        MainHolderStatic.SendMessage("ActivateExternal", SendMessageOptions.DontRequireReceiver);
        MainHolderStatic.SendMessage("ActivateAccessory", SendMessageOptions.DontRequireReceiver);

        if (ORG.GenderController.MainGenderController.setactiveGender == ORG.GenderController.GenderTypes.FemaleInternalOnly)
        {
            DeActivateMale();
            ActivateFemale();
        }
        else if (ORG.GenderController.MainGenderController.setactiveGender == ORG.GenderController.GenderTypes.MaleInternalOnly)
        {
            ActivateMale();
            DeActivateFemale();
        }
    }

    /// <summary>
    /// Every active Body-tagged object that lacks a Renderer gets a MeshRenderer added.
    /// </summary>
    public void MagicSwitch()
    {
        foreach (GameObject LocalItem in GameObject.FindGameObjectsWithTag("Body"))
        {
            if(LocalItem.GetComponent<Renderer>())
            {

            }
            else
            {
                LocalItem.AddComponent<MeshRenderer>();
            }
            
        }
    }

    void ActivateExternal()
    {
        ExternalParts.SetActive(true);
    }

    void DeActivateExternal()
    {
        ExternalParts.SetActive(false);
    }

    void ActivateInternal()
    {
        InternalParts.SetActive(true);
    }

    void DeActivateInternal()
    {
        InternalParts.SetActive(false);
    }

    void ActivateAccessory()
    {
        AccessoryParts.SetActive(true);
    }

    void DeActivateAccessory()
    {
        AccessoryParts.SetActive(false);
    }

    /// <summary>
    /// Each gender switch covers both the outer holder and its internal holder together.
    /// </summary>
    void ActivateMale()
    {
        MaleHolder.SetActive(true);
        InternalMaleHolder.SetActive(true);
    }

    void DeActivateMale()
    {
        MaleHolder.SetActive(false);
        InternalMaleHolder.SetActive(false);
    }

    void ActivateFemale()
    {
        FemaleHolder.SetActive(true);
        InternalFemaleHolder.SetActive(true);
    }

    void DeActivateFemale()
    {
        FemaleHolder.SetActive(false);
        InternalFemaleHolder.SetActive(false);
    }

    void ModifyMaterialsToTransparent(Transform target)
    {
        MeshRenderer ObjT = target.GetComponent<MeshRenderer>();
    }
}
