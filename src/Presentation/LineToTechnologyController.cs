/*
 * Connector line on the technology tree, tinted by unlock state. It starts in the locked tint
 * behind its siblings; when any one of its linked technologies is unlocked, it switches to the
 * unlocked tint and moves in front.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TechnologyNS = ElleLia.VF.Technology.Logic;

namespace ElleLia.VF.Technology.Presentation {
  public class LineToTechnologyController : MonoBehaviour {
    [SerializeField]
    private List<TechnologyButtonRef> _technologyButtons;

    [SerializeField]
    private Image _image;

    private TechnologyNS.TechnologyController[] _technologyControllers;

    /// <summary>
    /// Color32 bytes convert to 0–1 floats, so 138 becomes about 0.54.
    /// </summary>
    private readonly Color _lockedColor = new Color32(138, 138, 138, 255);
    private readonly Color _unlockedColor = new Color32(251, 180, 71, 255);

    public void Initialize(TechnologyNS.TechnologiesContainer p_container) {
      _technologyControllers = new TechnologyNS.TechnologyController[_technologyButtons.Count];

      _image.color = _lockedColor;
      // Unity UI draws later siblings over earlier ones, so making the line the first sibling puts
      // it underneath.
      transform.SetAsFirstSibling();

      for (int i = 0; i < _technologyButtons.Count; i++) {
        _technologyControllers[i] = p_container
          .GetTechnology(_technologyButtons[i].TechnologyReference);
        
        _technologyControllers[i].OnUnlocked += TechnologyUnlockedHandler;

        if (_technologyControllers[i].IsUnlocked) {
          // A technology that is already unlocked gets the unlocked look right away; the handler
          // ignores its argument, so null is passed.
          TechnologyUnlockedHandler(null);
        }
      }
    }

    private void OnDestroy() {
      for (int i = 0; i < _technologyButtons.Count; i++) {
        _technologyControllers[i].OnUnlocked -= TechnologyUnlockedHandler;
      }
    }

    private void TechnologyUnlockedHandler(TechnologyNS.TechnologyController _) {
      _image.color = _unlockedColor;
      transform.SetAsLastSibling();
    }
  }
}
