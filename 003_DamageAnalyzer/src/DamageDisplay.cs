using System;
using System.Linq;
using System.Text;
using DamageAnalyzer.Lang;
using DamageAnalyzer.Utils;
using Enemies;
using UnityEngine;

namespace DamageAnalyzer
{
    /// <summary>
    /// Draws the last hit on an enemy with IMGUI while its timer runs. The settings, the hit and the
    /// timer are static, so EntryPoint's own instance and the GUI holder's component show the same hit.
    /// </summary>
    public class DamageDisplay : MonoBehaviour
    {
        public static float lastingTime;
        public static int barFontSize, hintFontSize, barLength, labelwidth, labelheight, labelWidthOffset, labelHeightOffset;
        public static bool showHints, showHPBar, showName, showPos, showDamage;
        public static string barFillChar_Remaining, barFillChar_Losted;
        public static LanguageBase language;
        public static Dam_EnemyDamageBase dam_EnemyDamageBase;

        private static string s_damageInfo;
        private static Timer s_timer;

        private void Awake()
        {
            s_timer = gameObject.AddComponent<Timer>();
        }

        /// <summary>
        /// Builds one hit's text: the name and hit part and the HP bar in the bar font, then the hints
        /// and the damage in the hint font, each part behind its setting. currentHealth is the pre-hit
        /// health, so the bar shows what the hit leaves (all of it on an immortal enemy).
        /// </summary>
        public string damagerInfoParser(int enemyId, string limbName, float currentHealth, float healthMax, bool isKilled, bool isImmortal, bool isArmor, bool isCrit, bool backMulti, double damage)
        {
            var bar = new StringBuilder();
            if (showName) bar.Append(Translate.EnemyName(enemyId)).Append(' ');
            if (showPos) bar.Append(language.HitPos_DESC).Append(' ').Append(Translate.EnemyLimb(limbName));
            if (showHPBar)
            {
                var remaining = (int)Math.Ceiling(barLength * Mathf.Clamp01((isImmortal ? currentHealth : currentHealth - (float)damage) / healthMax));
                bar.Append('\n').Append(Repeat(barFillChar_Remaining, remaining)).Append(Repeat(barFillChar_Losted, barLength - remaining));
            }

            var hints = new StringBuilder();
            if (showHints)
            {
                if (isKilled) hints.Append(language.KILL).Append(' ');
                if (isImmortal) hints.Append(language.IMMORTAL).Append(' ');
                if (isCrit) hints.Append(language.CRIT).Append(' ');
                if (isArmor) hints.Append(language.ARMOR).Append(' ');
                if (backMulti) hints.Append(language.BACKMULTI).Append(' ');
            }
            if (showDamage) hints.Append(damage);
            return $"<size={barFontSize}>{bar}</size>\n<size={hintFontSize}>{hints.ToString().TrimEnd()}</size>";
        }

        private static string Repeat(string fill, int count) => string.Concat(Enumerable.Repeat(fill, count));

        public void setDamageInfo(string damageInfo)
        {
            s_damageInfo = damageInfo;
        }

        public void restartTimer()
        {
            if (s_timer != null) s_timer.Restart(lastingTime);
        }

        private void OnGUI()
        {
            if (s_timer == null || !s_timer.IsRunning || s_damageInfo == null) return;
            GUI.Label(new Rect(Screen.width / 2 + labelWidthOffset, Screen.height / 2 + labelHeightOffset, labelwidth, labelheight), s_damageInfo);
        }
    }
}
