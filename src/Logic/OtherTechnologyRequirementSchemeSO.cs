/*
 * Asset menu entry for technology-on-technology requirements; all behaviour comes from the generic
 * base.
 */
using UnityEngine;

namespace ElleLia.VF.Technology.Logic {
  [CreateAssetMenu(menuName = "Configs/Technology/Requirements/Technology")]
  internal class OtherTechnologyRequirementSchemeSO : TechnologyRequirementSchemeSO<OtherTechnologyRequirementController, OtherTechnologyRequirementData> { }
}
