/*
 * Follows the same lock-until-unlocked flow as the construction unlocker, but for a stage element
 * blueprint. Init adds the blueprint to the construction scene manager's locked set, Process
 * removes it, and the description's {0} becomes the blueprint name.
 */
using System;
using System.Collections;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Technology.Data;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace ElleLia.VF.Technology.Logic
{
    internal class ConstructionUpgradeUnlockerController : TechnologyUnlockController<ConstructionUpgradeUnlockerData>
    {
        private IConstructionSceneManager _constructionManager;

        protected override void OnInit(ISceneContainer p_sceneContainer)
        {
            _constructionManager = p_sceneContainer.GetElement<IConstructionSceneManager>();
            // The base Init guard runs this only once per controller, so each created controller
            // locks its blueprint once.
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
            // With no blueprint set, {0} becomes "NONE".
            return p_infoFormat.Replace("{0}", _data.Blueprint?.Name ?? "NONE");
        }
    }

    [Serializable]
    internal class ConstructionUpgradeUnlockerData : TechnologyUnlockerData
    {
        [SerializeField]
        public StageElementBlueprintSO _blueprint;

        /// <summary>
        /// Read-only view of the serialized field, which is itself also public.
        /// </summary>
        public StageElementBlueprintSO Blueprint => _blueprint;

        private IEnumerable Editor_GetUpgradesDropdown()
        {
            return null;
        }
    }

    [CreateAssetMenu(menuName = "Configs/Technology/Unlockers/Construction Upgrade Unlocker")]
    internal class ConstructionUpgradeUnlockerSchemeSO : TechnologyUnlockerSchemeSO<ConstructionUpgradeUnlockerController, ConstructionUpgradeUnlockerData>
    {
    }
}
