/*
 * Loads coin, cookie, crystal and level data from the GameController save on the same object, then
 * keeps the bag, shop and HUD labels in step with it. bagcoin and bagcookie apply a delta and
 * redraw. bagChange and shopbagChange redraw the weapon slots from the static
 * GameController.weapons list, looking each entry up in Weapon.weapons by its No. bagChange also
 * redraws the level and Q/W/E skill labels. Nothing here watches the weapon list, so call both slot
 * methods again after it changes.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class BackBag : MonoBehaviour
{
    public int coin;
    public int cookie;
    public int crystal;
    /// <summary>
    /// Holds levels indexed by crystal. bagcookie raises entry 0 and bagChange reads entry crystal,
    /// so crystal must be a valid index.
    /// </summary>
    public List<int> CrystalLevel;
    
    [SerializeField]
    TMP_Text BagCoin;
    [SerializeField]
    TMP_Text ShopCoin;
    [SerializeField]
    TMP_Text cookie0;
    [SerializeField]
    TMP_Text cookie1;
    [SerializeField]
    TMP_Text bag0;
    [SerializeField]
    TMP_Text shopbag0;
    [SerializeField]
    TMP_Text bag1;
    [SerializeField]
    TMP_Text shopbag1;
    [SerializeField]
    TMP_Text bag2;
    [SerializeField]
    TMP_Text shopbag2;
    [SerializeField]
    TMP_Text bag3;
    [SerializeField]
    TMP_Text shopbag3;
    [SerializeField]
    TMP_Text bag4;
    [SerializeField]
    TMP_Text shopbag4;
    [SerializeField]
    TMP_Text Q;
    [SerializeField]
    TMP_Text W;
    [SerializeField]
    TMP_Text E;
    [SerializeField]
    TMP_Text lv;
    [SerializeField]
    TMP_Text CoinUIText;
    /// <summary>
    /// Needs a GameController on this GameObject. The fields load before the refresh calls because
    /// every refresh reads them. The zero deltas change nothing and only redraw.
    /// </summary>
    private void Awake()
    {
        coin = GetComponent<GameController>().saveDate.coin;
        cookie = GetComponent<GameController>().saveDate.cookie;
        crystal = GetComponent<GameController>().saveDate.crystal;
        CrystalLevel = GetComponent<GameController>().saveDate.CrystalLevel;
        bagcoin(0);
        bagcookie(0);
        bagChange();
        shopbagChange();
      
    }

    /// <summary>
    /// Applies a delta only if the result stays non-negative, so a spend the player cannot afford
    /// is ignored; the labels redraw either way. {0:000} pads to three digits, so 7 coins show as
    /// 007 and 1234 as 1234.
    /// </summary>
    public void bagcoin(int delta)
    {
        if (coin + delta >= 0)
        {
            coin += delta;
        }
        
        BagCoin.text = string.Format("背    包                        金幣  {0:000}", coin);
        ShopCoin.text = string.Format("背    包                        金幣  {0:000}", coin);
        CoinUIText.text = string.Format("{0}", coin);
    }

    /// <summary>
    /// Uses the same non-negative guard as bagcoin. Only a delta of exactly -1 that passes the
    /// guard also raises CrystalLevel[0], not the current crystal's entry.
    /// </summary>
    public void bagcookie(int delta)
    {
        if (cookie + delta >= 0)
        {
            cookie = cookie + delta;
            if (delta == -1)
            {
                CrystalLevel[0]++;
            }
        }
        // Both cookie labels go blank at zero, so the item leaves both lists.
        if (cookie > 0)
        {
            cookie0.text = string.Format("精靈餅乾  X  {0}\n小精靈恢復力量", cookie);
            cookie1.text = string.Format("精靈餅乾  X  {0}\n小精靈恢復力量", cookie);
        }
        else
        {
            cookie0.text = "";
            cookie1.text = "";
        }
    }

    /// <summary>
    /// Slot i is filled only when the list holds more than i weapons.
    /// </summary>
    public void bagChange()
    {
        if (GameController.weapons.Count > 0)
        {
            // Slot 0 is the equipped weapon. The pad widths shrink by two per character. A
            // 2-character name gets PadLeft(4) then PadRight(10). A 3-character name gets only
            // PadRight(8), which adds 5 spaces. Names over 4 characters make the PadLeft width
            // negative, which throws.
            bag0.text = string.Format("{0}裝備中\n攻擊力+{1}", Weapon.weapons[GameController.weapons[0].No].name.PadLeft(8 - 2 * Weapon.weapons[GameController.weapons[0].No].name.Length).PadRight(14 - 2 * Weapon.weapons[GameController.weapons[0].No].name.Length), Weapon.weapons[GameController.weapons[0].No].attack);
            if (GameController.weapons.Count > 1)
            {
                bag1.text = string.Format("{0}\n攻擊力+{1}", Weapon.weapons[GameController.weapons[1].No].name, Weapon.weapons[GameController.weapons[1].No].attack);
                if (GameController.weapons.Count > 2)
                {
                    bag2.text = string.Format("{0}\n攻擊力+{1}", Weapon.weapons[GameController.weapons[2].No].name, Weapon.weapons[GameController.weapons[2].No].attack);
                    if (GameController.weapons.Count > 3)
                    {
                        bag3.text = string.Format("{0}\n攻擊力+{1}", Weapon.weapons[GameController.weapons[3].No].name, Weapon.weapons[GameController.weapons[3].No].attack);
                        if (GameController.weapons.Count > 4)
                        {
                            bag4.text = string.Format("{0}\n攻擊力+{1}", Weapon.weapons[GameController.weapons[4].No].name, Weapon.weapons[GameController.weapons[4].No].attack);
                        }
                        else
                        {
                            bag4.text = "";
                        }
                    }
                    else
                    {
                        bag3.text = bag4.text = "";
                    }
                }
                else
                {
                    bag2.text = bag3.text = bag4.text = "";
                }
            }
            else
            {
                bag1.text = bag2.text = bag3.text = bag4.text = "";
            }
        }
        else
        {
            bag0.text = bag1.text = bag2.text = bag3.text = bag4.text = "";
        }

        // Traced at level 3: W needs 5-3 = 2 cookies and E needs 10-3 = 7. From level 5 the W line
        // becomes its ready text, and from level 10 the E line does too.
        lv.text = string.Format("lv.{0}", CrystalLevel[crystal]);
        Q.text = string.Format("Q 向前發射火球\n    會傷害怪物");
        W.text = string.Format("W 大概需要  {0}片\n    餅乾恢復力量", 5 - CrystalLevel[crystal]);
        if (CrystalLevel[crystal] > 4)
        {
            W.text = string.Format("W 瞬間向前移動\n    會穿透怪物");
        }
        if (CrystalLevel[crystal] == 0)
        {
            E.text = string.Format("E  大概需要10片\n    餅乾恢復力量");
        }
        else if (CrystalLevel[crystal] < 10)
        {
            E.text = string.Format("E  大概需要  {0}片\n    餅乾恢復力量", 10 - CrystalLevel[crystal]);
        }
        else
        {
            E.text = string.Format("E  無敵 5秒\n    不會受到傷害");
        }

    }

    /// <summary>
    /// Uses the same slot cascade as bagChange on the shop labels. Slot 0 keeps the bag layout and
    /// shows no price.
    /// </summary>
    public void shopbagChange()
    {
        if (GameController.weapons.Count > 0)
        {
            shopbag0.text = string.Format("{0}裝備中\n攻擊力+{1}", Weapon.weapons[GameController.weapons[0].No].name.PadLeft(8 - 2 * Weapon.weapons[GameController.weapons[0].No].name.Length).PadRight(14 - 2 * Weapon.weapons[GameController.weapons[0].No].name.Length), Weapon.weapons[GameController.weapons[0].No].attack);
            if (GameController.weapons.Count > 1)
            {
                // Slots 1 to 4 add the sell price. A 3-character name gets PadRight(12), which
                // adds 9 spaces. {1,3} right-aligns the price in three columns, so 5 shows as two
                // spaces then 5. Names over 5 characters make the PadLeft width negative.
                shopbag1.text = string.Format("{0}${1,3}\n攻擊力+{2}", Weapon.weapons[GameController.weapons[1].No].name.PadLeft(10 - 2 * Weapon.weapons[GameController.weapons[1].No].name.Length).PadRight(18 - 2 * Weapon.weapons[GameController.weapons[1].No].name.Length), Weapon.weapons[GameController.weapons[1].No].sold, Weapon.weapons[GameController.weapons[1].No].attack);
                if (GameController.weapons.Count > 2)
                {
                    shopbag2.text = string.Format("{0}${1,3}\n攻擊力+{2}", Weapon.weapons[GameController.weapons[2].No].name.PadLeft(10 - 2 * Weapon.weapons[GameController.weapons[2].No].name.Length).PadRight(18 - 2 * Weapon.weapons[GameController.weapons[2].No].name.Length), Weapon.weapons[GameController.weapons[2].No].sold, Weapon.weapons[GameController.weapons[2].No].attack);
                    if (GameController.weapons.Count > 3)
                    {
                        shopbag3.text = string.Format("{0}${1,3}\n攻擊力+{2}", Weapon.weapons[GameController.weapons[3].No].name.PadLeft(10 - 2 * Weapon.weapons[GameController.weapons[3].No].name.Length).PadRight(18 - 2 * Weapon.weapons[GameController.weapons[3].No].name.Length), Weapon.weapons[GameController.weapons[3].No].sold, Weapon.weapons[GameController.weapons[3].No].attack);
                        if (GameController.weapons.Count > 4)
                        {
                            shopbag4.text = string.Format("{0}${1,3}\n攻擊力+{2}", Weapon.weapons[GameController.weapons[4].No].name.PadLeft(10 - 2 * Weapon.weapons[GameController.weapons[4].No].name.Length).PadRight(18 - 2 * Weapon.weapons[GameController.weapons[4].No].name.Length), Weapon.weapons[GameController.weapons[4].No].sold, Weapon.weapons[GameController.weapons[4].No].attack);
                        }
                        else
                        {
                            shopbag4.text = "";
                        }
                    }
                    else
                    {
                        shopbag3.text = "";
                    }
                }
                else
                {
                    shopbag2.text = "";
                }
            }
            else
            {
                shopbag1.text = "";
            }
        }
        else
        {
            shopbag0.text = "";
        }
        
    }
}
