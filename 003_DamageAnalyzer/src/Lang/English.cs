/*
 * Supplies the English strings for hint words, enemy type names, body parts and hit-collider
 * labels by overriding LanguageBase. Load uses it whenever the configured language is anything
 * other than zh-cn and stores a single instance in DamageDisplay.language.
 */
namespace DamageAnalyzer.Lang
{
    /// <summary>
    /// Holds no state; every member is an expression-bodied override returning a fixed literal, so
    /// one shared instance serves all reads.
    /// </summary>
    internal class English : LanguageBase
    {
        /// <summary>
        /// Hint texts end in an exclamation mark, as ARMOR, CRIT and BACKMULTI below do, while
        /// plain labels such as part names do not.
        /// </summary>
        public override string KILL => "Kill!";
        public override string IMMORTAL => "Immortal!";
        public override string UNKNOWN => "Unknown";
        /// <summary>
        /// Enemy names follow; editing a right-hand string changes only the text, but renaming a
        /// property breaks its override of LanguageBase and will not compile.
        /// </summary>
        public override string STRIKER => "Striker";
        public override string SHOOTER => "Shooter";
        public override string SHADOW => "Shadow";
        public override string STRIKER_BIG => "Big Striker";
        public override string TANK => "Tank";
        public override string SCOUT => "Scout";
        public override string SCOUT_BULLRUSH => "Charger Scout";
        public override string SHOOTER_BIG => "Big Shooter";
        public override string STRIKER_BULLRUSH => "Charger";
        public override string SHOOTER_BIG_RAPIDFIRE => "Rapid-Fire Shooter";
        public override string STRIKER_BIG_SHADOW => "Big Shadow";
        public override string BIRTHER => "Birther";
        public override string STRIKER_CHILD => "Baby Striker";
        public override string STRIKER_BIG_BULLRUSH => "Big Charger";
        public override string SCOUT_SHADOW => "Shadow Scout";
        public override string TANK_BOSS => "Tank Boss";
        public override string POUNCER => "Pouncer";
        /// <summary>
        /// Body-part and collider labels; the property names on the left are identifiers and are
        /// not shown as text.
        /// </summary>
        public override string CHEST => "Chest";
        public override string SPINE => "Spine";
        public override string HEAD => "Head";
        public override string ARMOR => "Armor!";
        public override string LEFT_UPPER_LEG => "Left Thigh";
        public override string LEFT_LOWER_LEG => "Left Shin";
        public override string RIGHT_UPPER_LEG => "Right Thigh";
        public override string RIGHT_LOWER_LEG => "Right Shin";
        public override string LEFT_UPPER_ARM => "Left Upper Arm";
        public override string LEFT_LOWER_ARM => "Left Forearm";
        public override string RIGHT_UPPER_ARM => "Right Upper Arm";
        public override string RIGHT_LOWER_ARM => "Right Forearm";
        public override string BIRTHER_BOSS => "Birther Boss";
        public override string FLY => "Flyer";
        public override string FLY_BIG => "Armored Flyer";
        public override string DEFAULTFLYERWEAKPOINT => "Weak Point";
        public override string UPPERCENTERBOXBODYARMOR_HITCOLLIDER => "Armor";
        public override string EGG => "Sack";
        public override string NORMAL_HITCOLLSIION => "Body";
        public override string PASSTHROUGH_BLOCKER => "Egg";
        /// <summary>
        /// CRIT and BACKMULTI read as hints, while HitPos_DESC is a plain label word.
        /// </summary>
        public override string CRIT => "Crit!";
        public override string BACKMULTI => "Back Bonus!";
        public override string HitPos_DESC => "Hit";
        public override string NECK => "Neck";
    }
}
