/*
 * Drives a login and license check against a web endpoint from Unity UI, reading input from a
 * LoginScreen component on the same GameObject. LoginAccount starts a coroutine that sends the
 * username and password with a login request. When the reply reports login_successful as true, it
 * chains into the license coroutine, which RegisterAccount can also start directly. The license
 * coroutine adds a key and device id read from PlayerPrefs, sends a check_license request and
 * parses the JSON reply with SimpleJSON, then either stores the key and loads SceneToLoad or shows
 * a status message. Both coroutines share the coroutineInProcess flag and the CheckButton state,
 * so one request runs at a time.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using UnityEngine.UI;
using MHLab.PATCH.Utilities;
using System;
using System.Linq;
using System.Text;
using MHLab.PATCH.IO;
using MHLab.PATCH.Security;

public class NetworkCheck : MonoBehaviour
{
    public Text ResultDebug;
    public string product_name;
    public Button CheckButton;
    public GameObject LoginCanvas, LicenceCanvas;
    /// <summary>
    /// Shared guard for both coroutines: while it is true, a newly started coroutine finishes at
    /// once without sending anything, so repeated clicks are ignored.
    /// </summary>
    public bool coroutineInProcess;
    public InputField UserFieldCode;
    public Text ErrorTEXT;
    public Text ResultText;
    /// <summary>
    /// Build index passed to Application.LoadLevel once the license check succeeds.
    /// </summary>
    public int  SceneToLoad = 1;

    public bool LicenceIsOk;
    public bool LicenceError;
    public bool ConnectionError;



    // Use this for initialization
    public void Start()
    {
        ResultText.text = string.Empty;
    }
    public void LoginAccount()
    {
        // Fields are compared untrimmed, so text of only spaces passes this check but is sent as
        // empty after Trim in the coroutine.
        if (GetComponent<LoginScreen>().UsernameField.text != string.Empty && GetComponent<LoginScreen>().PasswordField.text != string.Empty)
        {
            StartCoroutine(SendDataToWebCheckUser());
        }
        else
        {
            ErrorTEXT.text = "<color=red>Field is empty</color>";
        }
    }
    public void RegisterAccount()
    {
        StartCoroutine(SendDataToWeb());
    }

    /// <summary>   
    ///  Légacy login buyer 
    /// </summary>
    /// <returns></returns>
    /// 
    public IEnumerator SendDataToWebCheckUser()
    {
        if (!coroutineInProcess)
        {
            CheckButton.interactable = false;
            coroutineInProcess = true;

            //Get Data     
            string username = string.Empty;
            string password = string.Empty;
            username = GetComponent<LoginScreen>().UsernameField.text;
            password = GetComponent<LoginScreen>().PasswordField.text;

            //Prepare
            string usernameReq = "username=" + WWW.EscapeURL(username.Trim());
            string passwordReq = "&password=" + WWW.EscapeURL(password.Trim());         

            string url = "http://shop.example/testapi.php?" + usernameReq + passwordReq + "&request=login";

            WWW download = new WWW(url);
            // Yielding the WWW object suspends the coroutine until the request completes, after
            // which download.error is non-empty on failure.
            yield return download;
            if (!string.IsNullOrEmpty(download.error))
            {
                ResultDebug.text = "Error downloading: " + download.error;
                Debug.Log(download.error);
            }
            else
            {
                if (Application.isEditor)
                    Debug.Log(download.text);
                var N = JSON.Parse(download.text);

                // Any value other than "true" or "false", including a missing key, matches neither
                // branch and only re-enables the button below.
                if (N["login_successful"].Value == "false")
                {
                    ErrorTEXT.text = "<color=red>Wrong username and/or password</color>";
                }
                if (N["login_successful"].Value == "true")
                {
                    // The guard must be cleared before chaining, otherwise SendDataToWeb would see
                    // coroutineInProcess still true and end without sending the license check.
                    CheckButton.interactable = true;
                    coroutineInProcess = false;
                    StartCoroutine(SendDataToWeb());
                }

            }
            CheckButton.interactable = true;
            coroutineInProcess = false;
        }
    }


    /// <summary>
    /// LicenceKey isvalid
    /// </summary>
    /// <returns></returns>
    /// 
    public IEnumerator SendDataToWeb()
    {
        if (!coroutineInProcess)
        {

            CheckButton.interactable = false;
            coroutineInProcess = true;

            //Get Data 

            string license_key = string.Empty;
            string device_id = string.Empty;
            string username = string.Empty;
            string password = string.Empty;

            username = GetComponent<LoginScreen>().UsernameField.text;
            password = GetComponent<LoginScreen>().PasswordField.text;

            license_key = PlayerPrefs.GetString("3DorgLicenceKey", string.Empty);
            device_id = PlayerPrefs.GetString("3DorgDeviceIDV1", string.Empty);


            // With no stored key, the first call reveals the license field and switches canvases,
            // and the request below still goes out with an empty key. A later call, made while the
            // field is visible, sends the typed key instead.
            if (license_key == string.Empty)
            {
                if (!GetComponent<LoginScreen>().LicensekeyField.gameObject.activeSelf)
                {
                    LoginCanvas.SetActive(false);
                    LicenceCanvas.SetActive(true);
                    GetComponent<LoginScreen>().LicensekeyField.gameObject.SetActive(true);
                }
                else
                {
                    license_key = GetComponent<LoginScreen>().LicensekeyField.text;
                }
            }

            //Prepare
            string usernameReq = "username=" + WWW.EscapeURL(username.Trim());
            string passwordReq = "&password=" + WWW.EscapeURL(password.Trim());
            string license_keyReq = "&license_key=" + WWW.EscapeURL(license_key.Trim());
            string device_idReq = "&device_id=" + device_id.Trim();
            string product_nameReq = "&product_name=" + product_name.Trim();
            string url = "http://shop.example/testapi.php?" + usernameReq + passwordReq + license_keyReq + device_idReq + product_nameReq + "&request=check_license";

             WWW download = new WWW(url);
            yield return download;
            if (!string.IsNullOrEmpty(download.error))
            {
                ResultDebug.text = "Error downloading: " + download.error;
                Debug.Log(download.error);
            }
            else
            {
                if (Application.isEditor)
                    Debug.Log(download.text);
                var N = JSON.Parse(download.text);

                // All three fields being non-empty is taken as a found license record; any other
                // reply falls through to the error-text checks.
                if (N["username"].Value != string.Empty && N["end_date"].Value != string.Empty && N["product_name"].Value != string.Empty)
                {
                    // The check is case-insensitive, so an expired value of "False" lowercases to
                    // "false" and counts as a valid license.
                    if (N["expired"].Value.ToLower().Contains("false"))
                    {
                        // GetString without a default returns empty when the key is unset, so this
                        // branch runs when the key differs from the stored one, such as on the
                        // first successful entry. Only then are the key and credentials written; a
                        // key already stored skips the write and goes straight to the scene load.
                        if (PlayerPrefs.GetString("3DorgLicenceKey") != license_key)
                        {
                            //Setting text                            
                            ResultText.text = "License key is valid";
                            ResultText.color = Color.green;
                            PlayerPrefs.SetString("3DorgLicenceKey", license_key);
                            PlayerPrefs.SetString("3DorgPlayerUserName", username);
                            PlayerPrefs.SetString("3DorgPlayerUserPass", password);
                        }
                        //Loading the scene
                        Application.LoadLevel(SceneToLoad);
                    }
                    else
                    {
                        ResultText.text = "License key got expired";
                        ResultText.color = Color.red;
                        // Clearing the stored key makes the next check take the empty-key path and
                        // ask for a key again.
                        PlayerPrefs.SetString("3DorgLicenceKey", string.Empty);
                    }
                }
                else
                {
                    // Replies that neither describe a license nor contain this text leave
                    // ResultText unchanged.
                    if (download.text.Contains("wrong license_key"))
                    {
                        if (license_key == string.Empty)
                        {
                            LoginCanvas.SetActive(false);
                            LicenceCanvas.SetActive(true);
                            ResultText.text = "Please enter your license key";
                            ResultText.color = Color.gray;
                        }
                        else
                        {                            
                            ResultText.text = "License key is invalid";
                            ResultText.color = Color.red;
                        }
                    }
                }


            }
            CheckButton.interactable = true;
            coroutineInProcess = false;
        }
    }

}
