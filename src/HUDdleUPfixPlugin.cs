/*
 * Extends the HUDdleUP mod by looking up its members through reflection when the plugin loads, and
 * installs each of two hooks only if the members it needs exist. One hook runs after
 * ItemIcon.SetItemIndex and, when HUDdleUP's FullerItemDescriptions setting is on, replaces the
 * tooltip body with HUDdleUP's combined description. The other rewrites
 * EquipmentCooldownPanel.Update so that the first read of Inventory.alternateEquipmentState comes
 * from a helper that picks the next set's or next slot's state instead.
 */
using BepInEx;
using System;
using System.Reflection;
using MonoMod.RuntimeDetour;
using MonoMod.Cil;
using Mono.Cecil.Cil;
using RoR2;
using RoR2.UI;
using UnityEngine;
using HUDP = HUDdleUP.Plugin;
using HUDfd = HUDdleUP.Patches.FullerDescriptions;

namespace BriviTo.HUDdleUPfix
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    [BepInDependency(HUDdleUPGuid, BepInDependency.DependencyFlags.HardDependency)]

    public sealed class HUDdleUPfixPlugin : BaseUnityPlugin
    {
        public const string PluginGuid = "BriviTo.HUDdleUPfix";
        public const string PluginName = "HUDdleUPfix";
        public const string PluginVersion = "1.0.0";
        private const string HUDdleUPGuid = "itsschwer.HUDdleUP";

        private void Awake()
        {
            // SetItemIndex calls all three members directly, so the hook is installed only when
            // every one of them resolves.
            if ((Find("HUDdleUP.Plugin", "get_Config") != null) && (Find("HUDdleUP.Config", "get_FullerItemDescriptions") != null) && (Find("HUDdleUP.Patches.FullerDescriptions", "GetCombinedDescription") != null))
            {
                On.RoR2.UI.ItemIcon.SetItemIndex_SetItemIndexArgs += SetItemIndex;
            }

            MethodInfo update = Find("HUDdleUP.Behaviours.EquipmentCooldownPanel", "Update");
            if (update != null) _ = new ILHook(update, CooldownTracksShownEquipment);
        }

        private static MethodInfo Find(string type, string method)
        {
            // The assembly-qualified name limits the lookup to the HUDdleUP assembly, and an
            // unknown type gives null instead of throwing.
            return Type.GetType(type + ", HUDdleUP")?.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }

        private static void SetItemIndex(On.RoR2.UI.ItemIcon.orig_SetItemIndex_SetItemIndexArgs orig, RoR2.UI.ItemIcon self, RoR2.UI.ItemIcon.SetItemIndexArgs args)
        {
            // The original runs first so that the override is written after the icon has set up
            // its own tooltip.
            orig(self, args);

            if (!HUDP.Config.FullerItemDescriptions || !self.tooltipProvider) return;

            ItemDef item = ItemCatalog.GetItemDef(self.itemIndex);
            if (item) self.tooltipProvider.overrideBodyText = HUDfd.GetCombinedDescription(item.descriptionToken, item.pickupToken);
        }

        private static void CooldownTracksShownEquipment(ILContext il)
        {
            var cursor = new ILCursor(il);
            // Only the first matching call is replaced; without a match, Update is left unchanged.
            if (!cursor.TryGotoNext(x => x.MatchCallOrCallvirt<Inventory>("get_alternateEquipmentState"))) return;

            // The Inventory is already on the stack, so it becomes the delegate's argument and the
            // stack stays balanced.
            cursor.Remove();
            cursor.EmitDelegate<Func<Inventory, EquipmentState>>(AlternateEquipmentState);
        }

        private static EquipmentState AlternateEquipmentState(Inventory inventory)
        {
            // With two accessible equipment sets, the next set's state wins even if there are
            // several slots.
            if (inventory.accessibleEquipmentSetCount > 1)
            {
                return inventory.nextSetEquipmentState;
            }
            if (inventory.equipmentSlotCount > 1)
            {
                return inventory.nextSlotEquipmentState;
            }
            return EquipmentState.empty;
        }
    }
}
