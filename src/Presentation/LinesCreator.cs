/*
 * Holds inspector references for tree lines: a line prefab, the technology buttons object, a point
 * offset from the buttons, and line controllers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElleLia.VF.Technology.Presentation {
  public class LinesCreator : MonoBehaviour {
    [SerializeField]
    private GameObject _linePrefab;

    [SerializeField]
    private GameObject _technolgiesButtons;

    [SerializeField]
    private float _offsetPointFromButton;

    [SerializeField]
    private List<LineToTechnologyController> _lines;
  }
}
