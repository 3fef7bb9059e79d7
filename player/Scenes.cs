// The build settings' scene list, each scene built in code as Unity would load it from the scene file.
using UnityEngine.SceneManagement;

namespace Player
{
    public static class Scenes
    {
        public static void Register()
        {
            SceneManager.ClearRegistered();
            SceneManager.Register("Login", Scene0.Build);
            SceneManager.Register("Main", Scene1.Build);
            SceneManager.Register("Phone", Scene1.Build);
        }
    }
}
