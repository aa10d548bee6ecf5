/*
 * Container of technology elements that also indexes each added technology controller by its data
 * GUID, so requirements and UI can fetch a technology by GUID or by reference.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Technology.Data;
using UnityEngine;

namespace ElleLia.VF.Technology.Logic {
  public class TechnologiesContainer : DefaultContainer<ITechnologyContainerElement> {
    private readonly Dictionary<Guid, TechnologyController> _technologiesLookup;

    public Dictionary<Guid, TechnologyController> TechnologiesLookup {
      get {
        return _technologiesLookup;
      }
    }

    internal TechnologiesContainer() {
      // 128 is only the starting capacity; the dictionary grows past it.
      _technologiesLookup = new Dictionary<Guid, TechnologyController>(128);
    }

    public override bool AddElement(ITechnologyContainerElement p_element) {
      // Only elements the base container accepts are indexed, and only TechnologyController ones;
      // Dictionary.Add throws on a duplicate GUID.
      if (!base.AddElement(p_element)) {
        return false;
      }

      if (p_element is TechnologyController technologyController) {
        _technologiesLookup.Add(technologyController.Data.Guid, technologyController);
      }

      return true;
    }

    public TechnologyController GetTechnology(Guid p_technologyGuid) {
      if (_technologiesLookup.TryGetValue(p_technologyGuid, out var technology)) {
        return technology;
      }

      // An unknown GUID logs an error and yields null.
      Debug.LogError($"Technology with guid {p_technologyGuid} does not exist!");
      return null;
    }

    public TechnologyController GetTechnology(TechnologyReference p_technologyRef) {
      return GetTechnology(p_technologyRef.TechnologyGuid);
    }
  }
}
