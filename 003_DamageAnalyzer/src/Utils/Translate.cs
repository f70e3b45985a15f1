/*
 * Converts enemy type ids and hit collider names into display text, taking every string from the
 * language object in DamageDisplay.language so the output follows the selected language. EnemyName
 * switches on a numeric id, while EnemyLimb tests name prefixes first and exact names second.
 * Unrecognized input is logged at Info level and mapped to the UNKNOWN label rather than raising
 * an error.
 */
namespace DamageAnalyzer.Utils
{
    internal class Translate
    {
        /// <summary>
        /// Several ids share one label, e.g. 11 and 26 both give SHOOTER and 16 and 28 both give
        /// STRIKER_BIG; an id with no case, such as 44, logs Unknown Enemy ID:44 and returns
        /// UNKNOWN.
        /// </summary>
        public static string EnemyName(int id)
        {
            switch (id)
            {
                case 11:
                case 26:
                    return DamageDisplay.language.SHOOTER;
                case 13:
                case 24:
                case 31:
                    return DamageDisplay.language.STRIKER;
                case 16:
                case 28:
                    return DamageDisplay.language.STRIKER_BIG;
                case 18:
                    return DamageDisplay.language.SHOOTER_BIG;
                case 20:
                    return DamageDisplay.language.SCOUT;
                case 21:
                    return DamageDisplay.language.SHADOW;
                case 29:
                    return DamageDisplay.language.TANK;
                case 30:
                    return DamageDisplay.language.STRIKER_BULLRUSH;
                case 33:
                    return DamageDisplay.language.SHOOTER_BIG_RAPIDFIRE;
                case 35:
                    return DamageDisplay.language.STRIKER_BIG_SHADOW;
                case 36:
                    return DamageDisplay.language.BIRTHER;
                case 37:
                    return DamageDisplay.language.BIRTHER_BOSS;
                case 38:
                    return DamageDisplay.language.STRIKER_CHILD;
                case 39:
                    return DamageDisplay.language.STRIKER_BIG_BULLRUSH;
                case 40:
                    return DamageDisplay.language.SCOUT_SHADOW;
                case 41:
                    return DamageDisplay.language.SCOUT_BULLRUSH;
                case 42:
                case 43:
                    return DamageDisplay.language.FLY;
                case 45:
                    return DamageDisplay.language.FLY_BIG;
                case 46:
                    return DamageDisplay.language.POUNCER;
                case 47:
                    return DamageDisplay.language.TANK_BOSS;
                default:
                    // Runs on every call with an unlisted id, so hitting one unknown enemy
                    // repeatedly writes a log line each time.
                    Logs.Info("Unknown Enemy ID:" + id);
                    return DamageDisplay.language.UNKNOWN;
            }
        }
        /// <summary>
        /// limbName must not be null, since StartsWith is called on it; the prefix tests run first
        /// so that numbered or suffixed armor, weak-point and egg collider names still match.
        /// </summary>
        public static string EnemyLimb(string limbName)
        {
            // Three armor names match by prefix, but BottomArmor_HitCollider needs an exact match,
            // so BottomArmor_HitCollider2 would fall through to the switch and then to UNKNOWN.
            if (limbName.StartsWith("UpperCenterBoxBodyArmor") || limbName.StartsWith("RightMouthBoxArmor") || limbName.StartsWith("LeftMouthBoxArmor") || limbName == "BottomArmor_HitCollider")
            {
                return DamageDisplay.language.UPPERCENTERBOXBODYARMOR_HITCOLLIDER;
            }
            if (limbName.StartsWith("DefaultFlyerWeakPoint"))
            {
                return DamageDisplay.language.DEFAULTFLYERWEAKPOINT;
            }
            if (limbName.StartsWith("EggSack"))
            {
                return DamageDisplay.language.EGG;
            }

            // Exact, case-sensitive matches: Spine and Spine2 both give SPINE, while spine in
            // lower case reaches the default.
            switch (limbName)
            {
                case "Spine":
                case "Spine2":
                    return DamageDisplay.language.SPINE;
                case "Head":
                    return DamageDisplay.language.HEAD;
                case "Normal_HitCollsiion":
                    return DamageDisplay.language.NORMAL_HITCOLLSIION;
                case "LeftUpperArm":
                    return DamageDisplay.language.LEFT_UPPER_ARM;
                case "Chest":
                    return DamageDisplay.language.CHEST;
                case "RightUpperArm":
                    return DamageDisplay.language.RIGHT_UPPER_ARM;
                case "LeftLowerArm":
                    return DamageDisplay.language.LEFT_LOWER_ARM;
                case "RightLowerArm":
                    return DamageDisplay.language.RIGHT_LOWER_ARM;
                case "LeftUpperLeg":
                    return DamageDisplay.language.LEFT_UPPER_LEG;
                case "LeftLowerLeg":
                    return DamageDisplay.language.LEFT_LOWER_LEG;
                case "RightUpperLeg":
                    return DamageDisplay.language.RIGHT_UPPER_LEG;
                case "RightLowerLeg":
                    return DamageDisplay.language.RIGHT_LOWER_LEG;
                case "Neck":
                    return DamageDisplay.language.NECK;
                // Logs the raw collider name on every unmatched call before returning the UNKNOWN
                // label.
                default:
                    Logs.Info("Unknown Enemy LimName:" + limbName);
                    return DamageDisplay.language.UNKNOWN;
            }
        }
    }
}
