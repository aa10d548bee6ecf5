/*
 * Achievement that unlocks once every technology in the technology scene manager's container is
 * unlocked, checked again each time any technology raises OnUnlocked.
 */
using System.Linq;
using ElleLia.VF.Achievements.Logic;

namespace ElleLia.VF.Technology.Logic {
  public class UnlockALlTechnologiesAchievementController : AchievementController {
    private TechnologySceneManager _technologySceneManager;

    public UnlockALlTechnologiesAchievementController(
      AchievementControllerArgs p_args) : base(p_args) { }

    public override void Initialize() {
      // This must run before AttachEvents, which reads this manager.
      _technologySceneManager = Container.GetElement<TechnologySceneManager>();
    }

    public override void Dispose() { }

    public override void AttachEvents() {
      foreach (var technology in _technologySceneManager.TechnologiesContainer.GetElements<TechnologyController>()) {
        // Removing before adding keeps one subscription per technology even if AttachEvents runs
        // twice.
        technology.OnUnlocked -= TechnologyUnlockedHandler;
        technology.OnUnlocked += TechnologyUnlockedHandler;
      }
    }

    public override void DetachEvents() {
      foreach (var technology in _technologySceneManager.TechnologiesContainer.GetElements<TechnologyController>()) {
        technology.OnUnlocked -= TechnologyUnlockedHandler;
      }
    }

    private void TechnologyUnlockedHandler(TechnologyController p_controller) {
      // Every technology is scanned on each unlock: with 10 technologies and 9 unlocked, only the
      // tenth unlock calls Unlock.
      if (
        _technologySceneManager
          .TechnologiesContainer
          .GetElements<TechnologyController>()
          .All(controller => controller.IsUnlocked)
      ) {
        Unlock();
      }
    }
  }
}
