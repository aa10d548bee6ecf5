/*
 * Base class for unlock effects bound to one data type: AssignData attaches the data, Init runs
 * the subclass setup once, and Process is an optional hook that subclasses may override.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Technology.Logic;
using Sirenix.OdinInspector;
using UnityEngine.Localization;

namespace ElleLia.VF.Technology.Data
{
    internal abstract class TechnologyUnlockController<TData> : ITechnologyUnlockController where TData : TechnologyUnlockerData
    {
        private bool _initialized;
        protected TData _data;

        internal void AssignData(TData p_data) => _data = p_data;

        public void Init(ISceneContainer p_sceneContainer)
        {
            // _initialized is set only after OnInit returns, so a repeated Init call is skipped,
            // while an OnInit that throws is run again on the next call.
            if (_initialized)
            {
                return;
            }

            OnInit(p_sceneContainer);
            _initialized = true;
        }

        protected abstract void OnInit(ISceneContainer p_sceneContainer);

        public virtual void Process()
        {
        }
    }

    [System.Serializable]
    public abstract class TechnologyUnlockerData
    {
        public DescFormat DescFormat { get; set; }
    }

    internal interface ITechnologyUnlockController
    {
        void Init(ISceneContainer p_sceneContainer);

        void Process();
    }
}
