/*
 * Passes on-screen button presses to Player.ins and shows health, mana, lives and the sayja skill
 * cooldown. In Start, each skill button whose PlayerPrefs flag "skill_" plus its index equals 1
 * gets its sprite and is enabled.
 */
using UnityEngine;

public class UI_Player : MonoBehaviour
{
    public UnityEngine.UI.Image health_bar, mana_bar, cooldown_skill_sayja;
    public UnityEngine.UI.Text txt_life;
    public UnityEngine.UI.Button[] bt_Skill;
    public Sprite[] sp_skill;

    public static UI_Player ins;
    private float time_sayja;
    /// <summary>
    /// True once the cooldown fill has drained, which checkUseSayja reports as usable; it starts
    /// false.
    /// </summary>
    private bool isCooldown;
    // Start is called before the first frame update
    void Start()
    {
        ins = this;
        checkUseSkill();
    }

    // Update is called once per frame
    void Update()
    {
        // Drains 0.001 per frame, so a full cooldown takes 1000 frames, about 17 seconds at 60
        // fps. Image clamps fillAmount at 0, so the exact zero test is reached.
        if (cooldown_skill_sayja.fillAmount > 0 && !isCooldown)
        {
            cooldown_skill_sayja.fillAmount -= 0.001f;
            if (cooldown_skill_sayja.fillAmount == 0)
            {
                isCooldown = true;
            }
        }
    }
    public void Run(int i)
    {
        Player.ins._ToRun(i);
    }
    public void SkillNormal()
    {
        Player.ins.SkillNormal();
    }
    public void Shoot()
    {
        Player.ins.SkillShoot();
    }
    public void Kamezoko(int i)
    {
        Player.ins.SkillKameZoko(i);
    }
    public void SpecialCombo()
    {
        Player.ins.SkillSpecialComBo();
    }
    public void Sayja()
    {
        Player.ins.SkillSaiyan();
    }
    public void Idle()
    {
        Player.ins._ToIdle();
    }
    public void showHealth(float f_health)
    {
        health_bar.fillAmount = f_health;
    }
    public void showMana(float f_mana)
    {
        mana_bar.fillAmount = f_mana;
    }
    public void setTextLife(int life)
    {
        txt_life.text = "X" + life;
    }
    public void setCooldownSayja()
    {
        // Starts a new cooldown; checkUseSayja returns false until the fill drains.
        isCooldown = false;
        cooldown_skill_sayja.fillAmount = 1;
    }
    public bool checkUseSayja()
    {
        return isCooldown;
    }
    private void checkUseSkill()
    {
        for (int i = 0; i < bt_Skill.Length; i++)
        {
            if (PlayerPrefs.GetInt("skill_" + i, 0) == 1)
            {
                bt_Skill[i].GetComponent<UnityEngine.UI.Image>().sprite = sp_skill[i];
                bt_Skill[i].enabled = true;
                // Only index 2 also shows the cooldown overlay.
                if (i == 2)
                {
                    cooldown_skill_sayja.gameObject.SetActive(true);
                }
            }
        }
    }
}
