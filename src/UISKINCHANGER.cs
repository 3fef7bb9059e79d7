/*
 * Switches the interface between a dark look and a light look. SetBlack and SetWhite each restyle
 * the same set of references: button sprites, camera background, text and panel colours, tinted
 * icons and their shadows, a shared fade material, the skybox and the icons under MainCatBlack.
 * Each then records the result in isBlack and isWhite, and SwitchUI reads only isBlack to pick the
 * other look. Every single reference they use must be assigned; null array entries are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISKINCHANGER : MonoBehaviour {

    /// <summary>
    /// Default[i] takes White[i] or Black[i], so both sprite arrays must be at least as long as
    /// Default.
    /// </summary>
    [Header("Switch Arrys")]
    public Image[] Default;
    public Sprite[] White;
    public Sprite[] Black;

    [Header("Set Background Color")]
    public Color BackgroundWhite;
    public Color BackgroundBlack;

    [Header("Info Text")]
    public Text InfoText;
    public Color BackgroundWhiteBack;
    public Color BackgroundBlackBack;
    public Image InfoTextBack;
    public Image[] BackText;

    public Image DisTextBack;
    public Image DisTextBack2;
    public Image DisTextBack3;
    public Image DisTextBack4;
    public Image DisTextBack5;
    public Text RootText;

    [Header("Device")]
    public bool iPhoneD;
    public bool iPadD;

    [Header("Initial State")]
    public bool StartAsWhite;
    public bool StartAsBlack;

    /// <summary>
    /// Set by SetBlack and SetWhite; while both are false, SwitchUI applies the dark look.
    /// </summary>
    [Header("Check State")]
    public bool isWhite;
    public bool isBlack;

    [Header("Toggle Button Sprites")]
    public Image UIColorToggleHolder;
    public Sprite WhiteToggle;
    public Sprite BlackToggle;

    [Header("Map Button")]
    public GameObject MapObj;
    public Image MapImageIN;
    public Image MapImage;

    public Sprite MapDefaultB;
    public Sprite MapDefaultW;

    public Sprite MapWhiteToggleON;
    public Sprite MapBlackToggleON;

    [Header("Gender Button")]
    public Sprite MaleDefaultB;
    public Sprite MaleDefaultW;

    public Sprite MaleWhiteOn;
    public Sprite MaleBlackOn;

    public Sprite FEMaleDefaultB;
    public Sprite FEMaleDefaultW;

    public Sprite FEMaleWhiteOn;
    public Sprite FEMaleBlackOn;

    [Header("Gender Button")]
    public Image[] ColorOnly;
    public Text[] ColorTextOnly;

    [Header("Fade Material")]
    public Material FadeBase;
    public Text DebugTest;
    [Header("Text Path")]
    public int LandscapeT, PortraitT;
    public Text PathText;
    public GameObject MainCatBlack;
    public Color UIGREY;

    public Material CubeMap_White;
    public Material CubeMap_Black;

    /// <summary>
    /// Start applies no skin itself; it only warns when neither start flag is ticked.
    /// </summary>
    public void Start()
    {
       

        if (!StartAsBlack && !StartAsWhite)
        {
            Debug.LogWarning("CHOOSE INITIAL SKIN. AUTO SELECT IS BLACK");
        }




    }


    
       

    

    public void LateUpdate()
    {

    }


    /// <summary>
    /// Dark look: light text and icons on dark panels, a dark camera background and the dark
    /// skybox.
    /// </summary>
    [ContextMenu("SetBlack")]
    public void SetBlack()
    {

        for (int i = 0; i < Default.Length; i++)
        {
            if (Default[i])
            {
                Default[i].sprite = Black[i];
            }
        }

        // Camera.main needs a camera tagged MainCamera.
        Camera.main.backgroundColor = BackgroundBlack;

        InfoText.color = BackgroundWhite;
        RootText.color = BackgroundWhite;
        InfoTextBack.color = BackgroundBlackBack;

        DisTextBack.color = BackgroundBlackBack;
        DisTextBack2.color = BackgroundBlackBack;
        DisTextBack3.color = BackgroundBlackBack;
        DisTextBack4.color = BackgroundBlackBack;

        // DisTextBack to DisTextBack4 are always darkened; DisTextBack5 is darkened only on
        // iPhoneD.
        if (iPhoneD)
        {
            DisTextBack5.color = BackgroundBlackBack;
            InfoTextBack.color = BackgroundBlackBack;
        }

        for (int i = 0; i < BackText.Length; i++)
        {
            if (BackText[i])
            {
                BackText[i].color = BackgroundBlackBack;
            }
        }

        isWhite = false;
        isBlack = true;

        UIColorToggleHolder.sprite = BlackToggle;

        for (int i = 0; i < ColorOnly.Length; i++)
        {
            if (ColorOnly[i])
            {
                ColorOnly[i].color = BackgroundWhite;

                // The dark look turns on the Shadow components of tinted icons; the light look
                // turns them off.
                if (ColorOnly[i].GetComponent<Shadow>())
                {
                    ColorOnly[i].GetComponent<Shadow>().enabled = true;
                }
               
            }
        }

        for (int i = 0; i < ColorTextOnly.Length; i++)
        {
            if (ColorTextOnly[i])
            {
                ColorTextOnly[i].color = BackgroundWhite;
            }
        }

        // Sends the message to MainCatBlack and all its children; DontRequireReceiver avoids an
        // error when none of them handles it.
        MainCatBlack.BroadcastMessage ("ChangeGraphicsIconToBlack", SendMessageOptions.DontRequireReceiver);

        // FadeBase is a material asset, so its alpha (0.15 here, 0.5 in the light look) changes
        // every renderer that shares it.
        FadeBase.color = new Color(1f, 1f, 1f, .15f);

        RenderSettings.skybox = CubeMap_Black;
       

    }




    /// <summary>
    /// Light look: grey text and icons on light panels, a light camera background and the light
    /// skybox.
    /// </summary>
    [ContextMenu("SetWhite")]
    public void SetWhite()
    {
        for (int i = 0; i < Default.Length; i++)
        {
            if (Default[i])
            {
                Default[i].sprite = White[i];
            }
        }

        Camera.main.backgroundColor = BackgroundWhite;

        InfoText.color = UIGREY;
        RootText.color = UIGREY;
        InfoTextBack.color = BackgroundWhiteBack;

        DisTextBack.color = BackgroundWhiteBack;
        DisTextBack2.color = BackgroundWhiteBack;
        DisTextBack3.color = BackgroundWhiteBack;
        DisTextBack4.color = BackgroundWhiteBack;


        if (iPhoneD)
        {
            DisTextBack5.color = BackgroundWhiteBack;
        }


        



        for (int i = 0; i < BackText.Length; i++)
        {
            if (BackText[i])
            {
                BackText[i].color = BackgroundWhiteBack;
            }
        }


        isWhite = true;
        isBlack = false;

        // The toggle button shows the sprite of the look that is now active.
        UIColorToggleHolder.sprite = WhiteToggle;

        for (int i = 0; i < ColorOnly.Length; i++)
        {
            if (ColorOnly[i])
            {
                ColorOnly[i].color = UIGREY;

                if (ColorOnly[i].GetComponent<Shadow>())
                {
                    ColorOnly[i].GetComponent<Shadow>().enabled = false;
                }

            }
        }


        for (int i = 0; i < ColorTextOnly.Length; i++)
        {
            if (ColorTextOnly[i])
            {
                ColorTextOnly[i].color = UIGREY;
            }
        }


        MainCatBlack.BroadcastMessage("ChangeGraphicsIconToWhite", SendMessageOptions.DontRequireReceiver);

        FadeBase.color = new Color(1f, 1f, 1f, .5f);

        RenderSettings.skybox = CubeMap_White;

    }


    public void SwitchUI()
    {
        if (isBlack)
        {
            SetWhite();
        }
        else
        {
            SetBlack();
        }
    }


    





}
