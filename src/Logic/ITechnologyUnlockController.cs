/*
 * Public unlock-effect contract that adds a Dispose step and a formatted description to Init and
 * Process.
 */
using ElleLia.Core.Architecture.Data;

namespace ElleLia.VF.Technology.Logic
{
    public interface ITechnologyUnlockController
    {
        void Init(ISceneContainer p_sceneContainer);

        void Dispose();

        void Process();

        string GetFormattedInfo();
    }
}
