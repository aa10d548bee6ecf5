/*
 * Collects the technology buttons and connector lines under this object in Awake, so the arrays
 * stay null until Awake runs.
 */
using UnityEngine;

namespace ElleLia.VF.Technology.Presentation {
  public class TechnologyPanelListRef : MonoBehaviour {
    private TechnologyButtonRef[] _technologiesButtons;
    private LineToTechnologyController[] _lines;

    internal TechnologyButtonRef[] TechnologiesButtons {
      get {
        return _technologiesButtons;
      }
    }

    internal LineToTechnologyController[] Lines {
      get {
        return _lines;
      }
    }

    private void Awake() {
      // Without includeInactive, components on inactive children are skipped.
      _technologiesButtons = GetComponentsInChildren<TechnologyButtonRef>();
      _lines = GetComponentsInChildren<LineToTechnologyController>();
    }
  }
}
