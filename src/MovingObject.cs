/*
 * Drives scrolling track pieces, coins and power-ups. A Background piece moves toward negative z
 * by the caller's delta times relativeSpeed and, once past MINPOS, jumps forward by ADDPOS,
 * restores its collected coins and power-ups and, if it owns bases, lays out a fresh base and
 * obstacle set. Which set comes next is kept in shared fields on GameController.instance, so every
 * piece continues the same obstacle sequence and boss cycle. Coins spin in place; collectables
 * hide on pickup and return when their parent piece wraps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One run of obstacle sets; Schematization walks sets in order for normal sequences and picks them
/// at random for boss sequences, whose bossController is started when the sequence begins.
/// </summary>
[System.Serializable]
public class ObstacleSequence
{
    public bool boss;
    public BossController bossController;
    public GameObject[] sets;
}

public class MovingObject : MonoBehaviour
{
    public bool randomPower = true;

    [HideInInspector]
    public bool collected;

    /// <summary>
    /// With these defaults a piece at z -106 reappears at z 74.
    /// </summary>
    float MINPOS = -105;
    float ADDPOS = 180;

    Transform me;
    public float relativeSpeed;
    public ObjectType type;
    public PowerUp powerUp;
    public GameObject[] powers;
    Transform player;

    Vector3 startPosition, startRotation;
    bool onMagneticMove;
    MovingObject[] movingChilds;
    Shell[] shells;
    Bullet[] bullets;

    public GameObject emptySet;
    public ObstacleSequence[] obstacles;
    public ObstacleSequence[] bosses;
    public GameObject[] bases;
    public GameObject hitEffect;

    Collider myCol;
    Renderer myRender;

    // Use this for initialization
    void Start()
    {
        me = transform;
        player = GameController.instance.character.transform;

        switch (type)
        {
            case ObjectType.Background:
                // Includes inactive children; the piece's own component is returned too but, being
                // Background, is skipped by the reset loop in MoveMe.
                movingChilds = GetComponentsInChildren<MovingObject>(true);
                shells = GetComponentsInChildren<Shell>(true);
                bullets = GetComponentsInChildren<Bullet>(true);
                break;
            case ObjectType.Coin:
                // Offsets each coin's starting spin by 4 degrees per unit of z, so z 10 gives 40
                // degrees and neighbouring coins don't turn in step.
                me.Rotate(Vector3.up * me.position.z * 4);
                break;
        }

        if (hitEffect != null)
        {
            // The prefab reference is replaced by a hidden child instance that GotThis shows for
            // one second.
            hitEffect = Instantiate(hitEffect, me.position, me.rotation);
            hitEffect.transform.SetParent(me);
            hitEffect.SetActive(false);
            hitEffect.transform.localScale = Vector3.one;
        }

        myCol = GetComponentInChildren<Collider>();
        myRender = GetComponentInChildren<Renderer>();

        // Start pose captured once; ResetMe and GotThis return to it.
        startPosition = me.localPosition;
        startRotation = me.localRotation.eulerAngles;

        ResetMe();

        if (randomPower)
        {
            if (powers.Length > 0)
            {
                // Rolls index 0 to 6, so powers needs at least seven entries; the roll also sets
                // powerUp, which GotThis hands to StartPowerUp.
                int id = CoerentID(7);
                powerUp = (PowerUp)id;
                for (int i = 0; i < powers.Length; i++)
                {
                    powers[i].SetActive(false);
                }
                powers[id].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < powers.Length; i++)
            {
                powers[i].SetActive(false);
            }
            // With a fixed powerUp, powers must hold an entry at that enum's index.
            powers[(int)powerUp].SetActive(true);
        }
    }

    public void MoveMe(float _delta)
    {
        switch (type)
        {
            case ObjectType.Background:
                me.position -= new Vector3(0, 0, _delta * relativeSpeed);

                if (me.position.z < MINPOS)
                {
                    me.position += Vector3.forward * ADDPOS;

                    // Only coins and power-ups flagged collected are restored; uncollected ones
                    // keep their state across the wrap.
                    for (int c = 0; c < movingChilds.Length; c++)
                    {
                        if (movingChilds[c].collected)
                        {
                            if (movingChilds[c].type == ObjectType.Coin || movingChilds[c].type == ObjectType.PowerUp)
                            {
                                movingChilds[c].ResetThis();
                            }
                        }
                    }

                    if (bases.Length > 0)
                    {
                        Schematization();
                    }
                }

                break;
            case ObjectType.Coin:
                if (me)
                {                    
                    me.Rotate(Vector3.up * relativeSpeed * _delta);                   
                }
                break;
        }
    }

    public void GotThis()
    {
        // Clearing onMagneticMove lets MagneticMe start again later; the object returns to its
        // start pose before hiding, so it is in place when ResetThis shows it again.
        onMagneticMove = false;
        ResetMe();
        StopAllCoroutines();

        CollectedThis();

        switch (type)
        {
            case ObjectType.Coin:
                GameController.instance.AddCoin();
                AudioManager.Instance.PlayingSound("coin");
                break;
            case ObjectType.PowerUp:
                GameController.instance.StartPowerUp(powerUp);
                AudioManager.Instance.PlayingSound("item");
                break;
        }

        if (hitEffect != null)
        {
            hitEffect.SetActive(true);
            Invoke("ResetHitEffect", 1f);
        }
    }

    void ResetHitEffect()
    {
        hitEffect.SetActive(false);
    }

    public void MagneticMe()
    {
        if (!onMagneticMove)
        {
            StartCoroutine(MagneticMove());
            onMagneticMove = true;
        }
    }

    IEnumerator MagneticMove()
    {
        float _f = 0;
        Vector3 p = me.position;
        while (true)
        {
            // _f rises 0.03 per 0.03 s step and reaches 1 after 34 steps, about one second; the
            // start point p stays fixed while the target follows the player, and the loop ends
            // only through StopAllCoroutines in GotThis.
            _f = Mathf.MoveTowards(_f, 1, 0.03f);
            me.position = Vector3.Lerp(p, player.position, _f);
            yield return new WaitForSeconds(0.03f);
        }
    }

    /// <summary>
    /// For pieces with bases, picks a random base and hides every obstacle and boss set behind
    /// emptySet, so a reset piece carries no obstacles until Schematization runs on its next wrap.
    /// </summary>
    public void ResetMe()
    {
        me.localPosition = startPosition;
        me.localRotation = Quaternion.Euler(startRotation);

        if (bases.Length > 0)
        {
            for (int i = 0; i < bases.Length; i++)
            {
                bases[i].SetActive(false);
            }
            int _baseId = CoerentID(bases.Length);
            bases[_baseId].SetActive(true);

            for (int o = 0; o < obstacles.Length; o++)
            {
                for (int j = 0; j < obstacles[o].sets.Length; j++)
                {
                    obstacles[o].sets[j].SetActive(false);
                }
            }

            for (int b = 0; b < bosses.Length; b++)
            {
                for (int j = 0; j < bosses[b].sets.Length; j++)
                {
                    bosses[b].sets[j].SetActive(false);
                }
            }

            emptySet.SetActive(true);
        }
    }

    public void Schematization()
    {
        GameObject targetObstacle;

        for (int i = 0; i < bases.Length; i++)
        {
            bases[i].SetActive(false);
        }
        int _baseId = CoerentID(bases.Length);
        bases[_baseId].SetActive(true);

        for (int o = 0; o < obstacles.Length; o++)
        {
            for (int j = 0; j < obstacles[o].sets.Length; j++)
            {
                obstacles[o].sets[j].SetActive(false);
            }
        }

        for (int b = 0; b < bosses.Length; b++)
        {
            for (int j = 0; j < bosses[b].sets.Length; j++)
            {
                bosses[b].sets[j].SetActive(false);
            }
        }

        emptySet.SetActive(false);

        // Normal flow: sets of the current sequence are used in order; once the last is used,
        // bossSetCount counts the finished sequence. The first three completions pick a new random
        // sequence, the fourth resets the counter and starts a boss. A 3-set sequence gives
        // lastSet 0, 1, 2, then a new sequence.
        if (!GameController.instance.isBossActive)
        {
            if (GameController.instance.lastSet >= obstacles[GameController.instance.lastSequence].sets.Length - 1)
            {
                GameController.instance.bossSetCount += 1;
                if (GameController.instance.bossSetCount > 3)
                {
                    GameController.instance.bossSetCount = 0;

                    GameController.instance.isBossActive = true;
                    GameController.instance.lastSequence = CoerentID(bosses.Length);
                    GameController.instance.lastSet = 0;
                    targetObstacle = bosses[GameController.instance.lastSequence].sets[GameController.instance.lastSet];

                    // lastBoss is recorded so later calls can poll its dead flag and Shell can hit
                    // it; StartBoss receives GameController's bossLevel.
                    GameController.instance.lastBoss = bosses[GameController.instance.lastSequence].bossController;
                    bosses[GameController.instance.lastSequence].bossController.gameObject.SetActive(true);
                    bosses[GameController.instance.lastSequence].bossController.StartBoss(GameController.instance.bossLevel);
                }
                else
                {
                    GameController.instance.lastSequence = CoerentID(obstacles.Length);
                    GameController.instance.lastSet = 0;
                    targetObstacle = obstacles[GameController.instance.lastSequence].sets[GameController.instance.lastSet];
                }
            }
            else
            {
                GameController.instance.lastSet += 1;
                targetObstacle = obstacles[GameController.instance.lastSequence].sets[GameController.instance.lastSet];
            }
        }
        else
        {
            // While a boss runs, each wrap shows a random set from its sequence; once it is dead,
            // dead is cleared for the next use and a new normal sequence starts at set 0.
            if (GameController.instance.lastBoss.dead)
            {
                GameController.instance.isBossActive = false;
                GameController.instance.lastBoss.dead = false;
                GameController.instance.lastSequence = CoerentID(obstacles.Length);
                GameController.instance.lastSet = 0;
                targetObstacle = obstacles[GameController.instance.lastSequence].sets[GameController.instance.lastSet];
            }
            else
            {
                GameController.instance.lastSet = CoerentID(bosses[GameController.instance.lastSequence].sets.Length);
                targetObstacle = bosses[GameController.instance.lastSequence].sets[GameController.instance.lastSet];
            }
        }

        targetObstacle.SetActive(true);
        // Shells and bullets are gathered again from the chosen set only, inactive ones included,
        // and each is restarted through Ativar so its projectiles run on every appearance.
        shells = targetObstacle.GetComponentsInChildren<Shell>(true);
        bullets = targetObstacle.GetComponentsInChildren<Bullet>(true);
        for (int c = 0; c < shells.Length; c++)
        {
            shells[c].Ativar();
        }

        for (int c = 0; c < bullets.Length; c++)
        {
            bullets[c].Ativar();
        }
    }

    public int CoerentID(int _total)
    {
        // The int overload excludes the top, so a total of 3 yields 0, 1 or 2.
        int id = Random.Range(0, _total);
        if (id >= _total)
        {
            id = 0;
        }

        return id;
    }

    public void CollectedThis()
    {
        // Hides through the first collider and renderer found in children; ResetThis undoes these
        // steps and rolls a new random power.
        collected = true;
        myCol.enabled = false;
        myRender.enabled = false;

        if (powers.Length > 0)
        {
            for (int i = 0; i < powers.Length; i++)
            {
                powers[i].SetActive(false);
            }
        }
    }

    public void ResetThis()
    {
        collected = false;
        myCol.enabled = true;
        myRender.enabled = true;

        if (randomPower)
        {
            if (powers.Length > 0)
            {
                int id = CoerentID(7);
                powerUp = (PowerUp)id;
                for (int i = 0; i < powers.Length; i++)
                {
                    powers[i].SetActive(false);
                }
                powers[id].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < powers.Length; i++)
            {
                powers[i].SetActive(false);
            }
            powers[(int)powerUp].SetActive(true);
        }
    }
} //end
