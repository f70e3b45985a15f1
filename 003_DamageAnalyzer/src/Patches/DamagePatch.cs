/*
 * Hooks the game's enemy melee and bullet damage methods with Harmony and turns each hit into info
 * for the damage display. Each hook packs the hit into a BasicDamageInfo and hands it to
 * DamageHandler. DamageHandler works out the crit, armor and from-behind flags, the final damage
 * and whether the hit kills, then passes the result through damageDisplay's parser to
 * setDamageInfo. A hit on a non-null damage base is reported twice: first by the prefix with the
 * enemy's current health, then by the postfix with the same pre-hit health carried in __state.
 * Each hook also stores the enemy's damage base in DamageDisplay's static field.
 */
using BepInEx.Configuration;
using BepInEx.Unity.IL2CPP;
using BepInEx;
using HarmonyLib;
using Il2CppInterop.Runtime.Injection;
using UnityEngine;
using Random = UnityEngine.Random;
using Il2CppInterop.Runtime.InteropTypes.Arrays;
using Agents;
using Enemies;
using DamageAnalyzer.Entry;

namespace DamageAnalyzer.Patches
{
    [HarmonyPatch]
    internal static class DamagePatch
    {
        /// <summary>
        /// Bundles what DamageHandler needs about one hit; health is passed in rather than read
        /// live, so the caller chooses which health the hit is judged against.
        /// </summary>
        public struct BasicDamageInfo
        {
            public BasicDamageInfo(Vector3 position, Vector3 direction, Agent source, EnemyAgent owner, bool isImmortal, float rawDamage, Dam_EnemyDamageBase dam_EnemyDamageBase, Dam_EnemyDamageLimb dam_EnemyDamageLimb, bool allowDirectionalBonus, float currentHealth, float HealthMax)
            {
                this.Position = position;
                this.direction = direction;
                this.source = source;
                this.Owner = owner;
                this.IsImmortal = isImmortal;
                this.rawDamage = rawDamage;
                this.dam_EnemyDamageLimb = dam_EnemyDamageLimb;
                this.allowDirectionalBonus = allowDirectionalBonus;
                this.CurrentHealth = currentHealth;
                this.HealthMax = HealthMax;
            }

            public Agent source;

            public EnemyAgent Owner;

            public bool IsImmortal;

            public float rawDamage;

            public Dam_EnemyDamageLimb dam_EnemyDamageLimb;

            public bool allowDirectionalBonus;

            public float CurrentHealth;

            public Vector3 Position;

            public Vector3 direction;

            public float HealthMax;
        }

        /// <summary>
        /// Starts from rawDamage, scales it by the directional bonus when allowed, and derives the
        /// kill flag from that scaled value, so the reported damage and kill agree.
        /// </summary>
        private static void DamageHandler(BasicDamageInfo damageInfo)
        {
            var damage = damageInfo.rawDamage;
            var isCrit = false;
            var isArmor = false;
            var backMulti = false;
            // Without a limb there are no crit or armor flags, and the limb name passed on below
            // becomes an empty string.
            if (damageInfo.dam_EnemyDamageLimb != null)
            {
                var dam_EnemyDamageLimb = damageInfo.dam_EnemyDamageLimb;
                // A limb has one m_type, so at most one of isCrit and isArmor is set.
                if (dam_EnemyDamageLimb.m_type == eLimbDamageType.Weakspot)
                {
                    isCrit = true;
                }

                if (dam_EnemyDamageLimb.m_type == eLimbDamageType.Armor)
                {
                    isArmor = true;
                }
            }

            // Both the hit's own flag and the enemy's balancing data must allow the bonus; melee
            // hooks always pass true for the first.
            if (damageInfo.allowDirectionalBonus && damageInfo.Owner.EnemyBalancingData.AllowDamgeBonusFromBehind)
            {
                // For unit vectors the dot is 1 when the hit travels the way the enemy faces, that
                // is from behind, and -1 when it comes head-on.
                var directionalMulti = Vector3.Dot(damageInfo.Owner.Forward, damageInfo.direction);
                // Adding 0.25, clamping to 0..1 and adding 1 gives a multiplier from 1 to 2: dot 1
                // gives 2, dot 0 gives 1.25, and any dot at or below -0.25 gives 1, so the bonus
                // never lowers damage.
                directionalMulti = Mathf.Clamp01(directionalMulti + 0.25f) + 1f;
                damage *= directionalMulti;
                // Only hits the bonus actually raised are flagged: raw 10 at dot 0 becomes 12.5
                // and is flagged, while a multiplier of exactly 1 is not.
                if (damage > damageInfo.rawDamage)
                {
                    backMulti = true;
                }
            }

            // Judged against the health carried in damageInfo: with health 10, damage 12.5 counts
            // as a kill, and so does damage of exactly 10.
            var isKilled = damageInfo.CurrentHealth - damage <= 0;
            var type = damageInfo.source.TryCast<Player.PlayerAgent>();
            var limbName = damageInfo.dam_EnemyDamageLimb != null ? damageInfo.dam_EnemyDamageLimb.name : string.Empty;
            // Rounding to two decimals happens only here, after isKilled was decided from the
            // unrounded damage.
            Entry.EntryPoint.damageDisplay.setDamageInfo(Entry.EntryPoint.damageDisplay.damagerInfoParser((int)damageInfo.Owner.EnemyDataID, limbName, damageInfo.CurrentHealth, damageInfo.HealthMax, isKilled, damageInfo.IsImmortal, isArmor, isCrit, backMulti, System.Math.Round(damage, 2)));
        }

        /// <summary>
        /// A prefix runs before the game's method, so Health is still the pre-hit value; it is kept in
        /// __state for the postfix. Only the prefixes restart the display timer.
        /// </summary>
        [HarmonyPatch(typeof(Dam_EnemyDamageBase), nameof(Dam_EnemyDamageBase.MeleeDamage))]
        [HarmonyPrefix]
        public static void Prefix_MeleeDamage(Dam_EnemyDamageBase __instance, out float __state, float dam,Agent sourceAgent,Vector3 position,Vector3 direction,int limbID = 0,float staggerMulti = 1f,float precisionMulti = 1f,float backstabberMulti = 1f,float sleeperMulti = 1f)
        {
            // C# requires an out parameter to be set on every path, so __state gets 0 before the
            // null check can return.
            __state = __instance == null ? 0f : __instance.Health;
            if (__instance == null) return;
            DamageDisplay.dam_EnemyDamageBase = __instance;

            Dam_EnemyDamageLimb dam_EnemyDamageLimb = null;
            // limbID 0 is treated as no limb, so index 0 of DamageLimbs is never read here.
            if (limbID > 0)
            {
                dam_EnemyDamageLimb = __instance.DamageLimbs[limbID];
            }

            // Melee passes dam without any multiplier and always allows the directional bonus.
            DamageHandler(new(position, direction, sourceAgent, __instance.Owner, __instance.IsImortal, dam, __instance, dam_EnemyDamageLimb, true, __instance.Health, __instance.HealthMax));
            Entry.EntryPoint.damageDisplay.restartTimer();
        }

        /// <summary>
        /// The postfix runs after the original method returns, when Health has already taken the
        /// hit, so it reports the same hit from the prefix's pre-hit health, without restarting the
        /// timer.
        /// </summary>
        [HarmonyPatch(typeof(Dam_EnemyDamageBase), nameof(Dam_EnemyDamageBase.MeleeDamage))]
        [HarmonyPostfix]
        public static void Postfix_MeleeDamage(Dam_EnemyDamageBase __instance, float __state, float dam, Agent sourceAgent, Vector3 position, Vector3 direction, int limbID = 0, float staggerMulti = 1f, float precisionMulti = 1f, float backstabberMulti = 1f, float sleeperMulti = 1f)
        {
            if (__instance == null) return;
            DamageDisplay.dam_EnemyDamageBase = __instance;

            Dam_EnemyDamageLimb dam_EnemyDamageLimb = null;
            if (limbID > 0)
            {
                dam_EnemyDamageLimb = __instance.DamageLimbs[limbID];
            }

            DamageHandler(new(position, direction, sourceAgent, __instance.Owner, __instance.IsImortal, dam, __instance, dam_EnemyDamageLimb, true, __state, __instance.HealthMax));
        }

        [HarmonyPatch(typeof(Dam_EnemyDamageBase), nameof(Dam_EnemyDamageBase.BulletDamage))]
        [HarmonyPrefix]
        public static void Prefix_BulletDamage(Dam_EnemyDamageBase __instance, out float __state, float dam, Agent sourceAgent, Vector3 position, Vector3 direction, Vector3 normal, bool allowDirectionalBonus, int limbID = 0, float staggerMulti = 1f, float precisionMulti = 1f)
        {
            __state = __instance == null ? 0f : __instance.Health;
            if (__instance == null) return;
            DamageDisplay.dam_EnemyDamageBase = __instance;

            Dam_EnemyDamageLimb dam_EnemyDamageLimb = null;
            if (limbID > 0)
            {
                dam_EnemyDamageLimb = __instance.DamageLimbs[limbID];
            }

            // Bullet damage is scaled by precisionMulti before the handler sees it; for example,
            // dam 4 with precisionMulti 2.5 is handled as 10 before any directional bonus.
            DamageHandler(new(position, direction, sourceAgent, __instance.Owner, __instance.IsImortal, dam * precisionMulti, __instance, dam_EnemyDamageLimb, allowDirectionalBonus, __instance.Health, __instance.HealthMax));
            Entry.EntryPoint.damageDisplay.restartTimer();
        }

        [HarmonyPatch(typeof(Dam_EnemyDamageBase), nameof(Dam_EnemyDamageBase.BulletDamage))]
        [HarmonyPostfix]
        public static void Postfix_BulletDamage(Dam_EnemyDamageBase __instance, float __state, float dam, Agent sourceAgent, Vector3 position, Vector3 direction, Vector3 normal, bool allowDirectionalBonus, int limbID, float staggerMulti = 1f, float precisionMulti = 1f)
        {
            if (__instance == null) return;
            DamageDisplay.dam_EnemyDamageBase = __instance;

            Dam_EnemyDamageLimb dam_EnemyDamageLimb = null;
            if (limbID > 0)
            {
                dam_EnemyDamageLimb = __instance.DamageLimbs[limbID];
            }

            DamageHandler(new(position, direction, sourceAgent, __instance.Owner, __instance.IsImortal, dam * precisionMulti, __instance, dam_EnemyDamageLimb, allowDirectionalBonus, __state, __instance.HealthMax));
        }
    }
}
