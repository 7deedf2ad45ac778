// The start: builds the first scene, steps frames and reads typed commands (README, "The start").
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // The save folder comes from TANKGAME_SAVE, or else is a "tankgame" folder under local
        // application data. It is created if missing.
        string save = Environment.GetEnvironmentVariable("TANKGAME_SAVE");
        if (string.IsNullOrEmpty(save)) save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "tankgame");
        Directory.CreateDirectory(save);
        Engine.Reset();
        Application.persistentDataPath = save;
        Run(Console.In, Console.Out);
    }

    // The command loop; the caller has reset the engine and set the save folder.
    public static void Run(TextReader input, TextWriter output)
    {
        // The scene is built inside Run, so each call to Run starts from a fresh build.
        UIManager ui = GameScene.Build();
        // Lets 0.1 s of engine time pass before the first screen listing.
        Engine.Run(0.1f);
        // Counts the Engine.Log entries already printed. Show moves it forward, so each entry
        // prints once.
        int logged = 0;
        Show(ui, output, ref logged);
        string line;
        // Prompt always returns true and only writes "> ". The loop ends at the end of input or on
        // quit.
        while (Prompt(output) && (line = input.ReadLine()) != null)
        {
            // Runs of spaces give no empty words, so "open   Pay" still has two words.
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            UIManager.UIState state;
            if (w.Length == 0) continue;
            if (w[0] == "quit") break;
            // A UIState name opens through UpdateMenu. The digit test stops text such as "5",
            // which Enum.TryParse would accept as a value, from opening Pay.
            if (w[0] == "open" && w.Length == 2 && Enum.TryParse(w[1], out state) && !char.IsDigit(w[1][0])) ui.UpdateMenu(state);
            else if (w[0] == "open" && w.Length == 2) { if (!GameScene.Open(w[1])) output.WriteLine("no screen " + w[1]); }
            else if (w[0] == "wait" && w.Length == 2) Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
            else if ((w.Length == 2 || w.Length == 3) && PaymentAnswers.Contains(w[1])) Debug.LogError(w[1] + " is the payment SDK's answer, not a click: refused");
            else if (w.Length == 2 || w.Length == 3)
            {
                // With "Pay OnClick BuyButton", the Pay screen gets OnClick with an object named
                // BuyButton. With only two words, the object is named after the message itself.
                GameObject target = Find(ui, w[0]);
                if (!target) output.WriteLine("no object " + w[0]);
                else
                {
                    GameObject button = new GameObject(w[w.Length - 1]);   // what NGUI sends: the pressed button
                    target.SendMessage(w[1], button);
                    // The button object exists only for this one message.
                    UnityEngine.Object.Destroy(button);
                }
            }
            else output.WriteLine("commands: open <state or screen> | <object> <message> [<button>] | wait <seconds> | quit");
            // Every non-empty command, even a refused or unknown one, is followed by one 0.02 s
            // step before the listing.
            Engine.Step(0.02f);
            Show(ui, output, ref logged);
        }
        // At the end every scene object is sent OnApplicationQuit; objects without that method are
        // skipped silently.
        foreach (GameObject go in Engine.Scene) go.SendMessage("OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
    }

    // Only the payment SDK sends these (MMSDK.paycode sends BuyChange after a payment).
    static readonly string[] PaymentAnswers = { "BuyChange", "paycode", "IAPSucceed" };

    static bool Prompt(TextWriter output)
    {
        output.Write("> ");
        output.Flush();
        // Always true, so the prompt can sit in the loop condition before each read.
        return true;
    }

    // The topmost open screen of that name or script, else any live object of that name.
    static GameObject Find(UIManager ui, string name)
    {
        // The newest children come last under the UI root, so Reverse tries the latest placed
        // screen first. "(Clone)" is stripped because copies carry it, and a script name such as
        // "GoldPush" also matches.
        foreach (Transform t in ui.uiRoot.transform.Cast<Transform>().Reverse())
            if (t.name.Replace("(Clone)", "") == name || t.GetComponent(name)) return t.gameObject;
        // Otherwise any active object of that name, or null.
        return GameObject.Find(name);
    }

    static void Show(UIManager ui, TextWriter output, ref int logged)
    {
        // A header with the screen state and gold comes before the open screens.
        output.WriteLine("[" + UIManager.uiState + ", gold " + PlayerManager.playerGoldNum + "]");
        foreach (Transform t in ui.uiRoot.transform)
        {
            // Screens hidden in the hierarchy are not listed.
            if (!t.gameObject.activeInHierarchy) continue;
            // Labels give their text and sprites give "[spriteName]"; other widgets give nothing
            // and drop out. Names lose their trailing digits, so numLabel0 to numLabel2 print as
            // one group, such as "numLabel 10, 20, 30".
            var shown = t.GetComponentsInChildren<UIWidget>().Where(w => w.enabled)
                .Select(w => new { key = w.name.TrimEnd("0123456789".ToCharArray()), text = w is UILabel ? ((UILabel)w).text : w is UISprite ? "[" + ((UISprite)w).spriteName + "]" : "" })
                .Where(w => w.text != "").GroupBy(w => w.key, w => w.text).Select(g => g.Key + " " + string.Join(", ", g));
            output.WriteLine(string.Join(" | ", new[] { t.name.Replace("(Clone)", "") }.Concat(shown)));
        }
        // Prints the log lines added since the last listing, each prefixed with "log: ".
        for (; logged < Engine.Log.Count; logged++) output.WriteLine("log: " + Engine.Log[logged]);
    }
}
