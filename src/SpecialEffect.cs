/*
 * Keeps an effect on the UI layer over a world point: createPos through the main camera to a
 * screen point, then through the UI camera back to a world point.
 */
using UnityEngine;

public class SpecialEffect : MonoBehaviour
{
    public Vector3 createPos;

    void LateUpdate()
    {
        if (!UIManager.mainCamera || !UIManager.UIManagerScript || !UIManager.UIManagerScript.uiCamera)
            return;
        Vector3 screenPos = UIManager.mainCamera.WorldToScreenPoint(createPos);
        screenPos.z = 0;
        Vector3 uiPos = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(screenPos);
        transform.position = new Vector3(uiPos.x, uiPos.y, 0);
    }
}
