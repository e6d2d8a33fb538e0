/*
 * Shows one key's cooldown as the fill of its Image, reading the SkillManager on the object tagged
 * Player. The fill is elapsed time divided by the crystal's length; for example, 2.5 s of 10 s
 * gives 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GalriTor
{
    public class SkillUI : MonoBehaviour
    {
        [Header("按鍵")]
        [SerializeField]
        private SkillKey skillKey;

        private Image image;

        //技能管理元件
        private SkillManager skill;

        private void Awake()
        {
            image = GetComponent<Image>();
            skill = GameObject.FindGameObjectWithTag("Player").GetComponent<SkillManager>();
        }

        private void Update()
        {
            //技能冷卻率圖示
            switch (skillKey)
            {
                case SkillKey.Q:
                    image.fillAmount = skill.ElapsedTime1 / skill.MainCrystal.CDRateA;
                    break;
                case SkillKey.W:
                    image.fillAmount = skill.ElapsedTime2 / skill.MainCrystal.CDRateB;
                    break;
                case SkillKey.E:
                    image.fillAmount = skill.ElapsedTime3 / skill.MainCrystal.CDRateC;
                    break;
            }
            // A zero fill, as before the first press when elapsed is still 0, is shown as full
            // instead.
            if (image.fillAmount == 0)
            {
                image.fillAmount = 1;
            }
        }
    }
}
