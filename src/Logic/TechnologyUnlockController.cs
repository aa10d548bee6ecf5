/*
 * Base for unlocker controllers. The scheme assigns the data, Init calls OnInit once per instance,
 * and GetFormattedInfo passes the data's description format to the subclass's GetFormatted.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Technology.Data;

namespace ElleLia.VF.Technology.Logic
{
    public abstract class TechnologyUnlockController<TData> : ITechnologyUnlockController where TData : TechnologyUnlockerData
    {
        private bool _initialized;
        protected TData _data;

        protected abstract void OnInit(ISceneContainer p_sceneContainer);
        protected abstract void OnDispose();

        internal void AssignData(TData p_data)
        {
            _data = p_data;
        }

        public void Init(ISceneContainer p_sceneContainer)
        {
            // Repeat calls return early, so the scene lookups and locking in OnInit happen only
            // once.
            if (_initialized) return;
            OnInit(p_sceneContainer);
            _initialized = true;
        }

        public void Dispose()
        {
            OnDispose();
        }


        public string GetFormattedInfo()
        {
            // The scheme sets DescFormat when it creates the controller, so the data must come
            // through a scheme.
            return GetFormatted(_data.DescFormat.DescInfoFormat);
        }

        protected abstract string GetFormatted(string p_infoFormat);

        public virtual void Process() { }
    }
}
