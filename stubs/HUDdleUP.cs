// Stand-in for the HUDdleUP mod.
using RoR2;

namespace HUDdleUP
{
    public static class Plugin
    {
        public static Config Config { get; } = new();
    }

    public class Config
    {
        public bool FullerItemDescriptions { get; set; } = true;
    }
}

namespace HUDdleUP.Patches
{
    public static class FullerDescriptions
    {
        public static string GetCombinedDescription(string descriptionToken, string pickupToken) => pickupToken + "\n" + descriptionToken;
    }
}

namespace HUDdleUP.Behaviours
{
    public class EquipmentCooldownPanel : UnityEngine.MonoBehaviour
    {
        public Inventory inventory;
        public EquipmentIndex shown;

        private void Update() => shown = inventory.alternateEquipmentState.equipmentIndex;
    }
}
