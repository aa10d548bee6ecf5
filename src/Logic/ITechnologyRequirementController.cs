/*
 * Requirement check that is initialized with the scene and the technologies container; it raises
 * OnNeedToRecheck, passing itself, when CheckRequirement should be called again.
 */
using ElleLia.Core.Architecture.Data;
using System;

namespace ElleLia.VF.Technology.Logic
{
    public interface ITechnologyRequirementController
    {
        event Action<ITechnologyRequirementController> OnNeedToRecheck;

        void Init(ISceneContainer p_sceneContainer, TechnologiesContainer p_technologiesContainer);
        void Dispose();

        bool CheckRequirement();

        void Process();

        string GetFormattedInfo();
    }
}
