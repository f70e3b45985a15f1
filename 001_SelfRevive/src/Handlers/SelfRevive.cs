/*
 * Tracks whether the local player may revive themselves, and runs the hold-to-revive interaction.
 * SelfReviveManager holds the shared static state: the local agent, the resource-pack item and
 * InteractionAllowed. That flag is true only when the pack is a MediPack and health is at or below
 * zero. Each manager Update recomputes the flag and raises OnUpdated, which the interaction
 * handler uses to show or hide the prompt. Holding the key runs a timed coroutine that ends in
 * DoReviveSelf, which spends pack charge and restores part of the player's health.
 */
using Il2CppInterop.Runtime.Attributes;
using System;
using System.Collections;
using UnityEngine;
using Player;
using SNetwork;
using BepInEx.Unity.IL2CPP.Utils;

namespace SelfRevive.Handlers
{
    internal static class SelfReviveManager
    {
        public static SelfReviveUpdater selfReviveUpdater;

        public static bool InteractionAllowed { get; private set; } = false;

        public static event Action OnUpdated;

        public static bool IsPlayerDown()
        {
            // A player at exactly zero health counts as down.
            return localPlayerAgent.Damage.Health <= 0f;
        }

        public static void ReviveSelf()
        {
            pSetHealthData data = default;
            // Revive health is one fifth of the maximum; for example, a HealthMax of 25 gives 5.
            data.health.Set((localPlayerAgent.Damage.HealthMax / 5), localPlayerAgent.Damage.HealthMax);

            localPlayerAgent.Damage.OnRevive(data);
        }

        public static void Clear()
        {
            // Clear raises no OnUpdated, so listeners keep their last value until the next Update.
            InteractionAllowed = false;
            backpackItem = null;
        }

        private static bool IsInteractionAllowed()
        {
            // The pack name is compared exactly; a missing pack or any other pack type keeps
            // interaction off, even while down.
            return backpackItem is not null && backpackItem.Instance.PublicName == "MediPack" && IsPlayerDown();
        }

        public static void Update()
        {
            // Without an agent, IsPlayerDown would dereference null, so nothing is recomputed and
            // no event fires.
            if (localPlayerAgent == null) return;
            InteractionAllowed = IsInteractionAllowed();
            OnUpdated?.Invoke();
        }

        public static void SetBackPackItem(BackpackItem backPackItem)
        {
            backpackItem = backPackItem;
            Update();
        }

        public static BackpackItem backpackItem { get; private set; }

        public static LocalPlayerAgent localPlayerAgent { get; set; }

        public static void DoReviveSelf()
        {
            if (PlayerBackpackManager.LocalBackpack is null) return;

            if (!PlayerBackpackManager.LocalBackpack.TryGetBackpackItem(InventorySlot.ResourcePack, out var backpackItem))
                return;

            var ammoInPack = PlayerBackpackManager.GetBackpack(SNet.LocalPlayer).AmmoStorage.GetInventorySlotAmmo(InventorySlot.ResourcePack).AmmoInPack;
            // At 20 or less the item is removed instead of being lowered; for example, 20 removes
            // the pack, while 35 leaves 15. Clear then drops the stale item reference and turns
            // InteractionAllowed off.
            if (ammoInPack <= 20.0f)
            {
                PlayerBackpackManager.RemoveItem(SNet.LocalPlayer, backpackItem.Instance.pItemData);
                ReviveSelf();
                Clear();
                return;
            }

            PlayerBackpackManager.LocalBackpack.AmmoStorage.SetAmmo(AmmoType.ResourcePackRel, ammoInPack - 20.0f);
            ReviveSelf();
            // The player is up again, so InteractionAllowed turns false.
            Update();
        }
    }

    internal sealed class SelfReviveInteractionHandler : MonoBehaviour
    {
        /// <summary>
        /// Mirrors InteractionAllowed as of the last OnUpdated.
        /// </summary>
        private bool _ReviveAllowed;

        /// <summary>
        /// Set by the key press that starts a routine; a key release clears it.
        /// </summary>
        private bool _HoldingKey;

        private static string _RevivePromptMessage = string.Empty;

        private static string _RevivePromptButton = string.Empty;

        private Coroutine _InteractionRoutine;

        public static KeyCode keyCode = KeyCode.H;

        private void Awake()
        {
            // The handler unsubscribes in OnDestroy so the static event does not keep calling a
            // destroyed component.
            SelfReviveManager.OnUpdated += SelfReviveManager_OnUpdated;
        }

        private void OnDestroy()
        {
            SelfReviveManager.OnUpdated -= SelfReviveManager_OnUpdated;
        }

        [HideFromIl2Cpp]
        private static void StartInteraction()
        {
            var layer = GuiManager.InteractionLayer;
            layer.InteractPromptVisible = true;
        }

        [HideFromIl2Cpp]
        private static void StopInteraction()
        {
            var layer = GuiManager.InteractionLayer;
            layer.InteractPromptVisible = false;
        }

        [HideFromIl2Cpp]
        private void StartRoutine()
        {
            // Stopping first ensures at most one interaction coroutine runs.
            StopRoutine();
            _InteractionRoutine = this.StartCoroutine(Interaction(7.0f));
            StartInteraction();
        }

        [HideFromIl2Cpp]
        private void StopRoutine()
        {
            // The prompt is hidden only when a routine reference is held.
            if (_InteractionRoutine != null)
            {
                StopCoroutine(_InteractionRoutine);
                StopInteraction();
            }
        }

        [HideFromIl2Cpp]
        private static void UpdateSelfReviveMessage()
        {
            _RevivePromptMessage = "正在使用医疗包自救";
            // For example, KeyCode.H yields the key text 'H'.
            _RevivePromptButton = $"按住'{keyCode.ToString()}'";
        }

        private static void SetSelfReviveMessage()
        {
            var layer = GuiManager.InteractionLayer;
            layer.InteractPromptVisible = true;
            layer.SetInteractPrompt(_RevivePromptMessage, _RevivePromptButton, ePUIMessageStyle.Default);
        }

        [HideFromIl2Cpp]
        private void SelfReviveManager_OnUpdated()
        {
            _ReviveAllowed = SelfReviveManager.InteractionAllowed;
            if (_ReviveAllowed)
            {
                UpdateSelfReviveMessage();
                SetSelfReviveMessage();
            }
            else
            {
                var layer = GuiManager.InteractionLayer;
                layer.InteractPromptVisible = false;
                // Empty texts clear any leftover prompt.
                layer.SetInteractPrompt("", "", ePUIMessageStyle.Default);
            }
        }

        [HideFromIl2Cpp]
        private IEnumerator Interaction(float interactionTime)
        {
            SetSelfReviveMessage();
            float time = 0f;
            var interruptByOthers = false;
            // The timer shows time divided by 7; for example, at 3.5 s it shows 0.5.
            while (time <= interactionTime)
            {
                // The loop stops early once another change, such as a revive by someone else or a
                // pack removal, turns the flag off.
                if (!SelfReviveManager.InteractionAllowed)
                {
                    interruptByOthers = true;
                    break;
                }
                SetSelfReviveMessage();
                GuiManager.InteractionLayer.SetTimer(time / interactionTime);
                time += Time.deltaTime;
                yield return null;
            }

            // The revive happens only after the full duration has elapsed.
            if (!interruptByOthers)
            {
                SelfReviveManager.DoReviveSelf();
            }
            StopInteraction();
            // Clearing the reference means a later key release does not try to stop a finished
            // coroutine.
            _InteractionRoutine = null;
        }

        public void Update()
        {
            // A new press starts a routine only while revive is allowed and no earlier press is
            // being held.
            if (_ReviveAllowed && !_HoldingKey)
            {
                if (Input.GetKeyDown(keyCode))
                {
                    StartRoutine();
                    _HoldingKey = true;
                }
            }
            else
            {
                // Releasing the key mid-way cancels the routine, and with it the revive.
                if (Input.GetKeyUp(keyCode))
                {
                    StopRoutine();
                    _HoldingKey = false;
                }
            }
        }
    }
}
