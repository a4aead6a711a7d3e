/*
 * Runs the plug-in's Awake, then prints the tooltip body an item icon has after SetItemIndex and
 * the equipment index each cooldown panel's Update picks for three set and slot counts.
 */
#:project src/HUDdleUPfix.csproj
#:property PublishAot=false
using System.Reflection;
using HUDdleUP.Behaviours;
using RoR2;
using RoR2.UI;

Send(new BriviTo.HUDdleUPfix.HUDdleUPfixPlugin(), "Awake");

ItemCatalog.itemDefs = [new() { descriptionToken = "Heal 8 on every hit.", pickupToken = "Heal on hit." }];
var icon = new ItemIcon { tooltipProvider = new() };
icon.SetItemIndex(new() { itemIndex = 0 });
Console.WriteLine(icon.tooltipProvider.overrideBodyText);

foreach (var (sets, slots) in new[] { (2, 1), (1, 2), (1, 1) })
{
    // Indexes 1, 2 and 3 mark the next-set, next-slot and alternate states, so each printed index
    // tells which one Update read.
    var panel = new EquipmentCooldownPanel { inventory = new() { accessibleEquipmentSetCount = sets, equipmentSlotCount = slots, nextSetEquipmentState = State(1), nextSlotEquipmentState = State(2), alternateEquipmentState = State(3) } };
    Send(panel, "Update");
    Console.WriteLine($"{sets} sets, {slots} slots: {panel.shown}");
}

static EquipmentState State(int index) => new() { equipmentIndex = (EquipmentIndex)index };

// Calls a non-public instance method by name with no arguments, as Unity does with Awake and
// Update; a name that is not found throws.
static void Send(object behaviour, string message) => behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(behaviour, null);
