/*
 * Scene logic manager contract whose only addition is access to the TechnologiesContainer.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Technology.Logic
{
    public interface ITechnologyManager : ILogicManager<ISceneContainer>
    {
        TechnologiesContainer TechnologiesContainer { get; }
    }
}
