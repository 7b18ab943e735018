/*
 * Applies a loot reward when the spawned loot object starts: coins are added straight away, and a
 * skin is unlocked unless already owned, in which case coins are paid by rarity instead. ITEM loot
 * adds nothing here.
 */
using UnityEngine;

public class Loot : MonoBehaviour
{
    /// <summary>
    /// Set by LootBox after instantiation but before Start runs; 0 common up to 3 legendary, other
    /// values pay nothing for a duplicate.
    /// </summary>
    public int rarity;

    public LootType _lootType;

    public int _ID;

    public int _Amount;

    public int _DuplicateCommon = 10;
    public int _DuplicateRare = 50;
    public int _DuplicateEpic = 100;
    public int _DuplicateLegendary = 200;

    public enum LootType { COIN, SKIN, ITEM };

	// Use this for initialization
	void Start ()
    {
        switch (_lootType)
        {
            case LootType.COIN:
                GameData.AddCoins(_Amount);
                break;
            case LootType.SKIN:
                // Duplicate: an owned skin becomes coins, so rarity 2 adds _DuplicateEpic, 100 by
                // default.
                if (GameData.LoadSkinUnlock(_ID) == "True")
                {
                    if (rarity == 0)
                    {
                        GameData.AddCoins(_DuplicateCommon);
                    }
                    else if (rarity == 1)
                    {
                        GameData.AddCoins(_DuplicateRare);
                    }
                    else if (rarity == 2)
                    {
                        GameData.AddCoins(_DuplicateEpic);
                    }
                    else if (rarity == 3)
                    {
                        GameData.AddCoins(_DuplicateLegendary);
                    }
                }
                else
                {
                    GameData.AddSkin(_ID);
                }
                break;
        }
    }

    // Update is called once per frame
    void Update ()
    {
		
	}   

} //end
