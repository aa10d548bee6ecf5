/*
 * Overlay that covers a technology's area until that technology's rune aett requirement is met; a
 * canvas group shows or hides it.
 */
using UnityEngine;
using ElleLia.VF.Technology.Data;
using TechnologyNS = ElleLia.VF.Technology.Logic;

namespace ElleLia.VF.Technology.Presentation {
  public class TechnologyBlockerController : MonoBehaviour {
    [SerializeField]
    private TechnologyNS.TechnologyController _technologyController;

    [SerializeField]
    private TechnologyReference _technologyRef;
    
    [SerializeField]
    private CanvasGroup _canvasGroup;

    public void Initialize(TechnologyNS.TechnologiesContainer p_container) {
      // Replaces any inspector-set controller with the one resolved from the reference.
      _technologyController = p_container.GetTechnology(_technologyRef);
    }

    public void ToggleBlocker() {
      bool isAettUnlocked = false;
      // Only the first aett requirement counts; with none, the flag stays false and the blocker
      // stays visible and catches clicks.
      foreach (var requirement in _technologyController.Requirements) {
        if (requirement is TechnologyNS.RuneAettRequirementController aettRequirement) {
          isAettUnlocked = aettRequirement.CheckRequirement();
          break;
        }
      }

      _canvasGroup.alpha = isAettUnlocked ? 0 : 1;
      _canvasGroup.blocksRaycasts = !isAettUnlocked;
    }
  }
}
