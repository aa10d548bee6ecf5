/*
 * Serializable requirement data holding the settler count set in the inspector, read-only at
 * runtime.
 */
using System;
using UnityEngine;
using ElleLia.VF.Technology.Data;

namespace ElleLia.VF.Technology.Logic {
  [Serializable]
  internal class SettlersCountRequirementData : TechnologyRequirementData {
    [SerializeField]
    private int _count;

    public int Count {
      get {
        return _count;
      }
    }
  }
}
