/*
 * Opens the store page for packageName through the market URI scheme.
 */
using UnityEngine;

public class OpenPlayStore : MonoBehaviour
{
    public string packageName = "com.zenlarix.fightinggame";
    public void goToAppPage()
    {
        Application.OpenURL("market://details?id=" + packageName);
    }
}
