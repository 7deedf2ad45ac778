/*
 * Any button message closes this panel and returns the UI to the main menu.
 */
using UnityEngine;
public class Information : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void ButtonMessage()
    {
        NGUITools.Destroy(this.gameObject);
        UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.MainMenu);
    }
}
