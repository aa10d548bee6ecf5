/*
 * Serializable requirement data holding the rune aett scheme asset whose controller the
 * requirement watches and whose name it displays.
 */
using System;
using UnityEngine;
using ElleLia.VF.Technology.Data;
using ElleLia.VF.Rune.Data;

namespace ElleLia.VF.Technology.Logic {

  [Serializable]
  internal class RuneAettRequirementData : TechnologyRequirementData {
    [SerializeField]
    private RunesAettSchemeSO _scheme;

    public RunesAettSchemeSO Scheme {
      get {
        return _scheme;
      }
    }
  }
}
