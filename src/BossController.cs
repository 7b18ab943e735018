using UnityEngine;

/// <summary>
/// A boss takes one hit per life from shells that the kart sent back. MovingObject reads dead and
/// clears it when the next sequence starts.
/// </summary>
public class BossController : MonoBehaviour
{
    [HideInInspector]
    public bool dead;
    int lives;

    public void StartBoss(int level)
    {
        lives = level + 1;
    }

    /// <summary>
    /// The last life raises the next boss's level and hides this one.
    /// </summary>
    public void HitMe()
    {
        lives -= 1;
        if (lives == 0)
        {
            dead = true;
            GameController.instance.bossLevel += 1;
            gameObject.SetActive(false);
        }
    }
} //end
