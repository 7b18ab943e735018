/*
 * Lays out the character models in a row along local x and slides this object so the chosen model
 * ends up where the object stood at Start. Unlock state is read per index from GameData, and index
 * 0 is always unlocked. clickLeft and clickRight move indexSelect, then setButtons refreshes the
 * button, price and coin display while the MoveToPoint coroutine slides the row. clickBuy either
 * selects an unlocked skin or spends coins to unlock it. Start must run first because it fills the
 * point list that MoveToPoint reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopCharacter : MonoBehaviour
{
    [System.Serializable]
    public class CharacterData {
        public GameObject player;
        public int price;
        public bool isUnLock;
    }



    public CharacterData[] players;

    public float factorSpace;
    public int coin;
    private int indexSelect;
    private int selecCorrect;

    public Text txtButton;
    public Button btn;
    public GameObject imgCoin;
    public GameObject txtCoin;
    public Text txtPrice;
    public Text txtTotalCoin;

    public Color corNormal;
    public Color corSelected;

    /// <summary>
    /// Holds one target position per entry of players, in the same order, filled in Start.
    /// </summary>
    List<Vector3> point = new List<Vector3>();
    // Start is called before the first frame update
    void Start()
    {
        Vector3 currentPos = Vector3.zero;

        for (int i = 0; i < players.Length; i++)
        {
            players[i].player.transform.localPosition = new Vector3(currentPos.x + i * factorSpace, 0, 0);
            // Negates the model's local offset and adds this object's starting position. With unit
            // scale and no rotation, factorSpace 2 and start x 5, model 3 sits at local x 6 and
            // gets target x -1, which puts it back at world x 5.
            point.Add(new Vector3((-1*(currentPos.x + i * factorSpace)) + transform.position.x, transform.position.y, transform.position.z));

            if (i == 0)
            {
                players[i].isUnLock = true;
                continue;
            }

            // An empty stored value counts as locked; any other value must parse as a bool.
            if (GameData.LoadSkinUnlock(i) == string.Empty)
                players[i].isUnLock = false;
            else
                players[i].isUnLock = bool.Parse(GameData.LoadSkinUnlock(i));
        }

        indexSelect = GameData.LoadSkinSelect();
        StartCoroutine(MoveToPoint());
        setButtons();

    }

    public void clickRight()
    {
        AudioManager.Instance.PlayingSound("click");
        indexSelect++;

        // Clamps at the last index, so pressing right at the end keeps the same model.
        if (indexSelect >= players.Length - 1)
        {
            indexSelect = players.Length-1;
        }
        setButtons();
        StartCoroutine(MoveToPoint());
    }

    public void clickLeft()
    {
        AudioManager.Instance.PlayingSound("click");
        indexSelect--;

        if (indexSelect <= 0)
        {
            indexSelect = 0;
        }
        setButtons();
        StartCoroutine(MoveToPoint());
    }


    void setButtons()
    {
        txtTotalCoin.text = GameData.LoadCoins().ToString();

        if (players[indexSelect].isUnLock)
        {
            imgCoin.SetActive(false);
            txtCoin.SetActive(false);

            // An unlocked model is shown as "Selected" only when its index matches the saved
            // selection, and the button is disabled so it cannot be selected twice.
            if (indexSelect == GameData.LoadSkinSelect())
            {
                btn.interactable = false;
                txtButton.text = "Selected";
                txtButton.color = corSelected;
            }
            else {
                btn.interactable = true;
                txtButton.text = "Select";
                txtButton.color = corNormal;
            }

        }
        else {
            btn.interactable = true;
            txtButton.text = "Buy";
            txtButton.color = corNormal;
            imgCoin.SetActive(true);
            txtCoin.SetActive(true);
        }
    }

    public void clickBuy() {
        // With too few coins neither branch runs, and only the display is refreshed. A purchase
        // does not select the skin, so the button then shows "Select".
        if (players[indexSelect].isUnLock) {
            GameData.SelectSkin(indexSelect);
        }
        else if (GameData.LoadCoins() >= players[indexSelect].price) {
            GameData.RemoveCoins(players[indexSelect].price);
            GameData.AddSkin(indexSelect);
            players[indexSelect].isUnLock = true;
        }
        setButtons();
    }

    IEnumerator MoveToPoint() {
        txtPrice.text = players[indexSelect].price.ToString();

        // Each frame covers a tenth of the remaining distance scaled by deltaTime, then snaps once
        // within 0.01. The target is read on every loop, so overlapping runs from quick clicks all
        // head to the newest selection.
        while (Vector3.Distance(transform.position, point[indexSelect]) > 0.01f)
        {
            transform.position = Vector3.Lerp(transform.position, point[indexSelect], 10 * Time.deltaTime);
            yield return 0;
        }

        transform.position = point[indexSelect];
    }

    public void ClickBack() {
        AudioManager.Instance.PlayingSound("click");
        SceneManager.LoadScene("Main");
    }

    public void ClickPlay() {
        AudioManager.Instance.PlayingSound("click");
        SceneManager.LoadScene("MainGame");
    }
}
