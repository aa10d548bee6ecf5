using ElleLia.Core.Architecture.Data;

namespace ElleLia.VF.Technology.Logic
{
    /// <summary>
    /// An element of the technologies container.
    /// </summary>
    public interface ITechnologyContainerElement : IContainerElement
    {
    }
}
