/*
 * Supplies Simplified Chinese text for labels declared by LanguageBase, covering enemy names, hit
 * body parts and hit status words. Translate reads them through DamageDisplay.language, so these
 * strings appear when an instance of this class is the active language object.
 */
using DamageAnalyzer.Utils;

namespace DamageAnalyzer.Lang
{
    /// <summary>
    /// Holds no state: each member overrides a LanguageBase property with a getter that returns a
    /// fixed literal, so a new label must exist on LanguageBase before it can be overridden here.
    /// </summary>
    internal class SimplifiedChinese : LanguageBase
    {
        /// <summary>
        /// KILL, IMMORTAL, ARMOR, CRIT and BACKMULTI end in an exclamation mark, unlike the name
        /// and body-part labels, and neither Translate method returns any of them.
        /// </summary>
        public override string KILL
        {
            get => "击杀!";
        }
        public override string IMMORTAL
        {
            get => "无敌!";
        }
        /// <summary>
        /// Translate.EnemyName returns this for ids 13, 24 and 31, so three enemy ids share one
        /// label.
        /// </summary>
        public override string STRIKER
        {
            get => "小白";
        }
        public override string SHOOTER
        {
            get => "菜花";
        }
        public override string SHADOW
        {
            get => "隐身小白";
        }
        public override string STRIKER_BIG
        {
            get => "大壮";
        }
        public override string TANK
        {
            get => "麻瓜";
        }
        public override string SCOUT
        {
            get => "白触";
        }
        public override string SCOUT_BULLRUSH
        {
            get => "黑触";
        }
        public override string SHOOTER_BIG
        {
            get => "大姐";
        }
        public override string STRIKER_BULLRUSH
        {
            get => "黑刺";
        }
        public override string SHOOTER_BIG_RAPIDFIRE
        {
            get => "白刺";
        }
        public override string STRIKER_BIG_SHADOW
        {
            get => "隐身大壮";
        }
        public override string BIRTHER
        {
            get => "妈";
        }
        public override string STRIKER_CHILD
        {
            get => "崽子";
        }
        public override string STRIKER_BIG_BULLRUSH
        {
            get => "黑壮";
        }
        public override string SCOUT_SHADOW
        {
            get => "隐身触手";
        }
        /// <summary>
        /// Fallback for both Translate methods: any enemy id or collider name they do not recognize
        /// ends here after being logged.
        /// </summary>
        public override string UNKNOWN
        {
            get => "未知";
        }
        public override string TANK_BOSS
        {
            get => "黑瓜";
        }
        public override string POUNCER
        {
            get => "狗";
        }
        public override string CHEST
        {
            get => "胸部";
        }
        public override string HEAD
        {
            get => "头部";
        }
        public override string SPINE
        {
            get => "脊柱";
        }
        /// <summary>
        /// Distinct from UPPERCENTERBOXBODYARMOR_HITCOLLIDER below, because Translate.EnemyLimb
        /// maps armor colliders to that property and not to this one.
        /// </summary>
        public override string ARMOR
        {
            get => "装甲!";
        }
        public override string LEFT_UPPER_ARM
        {
            get => "左大臂";
        }
        public override string LEFT_LOWER_ARM
        {
            get => "左前臂";
        }
        public override string RIGHT_UPPER_ARM
        {
            get => "右大臂";
        }
        public override string RIGHT_LOWER_ARM
        {
            get => "右前臂";
        }
        public override string LEFT_UPPER_LEG
        {
            get => "左大腿";
        }
        public override string LEFT_LOWER_LEG
        {
            get => "左小腿";
        }
        public override string RIGHT_UPPER_LEG
        {
            get => "右大腿";
        }
        public override string RIGHT_LOWER_LEG
        {
            get => "右小腿";
        }
        /// <summary>
        /// Returned for both ids 42 and 43, while id 45 gets FLY_BIG.
        /// </summary>
        public override string FLY
        {
            get => "大眼";
        }
        public override string FLY_BIG
        {
            get => "装甲大眼";
        }
        public override string BIRTHER_BOSS
        {
            get => "女皇";
        }
        /// <summary>
        /// EnemyLimb returns this for any collider name starting with EggSack, matched by prefix
        /// before the exact-name switch.
        /// </summary>
        public override string EGG
        {
            get => "包";
        }
        public override string DEFAULTFLYERWEAKPOINT
        {
            get => "弱点";
        }
        /// <summary>
        /// The spelling follows the exact collider name Normal_HitCollsiion that EnemyLimb matches.
        /// </summary>
        public override string NORMAL_HITCOLLSIION
        {
            get => "身体";
        }
        public override string UPPERCENTERBOXBODYARMOR_HITCOLLIDER
        {
            get => "装甲";
        }
        /// <summary>
        /// Like CRIT, BACKMULTI and HitPos_DESC below, this label is not produced by either
        /// Translate method.
        /// </summary>
        public override string PASSTHROUGH_BLOCKER
        {
            get => "蛋";
        }
        public override string CRIT
        {
            get => "暴击!";
        }
        public override string BACKMULTI
        {
            get => "后背加成!";
        }
        public override string HitPos_DESC
        {
            get => "命中";
        }
        /// <summary>
        /// Matched in EnemyLimb by the exact collider name Neck.
        /// </summary>
        public override string NECK
        {
            get => "脖子";
        }
    }
}
