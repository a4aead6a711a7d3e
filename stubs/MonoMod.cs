// Stand-in for MonoMod's hooks, done with Harmony.
using System.Reflection;
using HarmonyLib;
using MonoMod.Cil;
using Icon = RoR2.UI.ItemIcon;

namespace MonoMod.RuntimeDetour
{
    public class ILHook
    {
        private static readonly Dictionary<MethodBase, Action<ILContext>> manipulators = [];

        public ILHook(MethodBase method, Action<ILContext> manipulator)
        {
            // Keyed by method, so after a second ILHook on a method every transpiler runs only the
            // last manipulator, whereas MonoMod applies each ILHook's own.
            manipulators[method] = manipulator;
            new Harmony(method.ToString()).Patch(method, transpiler: new HarmonyMethod(Transpiler));
        }

        private static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> instructions, MethodBase original)
        {
            var il = new ILContext(instructions);
            manipulators[original](il);
            return il.InstructionEnumeration();
        }
    }
}

namespace MonoMod.Cil
{
    public class ILContext(IEnumerable<CodeInstruction> instructions) : CodeMatcher(instructions) { }

    public class ILCursor(ILContext context)
    {
        public bool TryGotoNext(Func<CodeInstruction, bool> predicate) => context.MatchStartForward(new CodeMatch(predicate)).IsValid;

        public void Remove() => context.RemoveInstruction();

        public void EmitDelegate<T>(T callback) where T : Delegate => context.InsertAndAdvance(CodeInstruction.CallClosure(callback));
    }

    public static class ILPatternMatchingExt
    {
        /// <summary>
        /// Finds only a public method and throws on an overloaded name; MonoMod's matcher compares
        /// declaring type and name, so it matches those too.
        /// </summary>
        public static bool MatchCallOrCallvirt<T>(this CodeInstruction instruction, string name) => instruction.Calls(typeof(T).GetMethod(name));
    }
}

namespace On.RoR2.UI
{
    public static class ItemIcon
    {
        public delegate void orig_SetItemIndex_SetItemIndexArgs(Icon self, Icon.SetItemIndexArgs args);

        public static event Action<orig_SetItemIndex_SetItemIndexArgs, Icon, Icon.SetItemIndexArgs> SetItemIndex_SetItemIndexArgs;

        internal static void Run(Icon self, Icon.SetItemIndexArgs args, orig_SetItemIndex_SetItemIndexArgs orig)
        {
            foreach (Action<orig_SetItemIndex_SetItemIndexArgs, Icon, Icon.SetItemIndexArgs> hook in SetItemIndex_SetItemIndexArgs?.GetInvocationList() ?? [])
            {
                var inner = orig;
                orig = (self, args) => hook(inner, self, args);
            }
            orig(self, args);
        }
    }
}
