using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the track: moves every MovingObject each frame, counts coins and runs power-ups. It also
/// keeps the obstacle sequence state that all recycling segments share.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController instance;

    public GameObject character;
    public float velocidade = 1;

    [HideInInspector]
    public bool isBossActive;
    [HideInInspector]
    public int lastSequence, lastSet, bossSetCount, bossLevel;
    [HideInInspector]
    public BossController lastBoss;

    MovingObject[] movingObjects;

    /// <summary>
    /// One timed power-up runs at a time; Box and Coins pay at once and never run.
    /// </summary>
    bool powerRunning;
    PowerUp runningPower;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        movingObjects = FindObjectsOfType<MovingObject>();
    }

    void Update()
    {
        for (int i = 0; i < movingObjects.Length; i++)
        {
            movingObjects[i].MoveMe(velocidade * Time.deltaTime);

            // The magnet pulls in each coin not yet collected within 10 units of the kart.
            if (IsRunning(PowerUp.Magnets) && movingObjects[i].type == ObjectType.Coin && !movingObjects[i].collected
                && Vector3.Distance(movingObjects[i].transform.position, character.transform.position) < 10)
            {
                movingObjects[i].MagneticMe();
            }
        }
    }

    public void AddCoin()
    {
        GameData.AddCoins(IsRunning(PowerUp.DoubleCoins) ? 2 : 1);
    }

    public void StartPowerUp(PowerUp power)
    {
        switch (power)
        {
            case PowerUp.Box:
                GameData.AddBox(1);
                return;
            case PowerUp.Coins:
                for (int i = 0; i < 10; i++)
                {
                    AddCoin();
                }
                return;
        }

        // A new power-up ends the one running first.
        if (powerRunning)
        {
            StopAllCoroutines();
            EndPowerUp();
        }
        StartCoroutine(RunPowerUp(power));
    }

    /// <summary>
    /// Lasts 5 seconds plus one for each level bought.
    /// </summary>
    IEnumerator RunPowerUp(PowerUp power)
    {
        powerRunning = true;
        runningPower = power;
        if (power == PowerUp.Immune)
        {
            StarShiner.instance.StartShining();
        }

        yield return new WaitForSeconds(5 + PowerLevel(power));

        EndPowerUp();
    }

    void EndPowerUp()
    {
        if (runningPower == PowerUp.Immune)
        {
            StarShiner.instance.StopShining();
        }
        powerRunning = false;
    }

    bool IsRunning(PowerUp power)
    {
        return powerRunning && runningPower == power;
    }

    int PowerLevel(PowerUp power)
    {
        switch (power)
        {
            case PowerUp.Immune:
                return GameData.LoadImmuneLv();
            case PowerUp.Magnets:
                return GameData.LoadMagnetsLv();
            case PowerUp.Cloud:
                return GameData.LoadCloudLv();
            case PowerUp.DoubleJump:
                return GameData.LoadDoubleJumpLv();
            default:
                return GameData.LoadDoubleCoinsLv();
        }
    }
} //end
