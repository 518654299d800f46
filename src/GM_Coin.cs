using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GM_Coin : MonoBehaviour {

    public Text txt_coin;                       // đối tượng txt_coin
    public static GM_Coin ins;                  // khởi tạo singleton
    private int cur_coin;                       // tổng số Coin hiện có
    private int return_coin;
    // Use this for initialization
    void Start()
    {
        // ins is set in Start, so it is null until this object's Start has run.
        ins = this;                             // tham chiếu đến object
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            AddCoin(10);
        }
    }
    public void AddCoin(int coin)
    {
        StartCoroutine(_addCoin(coin));
    }
    public int getCoin()
    {
        return return_coin;
    }
    public void saveCoin()
    {
        // 0 is used when no coin has been saved. Every call adds the whole session total again.
        int coin = PlayerPrefs.GetInt("coin", 0);
        coin = coin + return_coin;
        PlayerPrefs.SetInt("coin", coin);
        PlayerPrefs.Save();
    }
    IEnumerator _addCoin(int coin)
    {
        // The total is updated at once; the display counts up one per 0.01 s, e.g. 100 coins take
        // about 1 s.
        return_coin = return_coin + coin;
        for (int i = coin; i > 0; i--)
        {
            cur_coin = cur_coin + 1;            // cộng dồn thêm coin
            txt_coin.text = cur_coin.ToString();// chuyển sang format txt
            yield return new WaitForSeconds(0.01f);
        }
    }
}
