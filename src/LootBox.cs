/*
 * Opens a loot box when the player clicks it: a raycast from the mouse hits the LootBox-tagged
 * collider, which is disabled so it can't be clicked again, the lid eases toward its open pose
 * each frame, and one second later OpenLoot rolls a rarity, spawns a random prefab from that tier
 * and hides the box.
 */
using UnityEngine;

public class LootBox : MonoBehaviour
{
    public GameObject[] _Common;
    public GameObject[] _Rare;
    public GameObject[] _Epic;
    public GameObject[] _Legendary;

    public BoxCollider bxCollider;

    public Transform _trfTampa;
    public Transform _trfAberta;
    bool _bAbrirTampa;

    public float _LootChanceCommon = 50f;
    public float _LootChanceRare = 25f;
    public float _LootChanceEpic = 10f;
    public float _LootChanceLegendary = 5f;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit = new RaycastHit();
            bool deuCerto = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);

            if (deuCerto && hit.transform.gameObject.tag == "LootBox")
            {
                bxCollider.enabled = false;

                PlayAnim();

                _bAbrirTampa = true;
            }
        }

        if (_bAbrirTampa)
        {
            // Moves a fixed fraction of the remaining gap per frame (10 × deltaTime, about 1/6 at
            // 60 fps), so the lid slows as it nears the open pose.
            _trfTampa.position = Vector3.Lerp(_trfTampa.position, _trfAberta.position, 10 * Time.deltaTime);
            _trfTampa.rotation = Quaternion.Lerp(_trfTampa.rotation, _trfAberta.rotation, 10 * Time.deltaTime);
        }    
	}

    public void PlayAnim()
    {
        Invoke("OpenLoot", 1f);
    }

    public void OpenLoot()
    {
        // The int overload excludes the maximum, so rand is 1 to 99. With default chances the
        // branches below give 1–4 legendary, 5–24 epic, 25–49 rare and 50–99 common.
        int rand = Random.Range(1, 100);
        Debug.Log(rand.ToString());

        if (_LootChanceLegendary > rand)
        {
            Debug.Log("Legendary");
            int _randSkin = Random.Range(0, _Legendary.Length);
            Instantiate(_Legendary[_randSkin]);
            // Start on the new Loot hasn't run yet, so setting rarity here still reaches its
            // duplicate payout.
            Loot _loot = FindObjectOfType<Loot>();
            _loot.rarity = 3;
        }
        else if (rand < _LootChanceRare && rand >= _LootChanceLegendary)
        {
            Debug.Log("Epic");
            int _randSkin = Random.Range(0, _Epic.Length);
            Instantiate(_Epic[_randSkin]);
            Loot _loot = FindObjectOfType<Loot>();
            _loot.rarity = 2;
        }
        else if (rand < _LootChanceCommon && rand > _LootChanceEpic)
        {
            Debug.Log("Rare");
            int _randSkin = Random.Range(0, _Rare.Length);
            Instantiate(_Rare[_randSkin]);
            Loot _loot = FindObjectOfType<Loot>();
            _loot.rarity = 1;
        }
        else if (rand >= _LootChanceCommon)
        {
            Debug.Log("Common");
            int _randSkin = Random.Range(0, _Common.Length);
            Instantiate(_Common[_randSkin]);
            Loot _loot = FindObjectOfType<Loot>();
            _loot.rarity = 0;
        }

        gameObject.SetActive(false);
    }

} //end
