/*
 * Shows and upgrades one attribute's level, which is saved in PlayerPrefs under a key chosen from
 * att_type. Start resolves that key, loads the level (default 0), shows the next price and marks
 * slots 0 through the level with sp_ablities. UpdateAbilities raises the level by one when GM_Shop
 * approves, then saves it at once and refreshes the price.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The attribute a row upgrades; each has its own saved level.
/// </summary>
public enum ATTRIBUTE { STRENGTH, HEALTH, ENERGY, SPEED }
public class Shop_Attribute : MonoBehaviour {

    public ATTRIBUTE att_type;
    public Text txt_coin;
    public Sprite sp_ablities;
    public Image[] noteAttribute;
    int i_attribute;
    string name_attribute;

    void Start()
    {
        _Ablities();
        // _Ablities has to run first so that name_attribute holds the key.
        i_attribute = PlayerPrefs.GetInt(name_attribute, 0);
        setTextUpgrade();
        // A saved level of 2 marks slots 0, 1 and 2, so noteAttribute needs an entry for every
        // level from 0 to 4.
        for (int i = 0; i <i_attribute + 1; i++)
        {
            noteAttribute[i].sprite = sp_ablities;
        }
    }

    public void UpdateAbilities()
    {
        // The sound plays below the top level whether or not the coin check later passes.
        if (i_attribute < 4)
        {
            GM_Sound.ins.Sound_1("effect", 0);
        }
        // Incrementing before assigning marks the next slot; a level already at the last index
        // buys nothing.
        if (i_attribute < 4 && GM_Shop.ins.checkCoinUpgrade(i_attribute))
        {
            i_attribute++;
            noteAttribute[i_attribute].sprite = sp_ablities;
            saveAblities(i_attribute);
            setTextUpgrade();
            GM_Particle.ins.showParticle(0, noteAttribute[i_attribute].transform);
        }
    }

    void saveAblities(int i)
    {
        PlayerPrefs.SetInt(name_attribute, i);
        PlayerPrefs.Save();
    }

    void setTextUpgrade()
    {
        txt_coin.text = GM_Shop.ins.getCoinUpAttribute(i_attribute).ToString();
    }


    void _Ablities()
    {
        switch (att_type)
        {
            case ATTRIBUTE.STRENGTH:
                name_attribute = "strength";
                break;
            case ATTRIBUTE.HEALTH:
                name_attribute = "health";
                break;
            case ATTRIBUTE.ENERGY:
                name_attribute = "energy";
                break;
            case ATTRIBUTE.SPEED:
                name_attribute = "speed";
                break;
        }
    }
}
