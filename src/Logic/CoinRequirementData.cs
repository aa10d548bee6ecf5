/*
 * Serializable requirement data holding a coin amount set in the inspector, read-only at runtime.
 */
using System;
using UnityEngine;
using ElleLia.VF.Technology.Data;

namespace ElleLia.VF.Technology.Logic {
  [Serializable]
  internal class CoinRequirementData : TechnologyRequirementData {
    [SerializeField]
    private int _amount;

    public int Amount {
      get {
        return _amount;
      }
    }
  }
}
