using UnityEngine;

/// <summary>
/// Flies toward the player along -z like a Shell, and goes back to its start past the near end.
/// </summary>
public class Bullet : MonoBehaviour
{
    Transform me;
    bool ativo;
    Vector3 startPos;

    int minPos = -85;

    bool initialized;

    void FixedUpdate()
    {
        if (ativo)
        {
            me.position -= Vector3.forward * 40 * GameController.instance.velocidade * Time.fixedDeltaTime;

            if (me.position.z < minPos)
            {
                ativo = false;
                me.localPosition = startPos;
            }
        }
    }

    public void Ativar()
    {
        // Guarded as Shell's Initialize, so the start position is kept whether or not Start has run.
        if (!initialized)
        {
            me = transform;
            startPos = me.localPosition;
            initialized = true;
        }

        me.localPosition = startPos;
        ativo = true;
    }
} //end
