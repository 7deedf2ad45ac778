/*
 * Drives a 3-2-1-start countdown by chaining scale tweens. ActionCallback receives the object
 * whose step just ended and, by its name, hides that digit and restarts the next object's
 * TweenScale. The chain runs "3" to cutdown02, "2" to cutdown01, "1" to cutdownStart, and "start"
 * to cutdownBG.
 */
using UnityEngine;

public class PromptNew : MonoBehaviour
{
    public GameObject cutdown01;
    public GameObject cutdown02;
    public GameObject cutdown03;
    public GameObject cutdownStart;
    public GameObject cutdownBG;
    int index = 0;
    void Start()
    {
    }
    void Update()
    {

    }
    /// <summary>
    /// Only the names "3", "2", "1" and "start" do anything; null or any other name is ignored.
    /// </summary>
    public void ActionCallback(GameObject obj)
    {
        if (obj == null)
            return;

        switch (obj.name)
        {
            case "3":
                if (cutdown03)
                    cutdown03.SetActive(false);


                if (cutdown02 && cutdown02.GetComponent<TweenScale>())
                {

                    cutdown02.SetActive(true);

                    // ResetToBeginning comes before enabling so the tween replays from its start
                    // scale even if it has run before.
                    cutdown02.GetComponent<TweenScale>().ResetToBeginning();
                    cutdown02.GetComponent<TweenScale>().enabled = true;
                }
                break;
            case "2":
                if (cutdown02)
                    cutdown02.SetActive(false);


                if (cutdown01 && cutdown01.GetComponent<TweenScale>())
                {
                    //改变当前状态

                    cutdown01.SetActive(true);
                    cutdown01.GetComponent<TweenScale>().ResetToBeginning();
                    cutdown01.GetComponent<TweenScale>().enabled = true;


                }
                break;
            case "1":
                if (cutdown01)
                    cutdown01.SetActive(false);

                if (cutdownStart && cutdownStart.GetComponent<TweenScale>())
                {
                    //改变当前状态
                    cutdownStart.SetActive(true);
                    cutdownStart.GetComponent<TweenScale>().ResetToBeginning();
                    cutdownStart.GetComponent<TweenScale>().enabled = true;
                }
                break;
            // This step shows the background but leaves cutdownStart active.
            case "start":
                {
                    if (cutdownBG && cutdownBG.GetComponent<TweenScale>())
                    {
                        //改变当前状态
                        cutdownBG.SetActive(true);
                        cutdownBG.GetComponent<TweenScale>().ResetToBeginning();
                        cutdownBG.GetComponent<TweenScale>().enabled = true;
                    }
                }
                break;
        }
    }
}
