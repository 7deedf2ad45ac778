// The menu tests' scene: the start's scene builder, screens opened as the game opens them.
using UnityEngine;
using S = UIManager.UIState;

public abstract class MenuTestBase : TestBase
{
    protected UIManager ui;

    protected T Open<T>(params S[] path) where T : Component
    {
        if (ui == null) { ui = GameScene.Build(); Engine.Step(0.02f); }
        foreach (var s in path) ui.UpdateMenu(s);
        if (Object.FindObjectOfType<T>() == null) GameScene.Open(typeof(T).Name);
        Engine.Run(1.1f);
        return Object.FindObjectOfType<T>();
    }

    // The phone's payment SDK was asked for this product.
    protected static bool Asked(int product) { return Engine.Log.Contains("Android CallStatic com.galtatia.SDK.Pay(" + product + ")"); }
}
