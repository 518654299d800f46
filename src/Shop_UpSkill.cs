/*
 * Runs the skill shop, where each skill index shares a slot across the parallel arrays and the
 * PlayerPrefs key "skill_" plus that index set to 1 marks the skill as bought. Start applies the
 * saved state, and buySkill saves and unlocks a skill when GM_Shop approves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop_UpSkill : MonoBehaviour {

    public GameObject panel_NoteSkill;
    public Image img_noteSkill;
    public Sprite[] sp_noteSkill;
    public Text[] txt_skill;
    public GameObject[] lockObj, bt_buy_skill;
    public Sprite[] sp_skill;
    public GameObject[] bt_skill;
    public Image[] img_skill;

    void Start()
    {
        loadBuySkill();
    }

    public void buySkill(int i_skill)
    {
        if (GM_Shop.ins.checkBuySkill(i_skill))
        {
            saveBuySkill(i_skill);
        }
    }

    public void btCloseNoteSkill()
    {
        panel_NoteSkill.SetActive(false);
    }

    public void showNoteSkill(int i)
    {
        panel_NoteSkill.SetActive(true);
        img_noteSkill.sprite = sp_noteSkill[i];
    }

    void TestBuySkill()
    {
        for (int i = 0; i < bt_skill.Length; i++)
        {
            PlayerPrefs.SetInt("skill_"+ i, 0);
        }
        PlayerPrefs.Save();
    }

    void loadBuySkill()
    {
        // bt_skill.Length sets the skill count, so every per-skill array needs at least that many
        // entries.
        for (int i = 0; i < bt_skill.Length; i++)
        {
            if (PlayerPrefs.GetInt("skill_"+i, 0) == 1)
            {
                lockObj[i].SetActive(false);
                bt_buy_skill[i].SetActive(false);
                img_skill[i].sprite = sp_skill[i];
                bt_skill[i].GetComponent<Button>().enabled = true;
            }
            else
            {
                // For an unbought skill only the price is shown; its lock and buy button are left
                // unchanged.
                txt_skill[i].text = GM_Shop.ins.getCoinBuySkill(i).ToString();
            }
        }
    }

    /// <summary>
    /// Applies the same unlock as loadBuySkill plus a particle, then saves it so the unlock
    /// survives a restart.
    /// </summary>
    void saveBuySkill(int i)
    {
        GM_Particle.ins.showParticle(1, bt_skill[i].transform);
        lockObj[i].SetActive(false);
        bt_buy_skill[i].SetActive(false);
        bt_skill[i].GetComponent<Button>().enabled = true;
        img_skill[i].sprite = sp_skill[i];
        PlayerPrefs.SetInt("skill_" + i, 1);
        PlayerPrefs.Save();
    }
}
