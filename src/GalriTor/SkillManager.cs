/*
 * Reads Q, W and E during game step 3, fires the matching skill of MainCrystal and runs a separate
 * cooldown for each key. A press starts that key's timer with the crystal's current cooldown
 * length and then calls the skill. Update adds frame time to the elapsed value until it reaches
 * that length, then re-enables the key. The elapsed values are public so SkillUI can draw the
 * fill, and Zero makes all three keys ready again.
 */
using UnityEngine;

namespace GalriTor
{
    public class SkillManager : MonoBehaviour
    {
        /// <summary>
        /// For each key, the active flag is true while time is counted, and skillSwitch is false
        /// until the cooldown ends.
        /// </summary>
        private bool CoolDownTimerActive1;
        private bool CoolDownTimerActive2;
        private bool CoolDownTimerActive3;

        /// <summary>
        /// Copied at press time, so a later change of crystal rates does not alter a cooldown
        /// already running.
        /// </summary>
        private float CoolDownRate1;
        private float CoolDownRate2;
        private float CoolDownRate3;

        public float ElapsedTime1 { get; private set; }   //技能冷卻時間
        public float ElapsedTime2 { get; private set; }
        public float ElapsedTime3 { get; private set; }

        private bool skillSwitch1 = true;
        private bool skillSwitch2 = true;
        private bool skillSwitch3 = true;

        [Header("裝備主小精靈")]
        [SerializeField]
        public CrystalSkill MainCrystal;
        private bool crystalEquipped = true;

        BackBag backBag;

        private void SkillActive()
        {
            // The else-if chain fires at most one skill per frame, with Q first. W needs the first
            // crystal level above 4 and E needs it above 9.
            if (GameController.step == 3)
            {
                if (Input.GetKeyDown(KeyCode.Q) && skillSwitch1)
                {
                    // The cooldown starts before the skill runs. Example: Crystal1 has CDRateA 10,
                    // so Q stays locked for 10 s.
                    CoolDownTimer1(MainCrystal.CDRateA);
                    MainCrystal.SkillA();
                }
                else if (Input.GetKeyDown(KeyCode.W) && skillSwitch2 && backBag.CrystalLevel[0] > 4)
                {
                    CoolDownTimer2(MainCrystal.CDRateB);
                    MainCrystal.SkillB();
                }
                else if (Input.GetKeyDown(KeyCode.E) && skillSwitch3 && backBag.CrystalLevel[0] > 9)
                {
                    CoolDownTimer3(MainCrystal.CDRateC);
                    MainCrystal.SkillC();
                }
            }

        }
        /// <summary>
        /// Locks the key, stores the length and restarts counting from 0.
        /// </summary>
        private void CoolDownTimer1(float seconds)
        {
            skillSwitch1 = false;
            CoolDownRate1 = seconds;
            ElapsedTime1 = 0;
            CoolDownTimerActive1 = true;
        }
        private void CoolDownTimer2(float seconds)
        {
            skillSwitch2 = false;
            CoolDownRate2 = seconds;
            ElapsedTime2 = 0;
            CoolDownTimerActive2 = true;
        }
        private void CoolDownTimer3(float seconds)
        {
            skillSwitch3 = false;
            CoolDownRate3 = seconds;
            ElapsedTime3 = 0;
            CoolDownTimerActive3 = true;
        }

        /// <summary>
        /// Sets elapsed to the full lengths so the icons read full. The active flags are left set,
        /// so a running timer reaches its length on the next Update and stops, as long as the rate
        /// has not changed since the press.
        /// </summary>
        public void Zero()
        {
            skillSwitch1 = true;
            skillSwitch2 = true;
            skillSwitch3 = true;

            ElapsedTime1 = MainCrystal.CDRateA;
            ElapsedTime2 = MainCrystal.CDRateB;
            ElapsedTime3 = MainCrystal.CDRateC;
        }

        private void Awake()
        {
            // Needs an object named "Gamecontroller" carrying BackBag; SkillActive reads
            // CrystalLevel from it.
            backBag = GameObject.Find("Gamecontroller").GetComponent<BackBag>();
        }

        private void Update()
        {
            if (crystalEquipped)
            {
                SkillActive();
            }

            // Example: with a 3 s length, the key unlocks on the first frame ElapsedTime2 reaches
            // 3.0.
            if (CoolDownTimerActive1)
            {
                ElapsedTime1 += Time.deltaTime;
                if (ElapsedTime1 >= CoolDownRate1)
                {
                    skillSwitch1 = true;
                    CoolDownTimerActive1 = false;
                }
            }

            if (CoolDownTimerActive2)
            {
                ElapsedTime2 += Time.deltaTime;
                if (ElapsedTime2 >= CoolDownRate2)
                {
                    skillSwitch2 = true;
                    CoolDownTimerActive2 = false;
                }
            }
            if (CoolDownTimerActive3)
            {
                ElapsedTime3 += Time.deltaTime;
                if (ElapsedTime3 >= CoolDownRate3)
                {
                    skillSwitch3 = true;
                    CoolDownTimerActive3 = false;
                }
            }
        }
    }
}
