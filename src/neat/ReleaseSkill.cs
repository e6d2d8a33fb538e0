/*
 * Casts player spells: skill 1 spawns the Skill1 prefab at TargetPoint; skill 2 teleports the
 * player along PlayerController.LR, stopping at layer-2 colliders and then shifting out of layer-1
 * overlaps.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GalriTor;

namespace neat
{
    public class ReleaseSkill : MonoBehaviour  //放法術
    {
        CrystalSkill crystalSkill;           //水晶球法術script  自訂義檔案

        [SerializeField]  [Header("參考位置")]   
        Transform TargetPoint;    //在主角位置的前方釋放法術 位置參考

        [SerializeField]  [Header("技能1")]
        GameObject Skill1;        //自訂義法術

        [SerializeField]
        GameObject Player;

    
        BackBag backBag;     //道具script


        public void releaseSkill1()   //釋出skill1 光彈
        {
            Instantiate(Skill1, TargetPoint.position, TargetPoint.rotation);  
        }
        
        public void releaseSkill2()  //瞬移
        {
            // Dash defaults to 15 units; past x 305 with the boss seen it aims at x 320, so from x
            // 310 it is 10.
            float d = 15;

            if (Player.transform.position.x > 305 && GameController1.seeBoss)
            {
                d = 320 - Player.transform.position.x;
            }
         
            // A 0.02 by 3.8 box sweeps d units toward the facing side against layer 2 only; a hit
            // shortens the move to hit.distance.
            RaycastHit2D hit = Physics2D.BoxCast(
            Player.transform.position + Vector3.down * 0.1f,
            new Vector2(0.02f,3.8f), 0, Vector3.right * PlayerController.LR,
            d, 1 << 2);

            if (hit.collider == null)
                Player.transform.position += Vector3.right * d * PlayerController.LR;
            else 
                Player.transform.position += Vector3.right * hit.distance * PlayerController.LR;

            // If the player now overlaps layer 1, heights 1 to 6 are tested upward and the first
            // clear one is taken plus half a unit; setting i to 100 exits the loop.
            if (Physics2D.OverlapBox(Player.transform.position + Vector3.down * 0.1f,
                new Vector2(0.02f, 3.8f), 0, 1 << 1) != null)
            {
                for (int i = 1; i < 7; i++)
                {
                    var temp = Physics2D.OverlapBox(Player.transform.position + Vector3.up * i + Vector3.down * 0.1f,
                                                 new Vector2(0.02f, 3.8f), 0, 1 << 1);
                    if (temp == null)
                    {
                        Player.transform.position += Vector3.up * (i + 0.5f);
                        i = 100;
                    }
                    // If still blocked at height 6 by Boss_Body, the player is instead pushed
                    // forward by the first clear offset from 1 to 5.
                    if (i == 6 && temp.gameObject.name == "Boss_Body")
                    {
                        for (int j = 1; j < 6; j++)
                        {
                            if (Physics2D.OverlapBox(Player.transform.position + Vector3.right * PlayerController.LR * j + Vector3.down * 0.1f,
                                     new Vector2(0.02f, 3.8f), 0, 1 << 1) == null)
                            {
                                Player.transform.position += Vector3.right * PlayerController.LR * j ;
                                j = 100;
                            }
                        }
                    }
                }
            }

        }



        public void releaseSkill3()
        {
            
        }


    }

    
}
