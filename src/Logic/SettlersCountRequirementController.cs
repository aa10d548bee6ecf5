/*
 * Requirement met while the number of alive settlers reaches the configured count; it asks for a
 * recheck on every alive-list update until OnDispose.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Settlement.Logic;

namespace ElleLia.VF.Technology.Logic {
  internal class SettlersCountRequirementController : TechnologyRequirementController<SettlersCountRequirementData> {
    private ISettlersSceneManager _settlersSceneManager;

    public int RequiredCount {
      get {
        return _data.Count;
      }
    }

    public int CurrentCount {
      get {
        return _settlersSceneManager.AliveSettlers.Count;
      }
    }

    public SettlersCountRequirementController() { }

    protected override void OnInit(
      ISceneContainer p_sceneContainer,
      TechnologiesContainer p_technologiesContainer) {

      _settlersSceneManager = p_sceneContainer.GetElement<ISettlersSceneManager>();
      // Unlike the technology and aett requirements, this handler stays attached, so each list
      // update publishes a recheck.
      _settlersSceneManager.OnAliveSettlersListUpdate += SettlersListUpdatedHandler;
    }

    protected override void OnDispose() {
      _settlersSceneManager.OnAliveSettlersListUpdate -= SettlersListUpdatedHandler;
    }

    public override bool CheckRequirement() {
      // Count 5 with 5 alive settlers passes; with 4 alive it fails.
      return _settlersSceneManager.AliveSettlers.Count >= _data.Count;
    }

    private void SettlersListUpdatedHandler() {
      PublishNeedToRecheck();
    }

    protected override string GetFormatted(string p_infoFormat) {
      // Only the required count is written into the text; CurrentCount is exposed separately.
      return p_infoFormat.Replace("{0}", _data.Count.ToString());
    }
  }
}
