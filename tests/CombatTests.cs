/*
 * Exercises the battle code end to end: every test builds a scene through Scene, which wires the
 * cameras, UIManager, the player's tank and a pool whose chosen entries hold the prefab under
 * test. It then spawns objects with Get or Instantiate, drives time with Engine.Run or
 * Engine.Step, and asserts on positions, health, game state and pool use. Out counts the active
 * copies of one pool entry and Count counts the clones in the scene, so shots, drops and returns
 * show up as numbers. Tests set static state such as PlayerManager.playerHP or
 * NPCManager.currentWaveNum directly, and Lose ends the game so a test can check that attacks
 * stop.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : TestBase
{
    /// <summary>
    /// Filled by Scene in every test and read afterwards; Out walks pool's children, so it is only
    /// meaningful after Scene has activated the pool.
    /// </summary>
    GameObject player;
    UIManager ui;
    ObjectBuffer pool;

    // The battle scene: wave table, main camera (above, looking down) with its shake, UI camera and
    // UIManager (effect root on the UI layer, GameFail screen), the player's tank, and a pool of 6
    // groups x 13 entries of 3 plain copies; `set` puts a prefab (1 copy) at some entries.
    void Scene(params (int g, int e, GameObject p)[] set)
    {
        new GameObject("NPCAttribute").AddComponent<NPCAttribute>();
        // Built inactive so the tag, pose and shake are in place before SetActive(true) switches
        // the camera on.
        var cam = Off("Main Camera").AddComponent<Camera>();
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 20, 0);
        // Twenty units up and pitched 90 degrees, so the camera looks straight down on the play
        // field around the origin.
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        var shake = cam.gameObject.AddComponent<CameraShake>();
        shake.thisCamera = cam;
        // Left disabled so the skill-bullet test can see the falling skill turn the shake on.
        shake.enabled = false;
        cam.gameObject.SetActive(true);
        var uiCam = new GameObject("UICamera").AddComponent<Camera>();
        uiCam.orthographic = true;
        uiCam.orthographicSize = 1;
        var go = Off("UIManager");
        ui = go.AddComponent<UIManager>();
        ui.uiRoot = new GameObject("UIRoot");
        // Layer 5 is what the enemy-death test expects on the effect it finds under this root.
        ui.effectRoot = new GameObject("Effects") { layer = 5 };
        ui.gameCamera = cam;
        ui.uiCamera = uiCam;
        // Only the GameFail slot gets a prefab; the acid test expects its clone under uiRoot once
        // the game is lost.
        ui.menuPrefab = new GameObject[13];
        ui.menuPrefab[(int)UIManager.UIState.GameFail] = Asset(Off("GameFail"));
        go.SetActive(true);
        player = Off("Player");
        // The player stays at the origin unless a test moves it, and the tests place enemies and
        // shots relative to that point.
        player.tag = "PC";
        player.layer = 8;
        player.AddComponent<BoxCollider>();
        // The player gets the camera's shake, which the skill-bullet test reads back through
        // PlayerManager.playerManagerScript.
        player.AddComponent<PlayerManager>().shake = shake;
        player.SetActive(true);
        go = Off("ObjectBuffer");
        pool = go.AddComponent<ObjectBuffer>();
        // Every entry defaults to its own inactive, empty prefab named p<group>_<entry> with 3
        // copies. Those copies carry no behaviour, so nothing returns them, and Out keeps counting
        // every shot a test draws from such an entry.
        pool.buffer = Enumerable.Range(0, 6).Select(g => new Buffers { name = "g" + g, buffer = Enumerable.Range(0, 13)
            .Select(e => new Buffer { prefab = Asset(Off("p" + g + "_" + e)), bufferSize = 3 }).ToArray() }).ToArray();
        // An override replaces the whole entry with the given prefab and a single copy; for
        // example the tuple (2, 4, bomb) puts the bomb at group 2, entry 4.
        foreach (var s in set) pool.buffer[s.g].buffer[s.e] = new Buffer { prefab = s.p, bufferSize = 1 };
        // The pool is switched on only after its table is final, and the first test expects the
        // groups, holders and copies to exist right after this call.
        go.SetActive(true);
        // Both states are static and the tests change them, through Lose or the pause in the
        // bullet test, so each scene sets them back.
        UIManager.gameState = UIManager.GameState.Playing;
        UIManager.uiState = UIManager.UIState.run;
        // A fixed seed makes the behaviours' random draws the same on every run, so exact counts
        // and ranges in the asserts stay stable.
        UnityEngine.Random.InitState(3);
    }

    static GameObject Off(string name) { var go = new GameObject(name); go.SetActive(false); return go; }
    /// <summary>
    /// Callers build the object inactive and wire it first; Engine.Prefab registers it as a prefab,
    /// and only then is it switched on.
    /// </summary>
    static GameObject Asset(GameObject go) { Engine.Prefab(go); go.SetActive(true); return go; }
    /// <summary>
    /// The local position is written after parenting because the parent setter keeps the world
    /// pose; this way the child sits at (x, 0, z) relative to its parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }
    /// <summary>
    /// The component starts disabled, so a test can check that the code under test is what enables
    /// it.
    /// </summary>
    static T Off<T>(GameObject parent, string name) where T : Behaviour
    {
        var c = Child(parent, name).AddComponent<T>();
        c.enabled = false;
        return c;
    }
    /// <summary>
    /// Fetches a copy of pool entry (g, e) at pos, turned yaw degrees about the vertical axis; yaw
    /// 90 faces +x.
    /// </summary>
    static GameObject Get(int g, int e, Vector3 pos, float yaw = 0) { return ObjectBuffer.InstantiateObject(g, e, pos, Quaternion.Euler(0, yaw, 0)); }
    /// <summary>
    /// Counts the active children of the holder for group g, entry e, which the tests read as how
    /// many copies of that entry are out.
    /// </summary>
    int Out(int g, int e) { return pool.transform.GetChild(g).GetChild(e).Cast<Transform>().Count(t => t.gameObject.activeSelf); }
    /// <summary>
    /// Counts Instantiate clones, which carry the (Clone) suffix; the tests use it for bolts,
    /// shells, sparks, puffs and blasts spawned outside the pool.
    /// </summary>
    static int Count(string name) { return Engine.Scene.Count(g => g.name == name + "(Clone)"); }
    /// <summary>
    /// A thousand points of damage, well above the player's health in these tests, to end the game.
    /// </summary>
    static void Lose() { PlayerManager.ApplyNPCDamage(1000); }

    // A steering enemy, inactive, with its left and right turning targets.
    static NPCAI Ai()
    {
        var npc = Npc<NPC>("Npc");
        var ai = npc.gameObject.AddComponent<NPCAI>();
        ai.npc = npc;
        // The left and right turning targets sit 5 units to each side of the enemy and 1 unit
        // ahead.
        ai.target = new[] { Child(npc.gameObject, "L", -5, 1).transform, Child(npc.gameObject, "R", 5, 1).transform };
        return ai;
    }

    // An enemy, inactive: tag, box, renderer, health with a normal and a boss pair of materials.
    static T Npc<T>(string name, int id = 0) where T : NPC
    {
        var go = Off(name);
        go.tag = "Enemy";
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        var npc = go.AddComponent<T>();
        npc.id = id;
        npc.damageScript = go.AddComponent<NpcApplyDamage>();
        npc.materialNormal = new[] { new Material(), new Material() };
        npc.materialHit = new[] { new Material(), new Material() };
        // The damage script swaps between the first normal and first hit material; the health test
        // expects the second normal material after ChangeAttribute.
        npc.damageScript.mat = new[] { npc.materialNormal[0], npc.materialHit[0] };
        return npc;
    }

    /// <summary>
    /// Pool behaviour on plain copies: a returned copy goes inactive and is handed out again only
    /// after the unused ones. A request made while every copy is out gives an extra copy named
    /// CanDestroy, which is destroyed rather than kept when returned.
    /// </summary>
    [Fact]
    public void PoolAwakeFillsEveryGroupHandsFreeCopiesOutInTurnAndDestroysExtras()
    {
        Scene();
        Assert.Equal(6, pool.transform.childCount);
        foreach (Transform group in pool.transform)
        {
            Assert.Equal(13, group.childCount);
            foreach (Transform holder in group) Assert.True(holder.childCount == 3 && holder.Cast<Transform>().All(t => !t.gameObject.activeSelf));
        }
        // a and b are the first two of the three copies; a is returned straight away.
        var a = Get(0, 0, new Vector3(1, 0, 0));
        var b = Get(0, 0, Vector3.zero);
        Assert.True(a.activeSelf && a.transform.position == new Vector3(1, 0, 0));
        ObjectBuffer.DestroyBufferObject(a);
        Assert.False(a.activeSelf);
        // The third, never-used copy comes out before a, and only then is a handed out again.
        var c = Get(0, 0, Vector3.zero);
        Assert.True(c != a && c != b && c.name != "CanDestroy");
        Assert.Same(a, Get(0, 0, Vector3.zero));
        // a, b and the third copy are all out, so this request makes an extra copy.
        var extra = Get(0, 0, Vector3.zero);   // every copy out
        Assert.True(extra.activeSelf && extra.name == "CanDestroy");
        ObjectBuffer.DestroyBufferObject(extra);
        ObjectBuffer.DestroyBufferObject(a);
        // The destruction takes effect on the next step: the extra then compares equal to null,
        // while a only went back inactive.
        Engine.Step(0.02f);
        Assert.True(extra == null && a != null);
    }

    /// <summary>
    /// The enemy's health follows the wave table (54 at wave 2 in mode 1 for id 3) and shows the
    /// hit material briefly. ChangeAttribute scales it, a death pays score and effects once, and
    /// the copy goes back to the pool and is reset.
    /// </summary>
    [Fact]
    public void EnemyHealthFollowsTheWaveTableAndDeathPaysOutOnceBackToThePool()
    {
        var npc = Npc<NPC>("Npc", 3);
        var fx = Off("DeathFx");
        fx.AddComponent<SpecialEffect>();
        npc.deadlySpecialEffect = new[] { Asset(fx) };
        Scene((0, 0, Asset(npc.gameObject)));
        NPCManager.currentWaveNum = 2;
        UIManager.gameModeVal = 1;
        var go = Get(0, 0, new Vector3(0, 0, 2));
        var e = go.GetComponent<NPC>();
        var hp = e.damageScript;
        var look = go.GetComponent<MeshRenderer>();
        Assert.Equal(54, hp.curBlood);
        // Four damage leaves 50 and shows the hit material, which is expected back to normal
        // within 0.2 s.
        hp.ApplyDamage(4);
        Assert.Equal(50, hp.curBlood);
        Assert.Same(e.materialHit[0], look.material);
        Engine.Run(0.2f);
        Assert.Same(e.materialNormal[0], look.material);

        // With (2, 2, 2) the test expects 60 times the wave health, at full, and the second normal
        // material.
        e.ChangeAttribute(new Vector3(2, 2, 2));
        Assert.True(hp.maxBlood == 54 * 60 && hp.curBlood == hp.maxBlood);
        Assert.Same(e.materialNormal[1], look.material);
        // The second blow lands on an enemy that is already dead; a score of 10 rather than 20
        // shows the death is paid only once.
        hp.ApplyDamage(5000);
        hp.ApplyDamage(5000);
        Engine.Step(0.02f);
        Assert.False(go.activeSelf);
        Assert.Equal(10, PlayerManager.playerScore);
        // Exactly one effect appears under the UI effect root, on layer 5, at x 0 and y 0.173 to
        // three decimals for an enemy at (0, 0, 2).
        var shown = Assert.Single(ui.effectRoot.transform.Cast<Transform>());
        Assert.Equal(5, shown.gameObject.layer);
        Assert.Equal(0f, shown.position.x, 3);
        Assert.Equal(0.173f, shown.position.y, 3);
        // The death also takes copies from the pool: some from the first six entries of group 3
        // and exactly two from the first three entries of group 4.
        Assert.True(Enumerable.Range(0, 6).Sum(i => Out(3, i)) > 0);
        Assert.Equal(2, Enumerable.Range(0, 3).Sum(i => Out(4, i)));

        // The same entry gives back the same object with health, scale and material reset, so
        // ChangeAttribute does not carry over into reuse.
        Assert.Same(go, Get(0, 0, Vector3.zero));
        Assert.True(hp.curBlood == 54 && go.transform.localScale == Vector3.one);
        Assert.Same(e.materialNormal[0], look.material);
        NoExceptions();
    }

    /// <summary>
    /// The enemy steers toward the player on yaw only, turns toward larger yaw while sensor flag 1
    /// is set, and stands still when close to the player or after the game is lost.
    /// </summary>
    [Fact]
    public void NpcAiChasesOnYawTurnsAwayWhileFlaggedAndStopsClose()
    {
        Scene();
        var ai = Ai();
        var npc = ai.npc;
        // The sensor child sits ahead and to the left at (-2, 0, 2) as a trigger; with id 1 it is
        // expected to drive ai.direction[1].
        var eye = Child(npc.gameObject, "Eye", -2, 2);
        eye.AddComponent<BoxCollider>().isTrigger = true;
        var sensor = eye.AddComponent<AITest>();
        sensor.npcAI = ai;
        sensor.id = 1;
        npc.gameObject.SetActive(true);
        // The player is up and to the left. After 0.5 s the enemy should face between 280 and 350
        // degrees, keep its height and pitch at 0, and have moved about one unit from the origin.
        player.transform.position = new Vector3(-10, 3, 0);
        Engine.Run(0.5f);
        var t = npc.transform;
        Assert.InRange(t.eulerAngles.y, 280f, 350f);
        Assert.Equal(0f, t.position.y, 4);
        Assert.Equal(0f, t.eulerAngles.x, 4);
        Assert.Equal(1f, t.position.magnitude, 1);

        // A 4-unit box placed on the eye trips the sensor within one step.
        var wall = new GameObject("Wall").AddComponent<BoxCollider>();
        wall.size = new Vector3(4, 4, 4);
        wall.transform.position = eye.transform.position;
        Engine.Step(0.02f);
        Assert.True(ai.direction[1]);
        // While the flag is set the yaw is expected to grow, and within another 0.3 s the flag is
        // clear again.
        float yaw = t.eulerAngles.y;
        Engine.Run(0.3f);
        Assert.True(t.eulerAngles.y > yaw);
        Engine.Run(0.3f);
        Assert.False(ai.direction[1]);

        // With the player 1.5 units ahead, the enemy is expected to stop within 0.6 s and then not
        // move at all.
        player.transform.position = t.position + t.forward * 1.5f;
        Engine.Run(0.6f);
        var at = t.position;
        Engine.Run(0.5f);
        Assert.Equal(at, t.position);
        // After Lose the enemy stays put, even with the player moved far away.
        player.transform.position = new Vector3(20, 0, 20);
        Lose();
        Engine.Run(1f);
        Assert.Equal(at, t.position);
        NoExceptions();
    }

    /// <summary>
    /// Sets ai.direction by hand with the player far ahead and records which way each set of flags
    /// turns the enemy.
    /// </summary>
    [Fact]
    public void NpcAiFlagsPickTheSideFrontHitFirstAndStopWhenBoxedIn()
    {
        Scene();
        var ai = Ai();
        var npc = ai.npc;
        npc.gameObject.SetActive(true);
        player.transform.position = new Vector3(0, 0, 50);
        Engine.Step(0.02f);
        var t = npc.transform;
        // turn clears the five flags, sets the given ones, runs 0.1 s and returns 0 if the enemy
        // did not move; otherwise it returns the sign of the yaw change wrapped into [-180, 180).
        // For example, 350 to 10 degrees gives (10 - 350 + 540) % 360 - 180 = 20, so +1.
        Func<int[], int> turn = flags =>
        {
            Array.Clear(ai.direction, 0, 5);
            foreach (int f in flags) ai.direction[f] = true;
            float yaw = t.eulerAngles.y;
            var at = t.position;
            Engine.Run(0.1f);
            return t.position == at ? 0 : Math.Sign((t.eulerAngles.y - yaw + 540f) % 360f - 180f);
        };
        // Expected: flag 0 alone turns negative, 0 with 3 positive, 0, 1 and 2 together stop the
        // enemy, 1 with 2 positive, 2 alone negative and 4 alone negative.
        Assert.Equal(new[] { -1, 1, 0, 1, -1, -1 }, new[] { new[] { 0 }, new[] { 0, 3 }, new[] { 0, 1, 2 }, new[] { 1, 2 }, new[] { 2 }, new[] { 4 } }.Select(turn));
        NoExceptions();
    }

    /// <summary>
    /// Flower01, Flower02, Flower03 and BulletFlower fire from their pool entries on their own
    /// timers and stop when disabled; the empty default prefabs keep every shot counted.
    /// </summary>
    [Fact]
    public void FlowersFireFromTheirPoolsOnTheirTimersOnlyWhileEnabled()
    {
        Scene();
        var gun = Off("Gun");
        var p = new[] { Child(gun, "P0", 0, 1).transform, Child(gun, "P1", 1, 1).transform };
        var f1 = gun.AddComponent<Flower01>();
        f1.bulletPos = new[] { p[0] };
        f1.num = 2;
        f1.numTime = 0.2f;
        f1.durationTime = 0.6f;
        var f2 = gun.AddComponent<Flower02>();
        f2.bullet = 1;
        f2.bulletPos = p;
        f2.turnTime = 0.1f;
        f2.numTime = 0.2f;
        f2.durationTime = 0.6f;
        // Flower02 has one effect for two positions; the test still expects that effect to be
        // enabled.
        f2.effects = new[] { Off<Openfire>(gun, "Fx0") };   // fewer effects than positions
        var f3 = gun.AddComponent<Flower03>();
        f3.bullet = 2;
        f3.bulletPos = new[] { p[0] };
        f3.angleNum = 3;
        f3.numTime = 0.2f;
        f3.durationTime = 0.6f;
        f3.effects = new Openfire[0];
        var bf = gun.AddComponent<BulletFlower>();
        var carriage = Child(gun, "Carriage").transform;
        // One BulletFlower pattern: two shots 0.1 s apart from P1 every 0.5 s, drawn from entry 3,
        // while the gun carriage turns.
        bf.parameter = new[] { new Parameter { fireType = 1, rotateType = 1, bulletPrefab = 3, bulletPos = new[] { p[1] }, fireTime = 0.1f,
            shootNum = 2, singleIntervalTime = 0.1f, intervalTime = 0.5f, gunCarriage = carriage } };
        gun.SetActive(true);
        Engine.Run(0.7f);
        // After 0.7 s, entries 0 to 3 of group 2 are expected to have 2, 2, 3 and 2 copies out,
        // Flower03's three shots to sit at yaw 0, 30 and 60, and the carriage to be turned to 56
        // degrees.
        Assert.Equal(new[] { 2, 2, 3, 2 }, Enumerable.Range(0, 4).Select(e => Out(2, e)));
        Assert.Equal(new[] { 0f, 30f, 60f }, pool.transform.GetChild(2).GetChild(2).Cast<Transform>().Select(b => Mathf.Round(b.eulerAngles.y)).OrderBy(y => y));
        Assert.True(f2.effects.All(x => x.enabled));
        Assert.Equal(56f, carriage.eulerAngles.y, 1);
        Engine.Run(0.5f);
        // After another 0.5 s the totals are 3, 4, 6 and 4; with all four components disabled, 2 s
        // more adds nothing.
        Assert.Equal(new[] { 3, 4, 6, 4 }, Enumerable.Range(0, 4).Select(e => Out(2, e)));
        f1.enabled = f2.enabled = f3.enabled = bf.enabled = false;
        Engine.Run(2f);
        Assert.Equal(new[] { 3, 4, 6, 4 }, Enumerable.Range(0, 4).Select(e => Out(2, e)));
        NoExceptions();
    }

    /// <summary>
    /// NPC01 and NPC02 enable their flowers only while the player is close, and NPC02 also draws
    /// copies from group 2, entry 4 on a 30-second cycle.
    /// </summary>
    [Fact]
    public void Npc01And02FireOnlyNearThePlayerAndNpc02BombsEvery30Seconds()
    {
        var n1 = Npc<NPC01>("N1");
        n1.flower = Off<Flower01>(n1.gameObject, "Flower");
        n1.flower.bulletPos = new[] { n1.transform };
        var n2 = Npc<NPC02>("N2");
        n2.flower = Off<Flower01>(n2.gameObject, "Flower");
        n2.flower.bulletPos = new[] { n2.transform };
        Scene((0, 0, Asset(n1.gameObject)), (0, 1, Asset(n2.gameObject)));
        var near = Get(0, 0, new Vector3(0, 0, 3)).GetComponent<NPC01>();
        // near is 3 units from the player at the origin and far is 8 units away; a third enemy
        // sits 60 units away.
        var far = Get(0, 1, new Vector3(0, 0, -8)).GetComponent<NPC02>();
        Get(0, 1, new Vector3(0, 0, -60));
        Engine.Run(0.1f);
        Assert.True(near.flower.enabled && !far.flower.enabled);
        Assert.True(Out(2, 0) > 0);
        // At 9.9 s of run time entry 4 has nothing out. By 10.2 s it has one copy, it still has
        // one at 39.8 s, and it has two by 40.2 s.
        Engine.Run(9.8f, 0.1f);
        Assert.Equal(0, Out(2, 4));
        Engine.Run(0.3f);
        Assert.Equal(1, Out(2, 4));
        Engine.Run(29.6f, 0.1f);
        Assert.Equal(1, Out(2, 4));
        Engine.Run(0.4f);
        Assert.Equal(2, Out(2, 4));
        // Moved to 4 units from the player, far is expected to switch its flower on within 0.6 s.
        far.transform.position = new Vector3(0, 0, -4);
        Engine.Run(0.6f);
        Assert.True(far.flower.enabled);
        // After Lose, 40 s more leaves both flowers off and draws no third copy from entry 4.
        Lose();
        Engine.Run(40f, 0.1f);
        Assert.True(!near.flower.enabled && !far.flower.enabled);
        Assert.Equal(2, Out(2, 4));
        NoExceptions();
    }

    /// <summary>
    /// Timeline with the player 5 units ahead. At 1 s the flowers are on; by 5.5 s flower 0 is off
    /// and the glow and map are on; by 7.5 s both are off and there is no bolt yet. By 8.5 s a bolt
    /// sits 0.5 above the player's spot and the player is at 70 health, and by 11.5 s flower 0 is
    /// back. After Lose, 6 s more leaves everything off and DistanceAndPlayer no longer invoked.
    /// </summary>
    [Fact]
    public void Boss01AlternatesFlowersAndLightningThenStartsNoAttackOnceLost()
    {
        Scene();
        var b = Npc<Boss01>("Boss01");
        var go = b.gameObject;
        b.stopDistance = 20;
        b.anima = go.AddComponent<Animation>();
        b.flower = new FlowerAttribute[] { Off<FlowerAttribute>(go, "F0"), Off<FlowerAttribute>(go, "F1") };
        b.lightObj = Asset(Off("Bolt")).transform;
        var glow = Child(go, "Glow").AddComponent<MeshRenderer>();
        glow.enabled = false;
        b.lightRenderer = new[] { glow };
        b.map = Off<SequenceMap>(go, "Map");
        b.map.h = b.map.l = 1;
        b.map.material = new Material();
        go.SetActive(true);
        player.transform.position = new Vector3(0, 0, 5);
        Engine.Run(1f);
        Assert.True(b.flower.All(f => f.enabled) && !glow.enabled);
        Engine.Run(4.5f);
        Assert.True(!b.flower[0].enabled && glow.enabled && b.map.enabled);
        Engine.Run(2f);
        Assert.True(!glow.enabled && !b.map.enabled && Count("Bolt") == 0);
        Engine.Run(1f);
        Assert.Equal(new Vector3(0, 0.5f, 5), Engine.Scene.Single(g => g.name == "Bolt(Clone)").transform.position);
        Assert.Equal(70f, PlayerManager.playerHP);
        Engine.Run(3f);
        Assert.True(b.flower[0].enabled);
        Lose();
        Engine.Run(6f);
        Assert.True(!b.flower[0].enabled && !glow.enabled && !b.IsInvoking("DistanceAndPlayer"));
        NoExceptions();
    }

    [Fact]
    public void Boss06ShootsAndDropsItsSkillWhereThePlayerWasUntilLost()
    {
        Scene();
        var b = Npc<Boss06>("Boss06");
        var go = b.gameObject;
        b.body = new[] { Child(go, "Body").transform };
        b.anima = go.AddComponent<Animation>();
        b.bullet01 = Asset(Off("Shell")).transform;
        // The five muzzle positions sit 1 unit ahead, at x 0 to 4.
        b.bulletPos = Enumerable.Range(0, 5).Select(i => Child(go, "Pos" + i, i, 1).transform).ToArray();
        b.effects = Off<Openfire>(go, "Fire");
        b.skillObj = Asset(Off("Skill")).transform;
        go.SetActive(true);
        player.transform.position = new Vector3(0, 0, 10);
        // By 2.5 s, with the player 10 units ahead, there are two shells, the fire effect is on,
        // five copies of group 5, entry 3 are out, and the boss has advanced to between z 2 and
        // 2.5.
        Engine.Run(2.5f);
        Assert.True(Count("Shell") == 2 && b.effects.enabled && Out(5, 3) == 5);
        Assert.InRange(go.transform.position.z, 2f, 2.5f);
        Engine.Run(3f);
        Assert.True(b.anima.IsPlaying("skill") && b.anima.IsPlaying("move"));   // the walk doesn't cut the skill
        // The skill lands 0.1 units above where the player stood at this moment, even though the
        // player moves before it appears.
        var was = player.transform.position;
        player.transform.position = new Vector3(4, 0, 4);
        Engine.Run(1f);
        Assert.Equal(was + new Vector3(0, 0.1f, 0), Engine.Scene.Single(g => g.name == "Skill(Clone)").transform.position);
        // After Lose, 10 s more creates no further shell or skill.
        Lose();
        Engine.Run(10f, 0.1f);
        Assert.True(Count("Shell") == 2 && Count("Skill") == 1);
        NoExceptions();
    }

    [Fact]
    public void Boss0601ChargesHurtsOnContactAndIsGoneStillOnceLost()
    {
        Scene();
        var m = Npc<Boss0601>("Minion");
        m.anima = m.gameObject.AddComponent<Animation>();
        m.transform.position = new Vector3(0, 0, -4);
        // Instantiate copies the inactive, wired minion; the copy starts 20 units from the player
        // at the origin and the original starts 4 units away.
        var second = UnityEngine.Object.Instantiate(m.gameObject);
        second.transform.position = new Vector3(0, 0, -20);
        second.SetActive(true);
        m.gameObject.SetActive(true);
        // Within 2 s the near minion reaches the player, leaves it at 90 health and is destroyed,
        // while the far one covers about 6 units; after Lose it stays where it is.
        Engine.Run(2f);
        Assert.True(m == null);
        Assert.Equal(90f, PlayerManager.playerHP);
        Assert.InRange(second.transform.position.z, -14.1f, -13.9f);
        Lose();
        var at = second.transform.position;
        Engine.Run(1f);
        Assert.Equal(at, second.transform.position);
        NoExceptions();
    }

    /// <summary>
    /// Boss07 keeps its three flowers and the axle running and fires the hook just after 5 s. The
    /// hook holds the player, pulls it one unit in 0.2 s, hurts it, and lets go when the player
    /// moves away. Lose stops everything, and destroying the boss frees the player.
    /// </summary>
    [Fact]
    public void Boss07KeepsFlowersAndWheelsAndHookCatchesCarriesHurtsAndLetsGo()
    {
        Scene();
        var b = Npc<Boss07>("Boss07");
        var go = b.gameObject;
        b.stopDistance = 20;
        b.flower = Enumerable.Range(0, 3).Select(i => Off<FlowerAttribute>(go, "F" + i)).ToArray();
        b.wheel = Enumerable.Range(0, 4).Select(i => Child(go, "W" + i).transform).ToArray();
        b.axi = new[] { Off<AxiRotate>(go, "Axle") };
        b.hook = Off<Hook>(go, "Hook");
        b.hook.thisTrans = b.hook.transform;
        b.hook.anima = b.hook.gameObject.AddComponent<Animation>();
        go.SetActive(true);
        player.transform.position = new Vector3(0, 0, 6);
        Engine.Run(4.9f);
        Assert.True(b.flower.All(f => f.enabled) && b.axi[0].enabled && !b.hook.enabled);
        Engine.Run(0.2f);
        Assert.True(b.hook.enabled);
        while (UIManager.StopMove != 0 && Time.time < 8) Engine.Step(0.02f);
        Assert.Equal(0f, UIManager.StopMove);
        float z = player.transform.position.z;
        Engine.Run(0.2f);
        Assert.Equal(z - 1f, player.transform.position.z, 1);
        while (UIManager.StopMove == 0 && Time.time < 10) Engine.Step(0.02f);
        Assert.True(UIManager.StopMove == 1 && PlayerManager.playerHP == 90);
        // With the player moved 6 units to the side, one step is expected to turn the hook off; it
        // comes back on at about 10 s of game time.
        player.transform.position = new Vector3(-6, 0, 0);
        Engine.Step(0.02f);
        Assert.False(b.hook.enabled);
        while (!b.hook.enabled && Time.time < 11) Engine.Step(0.02f);
        Assert.Equal(10.02f, Time.time, 1);
        Lose();
        Engine.Step(0.02f);
        Assert.True(!b.flower.Any(f => f.enabled) && !b.axi[0].enabled && !b.IsInvoking("Shoot01"));
        // StopMove is forced back to 0 to check that destroying the boss sets it to 1 again.
        UIManager.StopMove = 0;
        UnityEngine.Object.Destroy(go);
        Engine.Step(0.02f);
        Assert.Equal(1f, UIManager.StopMove);
        NoExceptions();
    }

    /// <summary>
    /// Boss08 flies in from 10 units out, stands and attacks at 1.5 units, and walks at 2.5 units,
    /// each at its own firing rate; it fires nothing after Lose.
    /// </summary>
    [Fact]
    public void Boss08FliesWalksOrShootsByDistanceAtItsRateLimits()
    {
        Scene();
        var b = Npc<Boss08>("Boss08");
        var go = b.gameObject;
        b.mAnima = go.AddComponent<Animation>();
        Func<string, Transform[]> pos = n => new[] { Child(go, n + 0, -1).transform, Child(go, n + 1, 1).transform };
        b.bulletPosL = pos("BL");
        b.bulletPosR = pos("BR");
        b.guidePosL = pos("GL");
        b.guidePosR = pos("GR");
        b.muzzle = new[] { Child(go, "M0"), Child(go, "M1") }.Select(m =>
        {
            var f = m.AddComponent<MuzzleFlashAnimate>();
            f.fireRender = m.AddComponent<MeshRenderer>();
            return f;
        }).ToArray();
        go.transform.position = new Vector3(0, 0, -10);
        go.SetActive(true);
        Engine.Run(0.1f);
        // At 0.1 s the boss is flying, two copies of group 5, entry 2 are out and the muzzle flash
        // is off. The next pair comes between 1.4 and 1.6 s, and reaching z -4.4 at 1.4 s means
        // about 4 units per second.
        Assert.True(b.mAnima.IsPlaying("fly") && Out(5, 2) == 2 && !b.muzzle[0].fireRender.enabled);
        Engine.Run(1.3f);
        Assert.Equal(2, Out(5, 2));
        Assert.Equal(-4.4f, go.transform.position.z, 1);
        Engine.Run(0.2f);
        Assert.Equal(4, Out(5, 2));

        // At 1.5 units the boss stands still, lights both muzzles and plays attack, ending with 8
        // to 12 copies from entry 0 and two from entry 1 out.
        go.transform.position = new Vector3(0, 0, -1.5f);
        Engine.Run(0.5f);
        var at = go.transform.position;
        Engine.Run(1f);
        Assert.True(b.muzzle.All(m => m.fireRender.enabled) && b.mAnima.IsPlaying("attack"));
        Assert.Equal(at, go.transform.position);
        Assert.InRange(Out(5, 0), 8, 12);
        Assert.Equal(2, Out(5, 1));

        // At 2.5 units it walks toward the player with the flash off.
        go.transform.position = new Vector3(0, 0, -2.5f);
        Engine.Run(1.5f);
        Assert.True(b.mAnima.IsPlaying("walk") && !b.muzzle[0].fireRender.enabled);
        Assert.True(go.transform.position.z > -2.49f);
        Lose();
        // These counts, taken after Lose, must not change over the next 3 s.
        int[] fired = { Out(5, 0), Out(5, 1), Out(5, 2) };
        Engine.Run(3f);
        Assert.Equal(fired, new[] { Out(5, 0), Out(5, 1), Out(5, 2) });
        NoExceptions();
    }

    [Fact]
    public void BulletsMoveAsWrittenAndFreezeWhilePaused()
    {
        // Seven bullet kinds go into group 2. Each is fired from the origin toward +x while the
        // player stands 10 units along z, and each lasts 100 s, so none expires during the test.
        var kinds = new[] { typeof(Bullet01), typeof(Bullet02), typeof(Bullet03), typeof(Bullet04), typeof(Bullet05), typeof(Bullet06), typeof(Bullet07) };
        Scene(kinds.Select((k, i) =>
        {
            var go = Off(k.Name);
            ((BulletAttribute)go.AddComponent(k)).destroyTime = 100;
            return (2, i, Asset(go));
        }).ToArray());
        player.transform.position = new Vector3(0, 0, 10);
        var b = Enumerable.Range(0, 7).Select(i => Get(2, i, Vector3.zero, 90).transform).ToArray();
        // Expected after 0.5 s: Bullet01 and Bullet07 at (2.5, 0, 0), that is 5 units per second
        // straight ahead; Bullet02 turned to a yaw of 10 to 60 and past z 0.5; Bullet03 at (0, 0,
        // 2.5) facing +z; Bullet04 at x 0 and risen to between 0.5 and 1; Bullet05 turned and over
        // 2 units out; Bullet06 facing +z.
        Engine.Run(0.5f);
        Assert.True(Vector3.Distance(b[0].position, new Vector3(2.5f, 0, 0)) < 0.01f && b[6].position == b[0].position);
        Assert.True(b[1].eulerAngles.y > 10 && b[1].eulerAngles.y < 60 && b[5].forward.z > 0.99f && b[1].position.z > 0.5f);
        Assert.True(Vector3.Distance(b[2].position, new Vector3(0, 0, 2.5f)) < 0.01f && Vector3.Distance(b[2].forward, Vector3.forward) < 0.01f);
        Assert.True(b[3].position.x == 0 && b[3].position.y > 0.5f && b[3].position.y < 1);
        Assert.True(b[4].rotation != Quaternion.Euler(0, 90, 0) && b[4].position.magnitude > 2);
        // While paused, 0.5 s neither moves nor turns any of them.
        UIManager.gameState = UIManager.GameState.Pause;
        var was = b.Select(t => (t.position, t.rotation)).ToArray();
        Engine.Run(0.5f);
        Assert.Equal(was, b.Select(t => (t.position, t.rotation)));
        UIManager.gameState = UIManager.GameState.Playing;
        Engine.Run(0.6f);
        // Bullet05, once returned and fetched again, is the same object.
        ObjectBuffer.DestroyBufferObject(b[4].gameObject);
        Assert.Same(b[4].gameObject, Get(2, 4, Vector3.zero));
        Assert.Equal(5f, b[4].GetComponent<Bullet05>().speed);   // reused at its own speed, not the slowed 4
        NoExceptions();
    }

    /// <summary>
    /// Shots with speed 0 placed on the player hurt it once and leave a spark, while misses expire
    /// after 2 s with a puff; damage falls with armour but never below one point.
    /// </summary>
    [Fact]
    public void EnemyBulletHurtsByWaveDamageLessArmourAtLeastOneOrExpires()
    {
        GameObject puff = Asset(Off("Puff")), spark = Asset(Off("Spark"));
        Func<GameObject> shot = () =>
        {
            var a = Off("Shot").AddComponent<Bullet01>();
            a.id = 1;
            a.speed = 0;
            a.destroyTime = 2;
            a.selfDestruction = puff;
            a.destroyParticle = spark;
            a.gameObject.AddComponent<RayTest02>().att = a;
            return Asset(a.gameObject);
        };
        Scene((2, 0, shot()), (2, 1, shot()));
        NPCManager.currentWaveNum = 3;
        PlayerManager.playerAttribute[0].ArmorLevel = 2;
        // At wave 3 with armour 2, the hit leaves the player at 91 after one step.
        var hit = Get(2, 0, new Vector3(0, 0.5f, 0));
        var miss = Get(2, 1, new Vector3(5, 0.5f, 5));
        Engine.Step(0.02f);
        Assert.True(PlayerManager.playerHP == 91 && !hit.activeSelf && Count("Spark") == 1);
        // The miss is still out at 1.92 s and is gone by 2.12 s with one puff, having hurt no one.
        Engine.Run(1.9f);
        Assert.True(miss.activeSelf && Count("Puff") == 0);
        Engine.Run(0.2f);
        Assert.True(!miss.activeSelf && Count("Puff") == 1 && PlayerManager.playerHP == 91);
        // With armour 10 at wave 1 the hit still costs a point: 91 down to 90.
        PlayerManager.playerAttribute[0].ArmorLevel = 10;
        NPCManager.currentWaveNum = 1;
        Get(2, 0, new Vector3(0, 0.5f, 0));
        Engine.Step(0.02f);
        Assert.Equal(90f, PlayerManager.playerHP);
        NoExceptions();
    }

    /// <summary>
    /// Each kind of player shot hits its target once and goes back to the pool; each hit costs 5 at
    /// weapon level 4 and 11 once fire power is on, against either tag.
    /// </summary>
    [Fact]
    public void PlayerShotsHurtByWeaponLevelOrLevel10WithFirePower()
    {
        Func<string, BulletAttribute> shell = n =>
        {
            var a = Off(n).AddComponent<BulletAttribute>();
            a.player = true;
            a.destroyTime = 5;
            return a;
        };
        var ray = shell("Ray");
        ray.gameObject.AddComponent<RayTest01>().att = ray;
        var touch = shell("Touch");
        touch.gameObject.AddComponent<TriggerTest>().att = touch;
        touch.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        var spark = Off("Spark");
        var eb = spark.AddComponent<ElectricityBullet>();
        eb.bulletMesh = spark.AddComponent<MeshRenderer>();
        spark.AddComponent<BoxCollider>().isTrigger = true;
        Scene((1, 0, Asset(ray.gameObject)), (1, 1, Asset(touch.gameObject)), (1, 2, Asset(spark)));
        Func<string, int, Vector3, NpcApplyDamage> target = (tag, layer, at) =>
        {
            var go = new GameObject(tag) { tag = tag, layer = layer };
            go.transform.position = at;
            go.AddComponent<BoxCollider>();
            var hp = go.AddComponent<NpcApplyDamage>();
            hp.curBlood = 100;
            return hp;
        };
        // An Npc_tag target on layer 15 and an Enemy target on layer 0, both at 100 health.
        var bunker = target("Npc_tag", 15, new Vector3(-4, 0, 4));
        var enemy = target("Enemy", 0, new Vector3(-4, 0, -4));
        PlayerManager.playerAttribute[0].weaponsLevel = 4;
        // The ray starts on the bunker, the touch shot and one spark sit just in front of and
        // behind the enemy, and a second spark sits 4.6 units to its side facing away. After one
        // step the bunker has lost 5, the enemy has lost 10 and all four copies are back.
        Get(1, 0, new Vector3(-4, 0.5f, 4));
        Get(1, 1, new Vector3(-4, 0, -4.6f));
        Get(1, 2, new Vector3(-4, 0, -3.4f));
        Get(1, 2, new Vector3(0.6f, 0, -4), 90);
        Engine.Step(0.02f);
        Assert.True(bunker.curBlood == 95 && enemy.curBlood == 90 && Out(1, 0) + Out(1, 1) + Out(1, 2) == 0);
        // With fire power on, the same three shots cost 11 per hit: the bunker goes from 95 to 84
        // and the enemy from 90 to 68.
        UIManager.firePowerProp = 1;
        Get(1, 0, new Vector3(-4, 0.5f, 4));
        Get(1, 1, new Vector3(-4, 0, -4.6f));
        Get(1, 2, new Vector3(-4, 0, -3.4f));
        Engine.Step(0.02f);
        Assert.True(bunker.curBlood == 84 && enemy.curBlood == 68);
        NoExceptions();
    }

    [Fact]
    public void SkillBulletFallsShakesTheCameraAndLeavesItsEffect()
    {
        // The skill bullet fetched at (2, 1, 2) points straight down. It is still out after 0.06 s
        // and gone by 0.12 s, leaving the camera shake on and one copy of group 1, entry 12 out.
        var skill = Off("Skill");
        skill.AddComponent<SkillBullet>();
        Scene((1, 3, Asset(skill)));
        var go = Get(1, 3, new Vector3(2, 1, 2));
        Assert.Equal(90f, go.transform.eulerAngles.x, 3);
        Engine.Run(0.06f);
        Assert.True(go.activeSelf && Out(1, 12) == 0);
        Engine.Run(0.06f);
        Assert.True(!go.activeSelf && PlayerManager.playerManagerScript.shake.enabled && Out(1, 12) == 1);
        NoExceptions();
    }

    [Fact]
    public void LineRunsBetweenItsPointsFadesAndGoesWithThem()
    {
        // A line builds its mesh from its first point to its second, fades, steps its texture
        // about every 0.1 s, and both lines are gone 0.7 s after one end point of one of them is
        // destroyed.
        Scene();
        var prefab = Off("Line");
        prefab.AddComponent<MeshFilter>();
        prefab.AddComponent<MeshRenderer>().material = new Material();
        prefab.AddComponent<Line>().point = new Transform[2];
        Asset(prefab);
        // make clones the line and gives it fresh From and To objects, with From at the origin and
        // To at the given point.
        Func<Vector3, Line> make = to =>
        {
            var line = UnityEngine.Object.Instantiate(prefab).GetComponent<Line>();
            line.point[0] = new GameObject("From").transform;
            line.point[1] = new GameObject("To").transform;
            line.point[1].position = to;
            return line;
        };
        var l = make(new Vector3(10, 0, 0));
        var cut = make(new Vector3(0, 0, 5));
        Engine.Run(0.1f);
        var v = l.GetComponent<MeshFilter>().mesh.vertices;
        // After 0.1 s moveOver is set, the mesh's first vertex pair is centred on the origin and
        // its last pair on the end point, and alpha lies between 0.8 and 0.99.
        Assert.True(l.moveOver && Vector3.Distance((v[2] + v[3]) / 2, new Vector3(10, 0, 0)) < 0.01f && (v[0] + v[1]) / 2 == Vector3.zero);
        Assert.InRange(l.GetComponent<MeshRenderer>().material.color.a, 0.8f, 0.99f);
        var sheet = l.GetComponent<MeshRenderer>().material;
        // Four steps of 0.02 s span less than one 0.1 s frame, so at most two offsets are seen.
        var frames = Enumerable.Range(0, 4).Select(_ => { Engine.Step(0.02f); return sheet.GetTextureOffset("_MainTex"); }).Distinct().Count();
        Assert.InRange(frames, 1, 2);   // one texture frame each 0.1 s
        UnityEngine.Object.Destroy(cut.point[1].gameObject);
        Engine.Run(0.7f);
        Assert.True(l == null && cut == null && GameObject.Find("point1") == null);
        NoExceptions();
    }

    /// <summary>
    /// The bomb starts each use at 40 health and blows up on the player for 30 with a blast; when
    /// shot down it also blasts, but costs the player nothing and scores nothing.
    /// </summary>
    [Fact]
    public void NpcBombHas40HealthAndExplodesOnThePlayerFor30()
    {
        var bomb = Off("Bomb");
        bomb.tag = "Enemy";
        bomb.AddComponent<BoxCollider>().isTrigger = true;
        var nb = bomb.AddComponent<NPCBomb>();
        nb.damageScript = bomb.AddComponent<NpcApplyDamage>();
        nb.explosion = Asset(Off("Blast"));
        Scene((2, 4, Asset(bomb)));
        // Placed 0.8 units from the player, close enough to blow up within one step.
        var go = Get(2, 4, new Vector3(0, 0, 0.8f));
        var hp = go.GetComponent<NpcApplyDamage>();
        Assert.Equal(40, hp.curBlood);
        Engine.Step(0.02f);
        Assert.True(PlayerManager.playerHP == 70 && !go.activeSelf && Count("Blast") == 1);
        // Reusing the same object resets its health to 40.
        Assert.Same(go, Get(2, 4, new Vector3(5, 0, 5)));
        Assert.Equal(40, hp.curBlood);
        hp.ApplyDamage(40);
        Assert.True(PlayerManager.playerHP == 70 && !go.activeSelf && Count("Blast") == 2 && PlayerManager.playerScore == 0);
        NoExceptions();
    }

    [Fact]
    public void AcidHurtsANearPlayerEverySecondUntilTheGameIsLostThenFades()
    {
        // Two acid pools, 1.4 and 1.6 units from the player at wave 3, take it from 22 to 2 health
        // in 3.5 s and to 0 a second later. That loses the game and shows GameFail; the emitter
        // then stops and the acid object is destroyed within 4 s.
        Scene();
        NPCManager.currentWaveNum = 3;
        var acid = Off("Acid");
        acid.transform.position = new Vector3(1.4f, 0, 0);
        acid.AddComponent<AcidShover>().emitter = new[] { acid.AddComponent<ParticleEmitter>() };
        acid.SetActive(true);
        // Instantiate copies the active acid, emitter included, to make a second pool.
        UnityEngine.Object.Instantiate(acid).transform.position = new Vector3(0, 0, 1.6f);
        PlayerManager.playerHP = 22;
        Engine.Run(3.5f);
        Assert.True(PlayerManager.playerHP == 2 && UIManager.gameState == UIManager.GameState.Playing);
        Engine.Run(1f);
        // Health ends at 0, not below, and the lost state comes with the GameFail screen under
        // uiRoot.
        Assert.True(PlayerManager.playerHP == 0 && UIManager.gameState == UIManager.GameState.GameOver);
        Assert.Equal(UIManager.UIState.GameFail, UIManager.uiState);
        Assert.Equal("GameFail(Clone)", Assert.Single(ui.uiRoot.transform.Cast<Transform>()).name);
        Engine.Run(1f);
        Assert.False(acid.GetComponent<ParticleEmitter>().emit);
        Engine.Run(4f);
        Assert.True(acid == null);
        NoExceptions();
    }
}
