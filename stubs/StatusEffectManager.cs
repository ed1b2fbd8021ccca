// A small working replacement for StatusEffectManager, outside code that no registry serves: it
// loads the plug-in's status effects from the embedded asset bundle and hands them to the game.
using System.Reflection;
using ItemManager;

namespace StatusEffectManager
{
    public class CustomSE
    {
        // The game's status effects, each found by its name.
        public static readonly List<CustomSE> RegisteredEffects = new List<CustomSE>();

        public readonly UnityEngine.Object Effect;

        public CustomSE(string assetBundleName, string customEffectName, string folderName = "assets")
        {
            Effect = PrefabManager.LoadAssetBundle(Assembly.GetCallingAssembly(), assetBundleName, folderName).LoadAsset<UnityEngine.Object>(customEffectName);
            RegisteredEffects.Add(this);
        }
    }
}
