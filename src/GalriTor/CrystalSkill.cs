/*
 * Holds the cooldown lengths of skills A, B and C for the crystal selected in whoseSkill, and
 * routes skill presses to that crystal. CDRate fills the three values from a fixed per-crystal
 * table in Awake and again every frame, so SkillManager and SkillUI read values that follow the
 * current selection. Only Crystal1 acts, through the neat.ReleaseSkill component on the same
 * object; the other crystals just print a line.
 */
using UnityEngine;

namespace GalriTor
{
    public class CrystalSkill : MonoBehaviour
    {
        [Header("小精靈列表")]
        [SerializeField]
        public WhoseSkill whoseSkill;//小精靈列表

        /// <summary>
        /// Fetched in Awake and used only by the Crystal1 branches.
        /// </summary>
        neat.ReleaseSkill releaseSkill;

        /// <summary>
        /// Cooldowns in seconds. They are public, but CDRate rewrites them every frame, so values
        /// entered in the inspector do not last.
        /// </summary>
        public float CDRateA;
        public float CDRateB;
        public float CDRateC;

        private void Awake()
        {
            releaseSkill = GetComponent<neat.ReleaseSkill>();
            CDRate();
        }

        /// <summary>
        /// A whoseSkill value outside the five cases keeps whatever values were there before.
        /// </summary>
        public void CDRate()//技能冷卻
        {
            switch (whoseSkill)
            {
                case WhoseSkill.Crystal1:
                    CDRateA = 10f;
                    CDRateB = 3f;
                    CDRateC = 30f;
                    break;
                case WhoseSkill.Crystal2:
                    CDRateA = 1f;
                    CDRateB = 2;
                    CDRateC = 3f;
                    break;
                case WhoseSkill.Crystal3:
                    CDRateA = 10f;
                    CDRateB = 2f;
                    CDRateC = 5f;
                    break;
                case WhoseSkill.Crystal4:
                    CDRateA = 10f;
                    CDRateB = 2f;
                    CDRateC = 5f;
                    break;
                case WhoseSkill.Crystal5:
                    CDRateA = 10f;
                    CDRateB = 2f;
                    CDRateC = 5f;
                    break;
            }
        }

        //釋放技能判斷
        public void SkillA()
        {
            // Crystal1 calls releaseSkill1; the other crystals only print. SkillB and SkillC
            // follow the same pattern with releaseSkill2 and releaseSkill3.
            switch (whoseSkill)
            {
                case WhoseSkill.Crystal1:
                    releaseSkill.releaseSkill1();
                    break;
                case WhoseSkill.Crystal2:
                    print("use skill 2A !!!");
                    break;
                case WhoseSkill.Crystal3:
                    print("use skill 3A !!!");
                    break;
                case WhoseSkill.Crystal4:
                    print("use skill 4A !!!");
                    break;
                case WhoseSkill.Crystal5:
                    print("use skill 5A !!!");
                    break;
            }
        }
        public void SkillB()
        {
            switch (whoseSkill)
            {
                case WhoseSkill.Crystal1:
                    releaseSkill.releaseSkill2();
                    break;
                case WhoseSkill.Crystal2:
                    print("use skill 2B !!!");
                    break;
                case WhoseSkill.Crystal3:
                    print("use skill 3B !!!");
                    break;
                case WhoseSkill.Crystal4:
                    print("use skill 4B !!!");
                    break;
                case WhoseSkill.Crystal5:
                    print("use skill 5B !!!");
                    break;
            }
        }
        public void SkillC()
        {
            switch (whoseSkill)
            {
                case WhoseSkill.Crystal1:
                    releaseSkill.releaseSkill3();
                    break;
                case WhoseSkill.Crystal2:
                    print("use skill 2C !!!");
                    break;
                case WhoseSkill.Crystal3:
                    print("use skill 3C !!!");
                    break;
                case WhoseSkill.Crystal4:
                    print("use skill 4C !!!");
                    break;
                case WhoseSkill.Crystal5:
                    print("use skill 5C !!!");
                    break;
            }
        }

        /// <summary>
        /// Recomputing every frame means a runtime change of whoseSkill alters cooldowns from the
        /// next frame on.
        /// </summary>
        private void Update()
        {
            CDRate();
        }
    }
}
