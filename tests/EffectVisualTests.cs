/*
 * Covers the small visual-effect scripts one at a time. Each is built with Make and driven by
 * running the engine clock, sometimes in fixed 0.1 s steps. The tests check explosion timing,
 * pooled fragments and timed destruction, hit-material flashes, muzzle flicker and pause, and
 * texture scrolling. They also check rotators that track the player, camera shake, and an atlas
 * sprite mapped onto a quad.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectVisualTests : TestBase
{
    [Fact]
    public void ExplosionPlaysItsSoundSpawnsPartsAfterTheirDelaysAndGoesAfterTheLongest()
    {
        var flame = Engine.Prefab(new GameObject("Flame"));
        flame.AddComponent<ParticleEmitter>().maxEnergy = 1;
        var prefab = Engine.Prefab(new GameObject("Explosion"));
        var explo = prefab.AddComponent<ExploControl>();
        explo.exploClip = new AudioClip { name = "boom" };
        // The flame is due at 0.5 s and its emitter's maxEnergy of 1 lets it burn for up to a
        // second. The debris is due at 2.5 s, raised 2 units by yOffset.
        explo.ambientEmitters = new[] { new ExplosionPart { gameObject = flame, delay = 0.5f }, new ExplosionPart { gameObject = Engine.Prefab(new GameObject("Debris")), delay = 2.5f, yOffset = 2 } };
        var blast = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(3, 0, 0), Quaternion.identity);

        // At 0.4 s the sound has already played but the flame is not yet due. By 0.6 s the flame
        // exists at the blast's position.
        Engine.Run(0.4f);
        Assert.Contains("sound boom", Engine.Log);
        Assert.Null(GameObject.Find("Flame(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(3, 0, 0), GameObject.Find("Flame(Clone)").transform.position);
        Engine.Run(2f);   // a part with no emitter, due after the flame has burnt out
        Assert.Equal(new Vector3(3, 2, 0), GameObject.Find("Debris(Clone)").transform.position);
        Engine.Run(0.3f);
        // The blast must outlive every part: it still exists at 2.9 s and is gone by 3.1 s.
        Assert.True(blast != null);
        Engine.Run(0.2f);
        Assert.True(blast == null);
        NoExceptions();
    }

    [Fact]
    public void FragmentGoesBackToItsPoolThreeSecondsAfterEachUseAndTimedObjectsGo()
    {
        var shard = Engine.Prefab(new GameObject("Shard"));
        shard.AddComponent<Fragment>();
        // A single pool holding a single Shard, so InstantiateObject(0, 0, ...) can only hand back
        // that one instance.
        Make<ObjectBuffer>("ObjectBuffer", b => b.buffer = new[] { new Buffers { name = "Fragments", buffer = new[] { new Buffer { prefab = shard, bufferSize = 1 } } } });
        var debris = Make<DestroyThisTimed>("Debris", d => d.destroyTime = 1);
        var piece = ObjectBuffer.InstantiateObject(0, 0, Vector3.zero, Quaternion.identity);

        // The debris has destroyTime 1, so it is still there at 0.9 s and gone by 2.9 s. The
        // fragment is still active at 2.9 s and inactive at 3.1 s, meaning it returns to the pool
        // about three seconds after use.
        Engine.Run(0.9f);
        Assert.True(debris != null);
        Engine.Run(2f);
        Assert.True(debris == null);
        Assert.True(piece.activeSelf);
        Engine.Run(0.2f);
        Assert.False(piece.activeSelf);
        // Reusing the fragment at 3.1 s restarts its clock. It is active at 6.0 s and back in the
        // pool at 6.2 s.
        Assert.Same(piece, ObjectBuffer.InstantiateObject(0, 0, Vector3.zero, Quaternion.identity));
        Engine.Run(2.9f);
        Assert.True(piece.activeSelf);
        Engine.Run(0.2f);
        Assert.False(piece.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void HitMaterialShowsForATenthOfASecond()
    {
        Material[] normal = { new Material(), new Material() }, hit = { new Material(), new Material() };
        var flash = Make<MaterialFlash>("Tank", f =>
        {
            f.myRender = new[] { f.gameObject.AddComponent<MeshRenderer>() };
            f.skinRender = new[] { f.gameObject.AddComponent<SkinnedMeshRenderer>() };
            f.materialNormal = normal; f.materialHit = hit;
        });
        Assert.Same(normal[0], flash.myRender[0].material);
        // ChangeColor(1) selects index 1 of both arrays, so Flash shows hit[1] and later restores
        // normal[1] rather than the starting normal[0].
        flash.ChangeColor(1);
        flash.Flash();
        Assert.Same(hit[1], flash.myRender[0].material);
        Assert.Same(hit[1], flash.skinRender[0].material);
        // The second Flash, 0.06 s in, does not push back the restore: normal is back 0.12 s after
        // the first call.
        Engine.Run(0.06f);
        flash.Flash();
        Engine.Run(0.06f);
        Assert.Same(normal[1], flash.myRender[0].material);
        Assert.Same(normal[1], flash.skinRender[0].material);
        NoExceptions();
    }

    [Fact]
    public void MuzzleFlashesFlickerHoldWhilePausedAndOpenfire01SpawnsOncePerEnable()
    {
        var muzzle = Make<MuzzleFlashAnimate>("Muzzle");
        var fire = Make<Openfire02>("Fire", f => { f.fireRender = f.gameObject.AddComponent<MeshRenderer>(); f.transform.localScale = new Vector3(2, 2, 2); });
        var spark = Make<Openfire01>("Gun", f => f.exp = Engine.Prefab(new GameObject("Spark")).transform);
        // The ranges allow for random flicker: muzzle scale 0.5 to 1.5 and roll 0 to 90 degrees.
        // The fire's y scale must stay within 1 to 3 around its base of 2.
        Engine.Run(0.3f);
        Assert.InRange(muzzle.transform.localScale.x, 0.5f, 1.5f);
        Assert.InRange(muzzle.transform.localEulerAngles.z, 0f, 90f);
        Assert.InRange(fire.transform.localScale.y, 1f, 3f);
        Assert.True(fire.fireRender.enabled);

        // While paused, the muzzle scale is frozen and the fire renderer stays on. After 0.3 s of
        // running again, Openfire02 turns off both its renderer and itself, and re-enabling it
        // shows the renderer at once.
        UIManager.gameState = UIManager.GameState.Pause;
        var scale = muzzle.transform.localScale;
        Engine.Run(1f);
        Assert.Equal(scale, muzzle.transform.localScale);
        Assert.True(fire.fireRender.enabled);
        UIManager.gameState = UIManager.GameState.run;
        Engine.Run(0.3f);
        Assert.False(fire.fireRender.enabled || fire.enabled);
        fire.enabled = true;
        Assert.True(fire.fireRender.enabled);

        // Each enable spawns one Spark and then disables the script. The count of 2 includes the
        // spark from its first enable, when it was made.
        spark.enabled = true;
        Assert.Equal(2, Engine.Scene.Count(g => g.name == "Spark(Clone)"));
        Assert.False(spark.enabled);
        NoExceptions();
    }

    [Fact]
    public void TextureAnimationsStepTheOffset()
    {
        // h = 4 and l = 2 give a tile scale of (1/4, 1/2). The expected offsets advance one column
        // per 0.1 s step and wrap over four columns: six steps land on column 2 (x = 0.5) and
        // eight steps on column 0.
        var sheet = Make<SequenceMap>("Sheet", s => { s.h = 4; s.l = 2; s.material = new Material(); });
        var river = Make<TextrueMove>("River", t => t.mat = new Material());
        Engine.Run(0.6f, 0.1f);
        Assert.Equal(new Vector2(0.25f, 0.5f), sheet.material.GetTextureScale("_MainTex"));
        Assert.Equal(new Vector2(0.5f, 0), sheet.material.GetTextureOffset("_MainTex"));
        // After 0.6 s the river offset of (-0.072, -0.18) means it scrolls at -0.12 and -0.3 per
        // second.
        Assert.True(river.mat.GetTextureOffset("_MainTex") == new Vector2(-0.072f, -0.18f));
        Engine.Run(0.2f, 0.1f);
        Assert.Equal(new Vector2(0, 0.5f), sheet.material.GetTextureOffset("_MainTex"));
    }

    [Fact]
    public void RotatorsSpinOrTurnFlatTowardThePlayer()
    {
        // The player stands due east and above, at (10, 3, 0). The radar spins 90 degrees per
        // second for 2 s, reaching 180. The gun and tower must yaw to 90 while keeping zero pitch,
        // turning only flat.
        new GameObject("Player").AddComponent<PlayerManager>().transform.position = new Vector3(10, 3, 0);
        var spin = Make<AxiRotate01>("Radar", r => r.dir = new Vector3(0, 90, 0));
        var gun = Make<AxiRotate02>("Gun");
        var tower = Make<AxiRotate04>("Tower");
        Engine.Run(2f);
        Assert.Equal(180f, spin.transform.eulerAngles.y, 2);
        foreach (AxiRotate r in new AxiRotate[] { gun, tower })
        {
            Assert.Equal(90f, r.transform.eulerAngles.y, 1);
            Assert.Equal(0f, r.transform.eulerAngles.x, 3);
        }
    }

    [Fact]
    public void SkillShakesTheCameraForTwoSecondsThenRestoresIt()
    {
        var cam = Make<Camera>("Main Camera");
        // The shake starts disabled and is switched on through PlayerManager's reference after one
        // step. It changes the projection matrix, then restores the original and disables itself
        // within about two seconds.
        var shake = Make<CameraShake>("Shake", s => { s.thisCamera = cam; s.enabled = false; });
        Make<PlayerManager>("Player", p => p.shake = shake);
        var still = cam.projectionMatrix;
        Engine.Step(0.02f);
        PlayerManager.playerManagerScript.shake.enabled = true;
        Engine.Run(1f);
        Assert.NotEqual(still, cam.projectionMatrix);
        Engine.Run(1.1f);
        Assert.Equal(still, cam.projectionMatrix);
        Assert.False(shake.enabled);
    }

    [Fact]
    public void MySpriteMapsItsAtlasSpriteOntoAQuadAndRemovesItself()
    {
        // A 64x32 sprite on a 128x128 texture covers UV 0.5 wide and 0.25 high, so its corners
        // read (0, 0.75) and (0.5, 1). The quad is scaled to (1.8, 1, 0.9), which keeps the 2:1
        // shape, and the MySprite component is gone after one step.
        var atlas = Make<UIAtlas>("Atlas", a => a.spriteList.Add(new UISpriteData { name = "star", width = 64, height = 32 }));
        var quad = Make<MySprite>("Quad", m =>
        {
            m.atlas = atlas; m.spriteName = "star";
            m.gameObject.AddComponent<MeshFilter>();
            m.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material { mainTexture = new Texture { width = 128, height = 128 } };
        }).gameObject;
        Engine.Step(0.02f);
        var mesh = quad.GetComponent<MeshFilter>().mesh;
        Assert.Equal(new Vector2(0, 0.75f), mesh.uv[2]);
        Assert.Equal(new Vector2(0.5f, 1), mesh.uv[1]);
        Assert.Equal(new Vector3(1.8f, 1, 0.9f), quad.transform.localScale);
        Assert.True(quad.GetComponent<MySprite>() == null);
        NoExceptions();
    }
}
