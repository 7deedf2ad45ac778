/*
 * Exercises the in-game effect components inside a scene built by Rig. It covers the death flash
 * and smoke anchors that follow health, and edge arrows for objects outside the main camera's
 * view. It also covers how effects, turret aims and minimap viewports are placed through the game
 * and UI cameras. Every test calls Rig first, so the UIManager, both cameras and the player exist
 * before the component under test starts.
 */
using UnityEngine;
using Xunit;

public class EffectSceneTests : TestBase
{
    // The game scene: the UI manager with its effect root, an orthographic UI camera (800 x 480
    // screen -> x within +-5/3, y within +-1), the main camera 10 above the ground looking down
    // (10 units to the screen's top edge) and the player's tank at the origin.
    static UIManager Rig()
    {
        var go = new GameObject("UIManager");
        // The manager stays inactive while its fields are filled, so its enable-time code runs
        // only after activation, when the cameras and effect root are already set.
        go.SetActive(false);
        var ui = go.AddComponent<UIManager>();
        ui.effectRoot = new GameObject("Effects");
        ui.uiCamera = new GameObject("UICamera").AddComponent<Camera>();
        ui.uiCamera.orthographic = true;
        ui.uiCamera.orthographicSize = 1;
        // The tag is what makes this camera the one found as the main camera.
        ui.gameCamera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        ui.gameCamera.orthographic = true;
        ui.gameCamera.orthographicSize = 10;
        ui.gameCamera.transform.position = new Vector3(0, 10, 0);
        ui.gameCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        new GameObject("Player").AddComponent<PlayerManager>();
        go.SetActive(true);
        return ui;
    }

    [Fact]
    public void DeathFlashAndSmokeFollowHealth()
    {
        Rig();
        var flash = Add<DeathFlash>("DeathFlash");
        flash.deadthSprite = flash.gameObject.AddComponent<UITexture>();
        SmokeEffect Smoke(string name, SmokeEffect.SMOKE_TYPE type)
        {
            var s = Add<SmokeEffect>(name);
            s.smokeType = type;
            s.prefabSmokeEffect = Engine.Prefab(new GameObject("Smoke"));
            // Each smoke effect gets three child anchors. Shown counts the anchors whose first
            // child is active, so the test expects the effect to place one smoke under each
            // anchor.
            for (int i = 0; i < 3; i++) { var a = new GameObject("Anchor").transform; a.parent = s.transform; s.smokeTransfromList.Add(a); }
            // The player's smoke has no NpcApplyDamage of its own and is driven through
            // PlayerManager. The enemy and boss each get one with 100 HP.
            if (type != SmokeEffect.SMOKE_TYPE.SMOKET_PC) { var hp = s.gameObject.AddComponent<NpcApplyDamage>(); hp.maxBlood = hp.curBlood = 100; }
            return s;
        }
        var player = Smoke("Tank", SmokeEffect.SMOKE_TYPE.SMOKET_PC);
        var enemy = Smoke("Enemy", SmokeEffect.SMOKE_TYPE.SMOKET_ENEMY);
        var boss = Smoke("Boss", SmokeEffect.SMOKE_TYPE.SMOKET_BOSS);
        int Shown(SmokeEffect s) { int n = 0; foreach (Transform a in s.transform) n += a.GetChild(0).gameObject.activeSelf ? 1 : 0; return n; }

        UIManager.gameState = UIManager.GameState.run;
        // The player takes 85 damage, the enemy is left at 40 and the boss at 70. The expected
        // counts of 3, 1 and 1 mean that a badly hurt player shows every smoke, while the two NPCs
        // show one each.
        PlayerManager.ApplyNPCDamage(85);
        enemy.GetComponent<NpcApplyDamage>().ApplyDamage(60);
        boss.GetComponent<NpcApplyDamage>().ApplyDamage(30);
        Engine.Run(1.1f);
        // While the player is low, the flash alpha should ping-pong three times per second. The
        // second check makes sure it is visible at this moment.
        Assert.Equal(Mathf.PingPong(Time.time * 3, 1), flash.deadthSprite.alpha);
        Assert.True(flash.deadthSprite.alpha > 0);
        Assert.Equal(new[] { 3, 1, 1 }, new[] { Shown(player), Shown(enemy), Shown(boss) });

        // Once the player is back at 60 HP the flash goes out and the player shows one smoke. The
        // boss at 40 now shows three while the enemy at 40 still shows one, so the thresholds
        // differ by smoke type.
        PlayerManager.playerHP = 60;
        boss.GetComponent<NpcApplyDamage>().ApplyDamage(30);
        Engine.Run(1f);
        Assert.Equal(0f, flash.deadthSprite.alpha);
        Assert.Equal(new[] { 1, 1, 3 }, new[] { Shown(player), Shown(enemy), Shown(boss) });

        PlayerManager.playerHP = 10;
        // Even at 10 HP the flash stays off once the game is over.
        UIManager.gameState = UIManager.GameState.GameOver;
        Engine.Step(0.02f);
        Assert.Equal(0f, flash.deadthSprite.alpha);
        NoExceptions();
    }

    [Fact]
    public void OffScreenObjectGetsAnEdgeArrowUntilItComesBackOrGoes()
    {
        var ui = Rig();
        var target = Add<Arrows>("Enemy");
        target.arrowSprite = Engine.Prefab(new GameObject("Arrow"));
        // Worked case: the main camera sees x within 10*800/480 = 16.67 and z within 10, so (50,
        // 20) is at viewport offset (3, 2), well outside. Clipping that direction to the edge
        // scales it by 1/3, giving UI position (5/3, 2/3). The arrow angle is 90 plus atan2(2, 5)
        // in degrees.
        target.transform.position = new Vector3(50, 0, 20);
        Engine.Step(0.02f);
        var arrow = ui.effectRoot.transform.GetChild(0);
        Assert.True(arrow.gameObject.activeSelf);
        Assert.Equal(5f / 3, arrow.position.x, 4);
        Assert.Equal(2f / 3, arrow.position.y, 4);
        Assert.Equal(90 + Mathf.Atan2(2, 5) * Mathf.Rad2Deg, arrow.eulerAngles.z, 2);

        // At (5, 0, 5) the target is on screen, so the same arrow object is hidden and later shown
        // again.
        target.transform.position = new Vector3(5, 0, 5);
        Engine.Step(0.02f);
        Assert.False(arrow.gameObject.activeSelf);
        // The mirrored target puts the arrow on the left edge, with its angle turned by 180
        // degrees.
        target.transform.position = new Vector3(-50, 0, -20);
        Engine.Step(0.02f);
        Assert.True(arrow.gameObject.activeSelf);
        Assert.Equal(-5f / 3, arrow.position.x, 4);
        Assert.Equal(270 + Mathf.Atan2(2, 5) * Mathf.Rad2Deg, arrow.eulerAngles.z, 2);

        // Deactivating the target hides its arrow immediately, without a step. Destroying the
        // target removes the arrow once frames run.
        target.gameObject.SetActive(false);
        Assert.False(arrow.gameObject.activeSelf);
        Object.Destroy(target.gameObject);
        Engine.Run(0.04f);
        Assert.True(arrow == null);
        NoExceptions();
    }

    [Fact]
    public void EffectsPlacedThroughTheCameras()
    {
        var ui = Rig();
        var boom = Engine.Prefab(new GameObject("Boom"));
        boom.AddComponent<SpecialEffect>();
        // Each step, createPos is mapped through the main camera and then the UI camera. (10, 0,
        // 5) gives viewport offsets 10/16.67 = 0.6 and 5/10 = 0.5, which is UI (0.6*5/3, 0.5) =
        // (1, 0.5).
        var effect = NGUITools.AddChild(UIManager.SpecialEffect, boom).GetComponent<SpecialEffect>();
        effect.createPos = new Vector3(10, 0, 5);
        Engine.Step(0.02f);
        Assert.True(effect.transform.position == new Vector3(1, 0.5f, 0));
        effect.createPos = new Vector3(-10, 0, 0);
        Engine.Step(0.02f);
        Assert.True(effect.transform.position == new Vector3(-1, 0, 0));

        var turret = Add<AxiRotate04>("Turret");
        turret.transform.position = new Vector3(10, 0, 0);
        Vector3 aim = turret.CountTarget(turret.transform);
        Assert.Equal(5f, aim.x, 4);
        Assert.Equal(5f, aim.y, 4);

        // Worked case: topLeft (-25/3, 0, 6) maps to viewport (0.5 - 0.25, 0.5 + 0.3) = (0.25,
        // 0.8), and bottomRight (0, 0, -2) maps to (0.5, 0.4). That gives a rect at (0.25, 0.4),
        // 0.25 wide and 0.4 high, and orthographicSize = fullSize 10 * height 0.4 = 4.
        var inset = Add<Camera>("Minimap");
        var view = inset.gameObject.AddComponent<UIViewport>();
        view.fullSize = 10;
        view.topLeft = new GameObject("TopLeft").transform;
        view.topLeft.position = new Vector3(-25f / 3, 0, 6);
        view.bottomRight = new GameObject("BottomRight").transform;
        view.bottomRight.position = new Vector3(0, 0, -2);
        Engine.Step(0.02f);
        Assert.Equal(0.25f, inset.rect.x, 4);
        Assert.Equal(0.4f, inset.rect.y, 4);
        Assert.Equal(0.25f, inset.rect.width, 4);
        Assert.Equal(0.4f, inset.rect.height, 4);
        Assert.Equal(4f, inset.orthographicSize, 4);
        NoExceptions();
    }
}
