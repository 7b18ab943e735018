/*
 * Makes every child skinned mesh blink by swapping between its own material and the shiner
 * material every 0.05 seconds. Start caches the original materials and sets the static instance.
 * StopShining ends the blinking and puts the cached materials back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarShiner : MonoBehaviour
{
    public static StarShiner instance;
    public Material shiner;
    SkinnedMeshRenderer[] renders;
    Material[] mats;
    private bool shining = false;
    private bool ativo = false;
    // Start is called before the first frame update
    void Start()
    {
        renders = GetComponentsInChildren<SkinnedMeshRenderer>();
        mats = new Material[renders.Length];

        for (int i = 0; i < mats.Length; i++)
        {
            mats[i] = renders[i].material;
        }
        instance = this;
    }

    public void StartShining()
    {
        // The ativo flag prevents a second blinking coroutine from starting while one is already
        // running.
        if (!ativo)
        {
            StartCoroutine(Shiner());
            ativo = true;
        }
    }

    public void StopShining()
    {
        ativo = false;
        // This stops every coroutine on this component. The shining flag is not reset, so a later
        // restart may begin with the restoring half of the cycle.
        StopAllCoroutines();
        for (int i = 0; i < mats.Length; i++)
        {
            renders[i].material = mats[i];
        }
    }

    IEnumerator Shiner() {
        while (true)
        {
            if (shining)
            {
                shining = false;
                for (int i = 0; i < mats.Length; i++)
                {
                    renders[i].material = mats[i];
                }
            }
            else {
                shining = true;
                for (int i = 0; i < mats.Length; i++)
                {
                    renders[i].material = shiner;
                }
            }
            yield return new WaitForSeconds(0.05f);
        }
    }
}
