/*
 * A component that only holds three public InputField references, with no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginScreen : MonoBehaviour
{
    public InputField UsernameField;
    public InputField PasswordField;
    public InputField LicensekeyField;
}
