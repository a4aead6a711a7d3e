// Stand-ins for the hosts, Unity and BepInEx.
namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Unity also gives false for a destroyed object; this stub only checks for null.
        /// </summary>
        public static implicit operator bool(Object exists) => exists != null;
    }

    public class MonoBehaviour : Object { }
}

namespace BepInEx
{
    public class BaseUnityPlugin : UnityEngine.MonoBehaviour { }

    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version) { }
    }

    public class BepInDependency : Attribute
    {
        public enum DependencyFlags { HardDependency }

        public BepInDependency(string guid, DependencyFlags flags) { }
    }
}
