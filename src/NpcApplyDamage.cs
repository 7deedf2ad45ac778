/*
 * A foe's health. ApplyDamage lowers curBlood and shows the hit material for 0.1 s; at 0 the foe's
 * Dead runs once per enable. OnEnable shows the normal material (mat[0]).
 */
using UnityEngine;
using System.Collections;

public class NpcApplyDamage : MonoBehaviour
{
    public Material[] mat = new Material[2];
    public int maxBlood;
    public int curBlood;

    Renderer render;
    bool dead;

    public void OnEnable()
    {
        dead = false;
        ShowMaterial(0);
    }

    public void ApplyDamage(int damage)
    {
        if (dead)
            return;
        curBlood -= damage;
        StopCoroutine("Flash");
        StartCoroutine("Flash");
        if (curBlood <= 0)
        {
            curBlood = 0;
            dead = true;
            Enemy enemy = GetComponent<Enemy>();
            if (enemy)
                enemy.Dead();
        }
    }

    public void ApplyPlayDamage(float damage)
    {
        ApplyDamage(Mathf.RoundToInt(damage));
    }

    IEnumerator Flash()
    {
        ShowMaterial(1);
        yield return new WaitForSeconds(0.1f);
        ShowMaterial(0);
    }

    void ShowMaterial(int index)
    {
        if (!render)
            render = GetComponentInChildren<Renderer>();
        if (render && mat != null && index < mat.Length && mat[index])
            render.material = mat[index];
    }
}
