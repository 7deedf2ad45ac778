using UnityEngine;
using Xunit;

public class PoolTests : TestBase
{
    static ObjectBuffer MakePool(GameObject prefab, int size)
    {
        var holder = new GameObject("ObjectBuffer");
        holder.SetActive(false);
        var pool = holder.AddComponent<ObjectBuffer>();
        pool.buffer = new[] { new Buffers { name = "Bullets", buffer = new[] { new Buffer { prefab = prefab, bufferSize = size } } } };
        holder.SetActive(true);
        return pool;
    }

    [Fact]
    public void PoolHandsOutCopiesTakesThemBackAndDestroysExtras()
    {
        MakePool(Engine.Prefab(new GameObject("Shell")), 2);
        var a = ObjectBuffer.InstantiateObject(0, 0, new Vector3(1, 0, 0), Quaternion.identity);
        var b = ObjectBuffer.InstantiateObject(0, 0, Vector3.zero, Quaternion.identity);
        var extra = ObjectBuffer.InstantiateObject(0, 0, Vector3.zero, Quaternion.identity);
        Assert.NotSame(a, b);
        Assert.True(a.activeSelf && b.activeSelf && extra.activeSelf);
        Assert.Equal(new Vector3(1, 0, 0), a.transform.position);
        Assert.Equal("CanDestroy", extra.name);

        ObjectBuffer.DestroyBufferObject(a);
        ObjectBuffer.DestroyBufferObject(extra);
        Engine.Step(0.02f);
        Assert.False(a.activeSelf);
        Assert.True(a != null);
        Assert.True(extra == null);
        Assert.Same(a, ObjectBuffer.InstantiateObject(0, 0, Vector3.zero, Quaternion.identity));
    }

    [Fact]
    public void PooledPlayerBulletHurtsTheEnemyItTouches()
    {
        var prefab = Engine.Prefab(new GameObject("PlayerBullet"));
        var att = prefab.AddComponent<BulletAttribute>();
        att.player = true;
        att.destroyTime = 5f;
        prefab.AddComponent<TriggerTest>().att = att;
        prefab.AddComponent<BoxCollider>().isTrigger = true;
        MakePool(prefab, 3);

        var enemy = new GameObject("Enemy");
        enemy.tag = "Enemy";
        enemy.transform.position = new Vector3(0, 0, 5);
        enemy.AddComponent<BoxCollider>();
        var health = enemy.AddComponent<NpcApplyDamage>();
        health.curBlood = health.maxBlood = 100;
        PlayerManager.playerAttribute[0].weaponsLevel = 3;

        var bullet = ObjectBuffer.InstantiateObject(0, 0, new Vector3(0, 0, 5), Quaternion.identity);
        Engine.Step(0.02f);
        Engine.Step(0.02f);

        int damage = PlayerManager.playerAttribute[0].weaponsPercentage[3];
        Assert.Equal(100 - damage, health.curBlood);
        Assert.Equal(damage, bullet.GetComponent<BulletAttribute>().damage);
        Assert.Equal(0, att.damage);
        Assert.False(bullet.activeSelf);
        NoExceptions();
    }
}
