// Stand-in for the game's types that the plug-in and HUDdleUP use.
using UnityEngine;

namespace RoR2
{
    public enum ItemIndex { }

    public enum EquipmentIndex { None = -1 }

    public class ItemDef : UnityEngine.Object
    {
        public string descriptionToken, pickupToken;
    }

    public static class ItemCatalog
    {
        public static ItemDef[] itemDefs = [];

        public static ItemDef GetItemDef(ItemIndex itemIndex) => itemDefs.ElementAtOrDefault((int)itemIndex);
    }

    public struct EquipmentState
    {
        public static readonly EquipmentState empty = new() { equipmentIndex = EquipmentIndex.None };
        public EquipmentIndex equipmentIndex;
    }

    public class Inventory : MonoBehaviour
    {
        public int accessibleEquipmentSetCount = 1, equipmentSlotCount = 1;
        public EquipmentState nextSetEquipmentState, nextSlotEquipmentState;
        public EquipmentState alternateEquipmentState { get; set; }
    }
}

namespace RoR2.UI
{
    public class TooltipProvider : MonoBehaviour
    {
        public string overrideBodyText;
    }

    public class ItemIcon : MonoBehaviour
    {
        public ItemIndex itemIndex;
        public TooltipProvider tooltipProvider;

        public struct SetItemIndexArgs
        {
            public ItemIndex itemIndex;
        }

        /// <summary>
        /// Only stores the index, after any On hooks have run; the game's method also fills in the
        /// icon's image, stack text and tooltip.
        /// </summary>
        public void SetItemIndex(SetItemIndexArgs args) => On.RoR2.UI.ItemIcon.Run(this, args, (self, args) => self.itemIndex = args.itemIndex);
    }
}
