/*
 * An unlocker that keeps a construction blueprint locked from scene setup until its technology is
 * unlocked. The scheme asset creates the controller and hands it the data. Init marks the
 * blueprint as locked in the construction scene manager, and Process removes that lock.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Technology.Data;
using Sirenix.Serialization;
using UnityEngine;

namespace ElleLia.VF.Technology.Logic
{
    internal class ConstructionUnlockerController : TechnologyUnlockController<ConstructionUnlockerData>
    {
        private IConstructionSceneManager _constructionManager;
        
        protected override void OnInit(ISceneContainer p_sceneContainer)
        {
            _constructionManager = p_sceneContainer.GetElement<IConstructionSceneManager>();
            // Locking at Init keeps the blueprint unavailable until Process runs.
            _constructionManager.AddBlueprintToLocked(_data.Blueprint);
        }

        protected override void OnDispose()
        {
        }

        public override void Process()
        {
            _constructionManager.RemoveBlueprintFromLocked(_data.Blueprint);
        }

        protected override string GetFormatted(string p_infoFormat)
        {
            // When no blueprint is set, "NONE" replaces {0}.
            return p_infoFormat.Replace("{0}", _data.Blueprint?.Name ?? "NONE");
        }
    }

    [System.Serializable]
    internal class ConstructionUnlockerData : TechnologyUnlockerData
    {
        [OdinSerialize] private ConstructionBlueprintSO _blueprint;

        public ConstructionBlueprintSO Blueprint => _blueprint;
    }

    [CreateAssetMenu(menuName = "Configs/Technology/Unlockers/Construction Unlocker")]
    internal class ConstructionUnlockerSchemeSO : TechnologyUnlockerSchemeSO<ConstructionUnlockerController, ConstructionUnlockerData>
    {
    }
}
