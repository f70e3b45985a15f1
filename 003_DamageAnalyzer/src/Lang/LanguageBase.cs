/*
 * Declares the set of strings a display language must supply: hit-outcome words, enemy type names,
 * body-part and collider names, and hit labels. Every member is an abstract read-only getter, so a
 * concrete language class has to implement all of them before it compiles. Code can then hold any
 * language through this one base type.
 */
namespace DamageAnalyzer.Lang
{
    public abstract class LanguageBase
    {
        /// <summary>
        /// Hit-outcome words; each is a parameterless string, so one language object can serve any
        /// number of hits.
        /// </summary>
        public abstract string KILL { get; }

        public abstract string IMMORTAL { get; }

        public abstract string UNKNOWN { get; }

        public abstract string STRIKER { get; }

        public abstract string SHOOTER { get; }

        public abstract string SHADOW { get; }

        public abstract string STRIKER_BIG { get; }

        public abstract string TANK { get; }

        public abstract string SCOUT { get; }

        public abstract string SCOUT_BULLRUSH { get; }

        public abstract string SHOOTER_BIG { get; }

        public abstract string STRIKER_BULLRUSH { get; }

        public abstract string SHOOTER_BIG_RAPIDFIRE { get; }

        public abstract string STRIKER_BIG_SHADOW { get; }

        public abstract string BIRTHER { get; }

        public abstract string STRIKER_CHILD { get; }

        public abstract string STRIKER_BIG_BULLRUSH { get; }

        public abstract string SCOUT_SHADOW { get; }

        public abstract string TANK_BOSS { get; }

        public abstract string POUNCER { get; }

        /// <summary>
        /// Body-part names start here, but NECK sits at the end of the class, apart from this
        /// group, so the parts are not all contiguous.
        /// </summary>
        public abstract string CHEST { get; }

        public abstract string SPINE { get; }

        public abstract string HEAD { get; }

        public abstract string ARMOR { get; }

        public abstract string LEFT_UPPER_LEG { get; }

        public abstract string LEFT_LOWER_LEG { get; }

        public abstract string RIGHT_UPPER_LEG { get; }

        public abstract string RIGHT_LOWER_LEG { get; }

        public abstract string LEFT_UPPER_ARM { get; }

        public abstract string LEFT_LOWER_ARM { get; }

        public abstract string RIGHT_UPPER_ARM { get; }

        public abstract string RIGHT_LOWER_ARM { get; }

        public abstract string BIRTHER_BOSS { get; }

        public abstract string FLY { get; }

        public abstract string FLY_BIG { get; }

        public abstract string DEFAULTFLYERWEAKPOINT { get; }

        public abstract string UPPERCENTERBOXBODYARMOR_HITCOLLIDER { get; }

        public abstract string EGG { get; }

        public abstract string NORMAL_HITCOLLSIION { get; }

        public abstract string PASSTHROUGH_BLOCKER { get; }

        public abstract string CRIT { get; }

        public abstract string BACKMULTI { get; }

        public abstract string HitPos_DESC { get; }

        public abstract string NECK { get; }
    }
}
