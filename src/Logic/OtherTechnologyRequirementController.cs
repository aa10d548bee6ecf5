/*
 * Requirement met once another technology, found by GUID through the technologies container, is
 * unlocked. It publishes a recheck on that unlock and puts the technology's name into its text.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Technology.Data;

namespace ElleLia.VF.Technology.Logic {
  internal class OtherTechnologyRequirementController : TechnologyRequirementController<OtherTechnologyRequirementData> {
    private TechnologyController _requiredTechnology;

    public OtherTechnologyRequirementController() { }

    protected override void OnInit(ISceneContainer p_sceneContainer, TechnologiesContainer p_technologiesContainer) {
      // GetTechnology returns null for an unknown GUID, so the GUID must name a registered
      // technology before Init runs.
      _requiredTechnology = p_technologiesContainer.GetTechnology(_data.TechnologyGuid);
      _requiredTechnology.OnUnlocked += OnRequiredTechnologyUnlocked;
    }

    protected override void OnDispose() {
      _requiredTechnology.OnUnlocked -= OnRequiredTechnologyUnlocked;
    }

    public override bool CheckRequirement() {
      return _requiredTechnology.IsUnlocked;
    }

    private void OnRequiredTechnologyUnlocked(TechnologyController _) {
      // The handler detaches itself, so only the first unlock publishes a recheck; the later
      // removal in OnDispose then has no effect.
      _requiredTechnology.OnUnlocked -= OnRequiredTechnologyUnlocked;

      PublishNeedToRecheck();
    }

    protected override string GetFormatted(string p_infoFormat) {
      return p_infoFormat.Replace("{0}", _requiredTechnology.Data.Name);
    }
  }
}
