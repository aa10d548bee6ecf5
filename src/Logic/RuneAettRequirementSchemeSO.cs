/*
 * Asset menu entry for rune aett requirements, with all behaviour from the generic base.
 */
using UnityEngine;

namespace ElleLia.VF.Technology.Logic {
  [CreateAssetMenu(menuName = "Configs/Technology/Requirements/Runes Aett")]
  internal class RuneAettRequirementSchemeSO : TechnologyRequirementSchemeSO<RuneAettRequirementController, RuneAettRequirementData> { }
}
