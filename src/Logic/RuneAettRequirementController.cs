/*
 * Requirement met when a rune aett is completed. It resolves that aett's controller from the runes
 * scene manager, and on the first replenish it raises its own OnUnlocked and then a recheck. The
 * text shows the aett scheme's name.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Rune.Data;
using ElleLia.VF.Rune.Logic;

namespace ElleLia.VF.Technology.Logic {
  internal class RuneAettRequirementController : TechnologyRequirementController<RuneAettRequirementData> {
    private AettController _aettController;

    public AettController AettController {
      get {
        return _aettController;
      }
    }

    /// <summary>
    /// Raised at most once, from the first aett replenish after Init.
    /// </summary>
    public event Action OnUnlocked;

    public RuneAettRequirementController() { }

    protected override void OnInit(ISceneContainer p_sceneContainer, TechnologiesContainer p_technologiesContainer) {
      var runesSceneManager = p_sceneContainer.GetElement<IRunesSceneManager>();
      _aettController = runesSceneManager.GetAettController(_data.Scheme);
      _aettController.OnAettReplenish += AettReplenishedHandler;
    }

    protected override void OnDispose() {
      _aettController.OnAettReplenish -= AettReplenishedHandler;
    }

    public override bool CheckRequirement() {
      return _aettController.IsCompleted;
    }

    private void AettReplenishedHandler(AettController _) {
      // Detaching first makes the handler one-shot; OnUnlocked fires before the recheck, so its
      // listeners run first.
      _aettController.OnAettReplenish -= AettReplenishedHandler;

      OnUnlocked?.Invoke();
      PublishNeedToRecheck();
    }

    protected override string GetFormatted(string p_infoFormat) {
      return p_infoFormat.Replace("{0}", _data.Scheme.Name);
    }
  }
}
