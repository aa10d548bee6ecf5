/*
 * An unlocker that keeps a crafting blueprint locked in the crafting scene manager from Init until
 * Process runs when its technology unlocks. Its description names the item that the blueprint
 * crafts.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Crafting.Data;
using ElleLia.VF.Crafting.Logic;
using ElleLia.VF.Technology.Data;
using Sirenix.Serialization;
using UnityEngine;

namespace ElleLia.VF.Technology.Logic
{
    internal class CraftingUnlockerController : TechnologyUnlockController<CraftingUnlockerData>
    {
        private ICraftingSceneManager _craftingSceneManager;
        
        
        protected override void OnInit(ISceneContainer p_sceneContainer)
        {
            _craftingSceneManager = p_sceneContainer.GetElement<ICraftingSceneManager>();
            // Locking at Init keeps the blueprint unavailable until this technology unlocks.
            _craftingSceneManager.AddBlueprintToLocked(_data.Blueprint);
        }

        protected override void OnDispose()
        {
        }

        public override void Process()
        {
            _craftingSceneManager.RemoveBlueprintFromLocked(_data.Blueprint);
        }
        
        protected override string GetFormatted(string p_infoFormat)
        {
            // The null check covers only the blueprint itself, so a set blueprint must also have
            // its production scheme and item scheme set. A missing blueprint gives "NONE".
            return p_infoFormat.Replace("{0}", _data.Blueprint?.CraftedItemProductionScheme.ItemScheme.ElementName ?? "NONE");
        }
    }

    [System.Serializable]
    internal class CraftingUnlockerData : TechnologyUnlockerData
    {
        [SerializeField] private CraftingBlueprintSO _blueprint;
        
        public CraftingBlueprintSO Blueprint => _blueprint;
    }

    [CreateAssetMenu(menuName = "Configs/Technology/Unlockers/Crafting Unlocker")]
    internal class CraftingUnlockerSchemeSO : TechnologyUnlockerSchemeSO<CraftingUnlockerController, CraftingUnlockerData>
    {
    }
}
