/*
 * Generic Odin-serialized asset that stores scheme data and pairs it with per-call data, handing
 * both to a controller factory that each subclass defines.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace ElleLia.VF.Technology.Logic {
  internal abstract class ControllerScheme<TScheme, TController, TData> : SerializedScriptableObject {
    [OdinSerialize]
    private TScheme _schemeData;

    protected abstract TController CreateController(TScheme p_scheme, TData p_data);

    internal TController CreateController(TData p_data) {
      return CreateController(_schemeData, p_data);
    }
  }
}
