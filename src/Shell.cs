/*
 * Moves a projectile along z while active: it spins and travels toward negative z, scaled by
 * GameController's velocidade, until it passes minPos; after Revert it flies back toward positive
 * z and, past maxPos, hits the active boss. Schematization starts shells with Ativar, and Reset
 * returns them hidden to their start position.
 */
using UnityEngine;

public class Shell : MonoBehaviour
{
	Transform me;
    bool ativo;
    Vector3 startPos;
    Collider col;
    Renderer render;

    int minPos = -85;
    int maxPos = 80;

    [HideInInspector]
    public bool vindo = true;
    public bool bomb;

    public GameObject hitEffect;

    bool initialized;

    void Start()
    {
        Initialize();
    }

    /// <summary>
    /// Idempotent, so Ativar and Reset work on shells whose Start hasn't run yet, such as ones in a
    /// set just activated.
    /// </summary>
    public void Initialize()
    {
        if (initialized)
        {
            return;
        }

        me = transform;
        startPos = me.localPosition;
        col = GetComponent<Collider>();
        render = GetComponent<Renderer>();
        initialized = true;
    }

    void FixedUpdate()
    {
    	if(ativo)
    	{
    		me.Rotate(Vector3.forward * 400 * Time.fixedDeltaTime);

            if (vindo)
            {
                if (bomb)
                {
                    // Bombs come in at 25 units per second times velocidade, other shells at 40.
                    me.position -= Vector3.forward * 25 * GameController.instance.velocidade * Time.fixedDeltaTime;
                }
                else
                {
                    me.position -= Vector3.forward * 40 * GameController.instance.velocidade * Time.fixedDeltaTime;
                }
                if (me.position.z < minPos)
                {
                    ativo = false;
                    Reset();

                    // Bombs are single-use: destroyed once they pass minPos, while other shells
                    // wait hidden for the next Ativar.
                    if (bomb)
                    {
                        Destroy(gameObject);
                    }
                }
            }
            else
            {
                me.position += Vector3.forward * 40 * GameController.instance.velocidade * Time.fixedDeltaTime;

                if (me.position.z > maxPos)
                {
                    ativo = false;
                    Reset();

                    // A shell sent back past the far end hits the running boss.
                    if (GameController.instance.isBossActive)
                    {
                        GameController.instance.lastBoss.HitMe();
                    }
                }
            }
    	}
    }

    public void Reset()
    {
        Initialize();
        vindo = true;

        me.localPosition = startPos;
        col.enabled = false;
        render.enabled = false;
    }

    public void Ativar()
    {
        Initialize();

        // Re-activating a moving shell first sends it back to its start pose.
        if (ativo)
        {
            Reset();
        }
        col.enabled = true;
        render.enabled = true;
        ativo = true;
    }

    public void Revert()
    {
        vindo = false;
    }

    public void HitMe()
    {
        if (hitEffect != null)
        {
            // The effect spawns 2 units up and is destroyed after 2 seconds.
            GameObject hit = Instantiate(hitEffect, me.position + Vector3.up * 2f, Quaternion.identity);
            Destroy(hit, 2);
        }

        if (bomb)
        {
            Destroy(gameObject);
        }
    }
} //end
