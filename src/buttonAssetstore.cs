/*
 * Passes the given string to Application.OpenURL to open it externally.
 */
using UnityEngine;

public class buttonAssetstore : MonoBehaviour
{
    public void m_Assetstorebutton(string val)
    {
        Application.OpenURL(val);
    }
}
