/*
 * Serializable requirement data naming another technology through a reference created up front, so
 * the field is not null even before the inspector sets it.
 */
using System;
using UnityEngine;
using ElleLia.VF.Technology.Data;

namespace ElleLia.VF.Technology.Logic {
  [Serializable]
  internal class OtherTechnologyRequirementData : TechnologyRequirementData {
    [SerializeField]
    private TechnologyReference _ref = new TechnologyReference();

    internal Guid TechnologyGuid {
      get {
        return _ref.TechnologyGuid;
      }
    }
  }
}
