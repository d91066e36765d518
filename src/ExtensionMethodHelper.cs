/*
 * Provides one shared component instance, created on a new game object on first read of Instance
 * and recreated if the previous one was destroyed.
 */
using UnityEngine;

public class ExtensionMethodHelper : MonoBehaviour
{
    private static ExtensionMethodHelper _Instance;

    /// <summary>
    /// Returns the instance of this singleton.
    /// </summary>
    public static ExtensionMethodHelper Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new GameObject("ExtensionMethodHelper")
                    .AddComponent<ExtensionMethodHelper>();
            }

            return _Instance;
        }
    }
}
