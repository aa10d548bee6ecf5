/*
 * Asset for the all-technologies achievement; its factory method passes the given arguments
 * straight to a new achievement controller.
 */
using ElleLia.VF.Achievements.Data;
using ElleLia.VF.Achievements.Logic;
using UnityEngine;

namespace ElleLia.VF.Technology.Logic {
  [CreateAssetMenu(menuName = "Schemes/Technologies/Unlock All Technologies Constructions Achievement")]
  public class UnlockAllTechnologiesAchievementsSchemeSO : AchievementSchemeSO {
    protected override AchievementController OnCreateController(AchievementControllerArgs p_args) {
      return new UnlockALlTechnologiesAchievementController(p_args);
    }
  }
}
