/*
 * Asset menu entry for settler count requirements; all behaviour comes from the generic base.
 */
using UnityEngine;

namespace ElleLia.VF.Technology.Logic {
  [CreateAssetMenu(menuName = "Configs/Technology/Requirements/Settlers Count")]
  internal class SettlersCountRequirementSchemeSO : TechnologyRequirementSchemeSO<SettlersCountRequirementController, SettlersCountRequirementData> { }
}
