/*
 * Base for technology requirements. Data is assigned first, then Init runs the subclass setup
 * once. CheckRequirement answers whether the requirement holds, and subclasses call
 * PublishNeedToRecheck so that listeners re-evaluate.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Technology.Data;

namespace ElleLia.VF.Technology.Logic {
  public abstract class TechnologyRequirementController<TData> :
    ITechnologyRequirementController
    where TData : TechnologyRequirementData {

    private bool _initialized;

    public event Action<ITechnologyRequirementController> OnNeedToRecheck;

    protected TData _data;

    protected abstract void OnInit(
      ISceneContainer p_sceneContainer,
      TechnologiesContainer p_technologiesContainer);

    protected abstract void OnDispose();

    public abstract bool CheckRequirement();

    /// <summary>
    /// This must come before Init and GetFormattedInfo, since both read the data.
    /// </summary>
    internal void AssignData(TData p_data) {
      _data = p_data;
    }

    public void Init(
      ISceneContainer p_sceneContainer,
      TechnologiesContainer p_technologiesContainer) {
      
      // Repeated Init calls do nothing; Dispose does not clear the flag, so Init after Dispose
      // also does nothing.
      if (_initialized) {
        return;
      }

      OnInit(p_sceneContainer, p_technologiesContainer);

      _initialized = true;
    }

    public void Dispose() {
      OnDispose();
    }

    public string GetFormattedInfo() {
      return GetFormatted(_data.DescFormat.DescInfoFormat);
    }

    protected abstract string GetFormatted(string p_infoFormat);

    /// <summary>
    /// This is a no-op by default; the coin requirement overrides it to spend coins.
    /// </summary>
    public virtual void Process() { }

    protected void PublishNeedToRecheck() {
      OnNeedToRecheck?.Invoke(this);
    }
  }
}
