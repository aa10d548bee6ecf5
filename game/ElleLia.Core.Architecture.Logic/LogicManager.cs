using ElleLia.Core.Architecture.Data;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// A manager that lives in a container (the scene or an object such as the player).
    /// </summary>
    public interface ILogicManager<out T> : IContainerElement
    {
        T Container { get; }
    }

    public abstract class LogicManager<T>
    {
        protected LogicManager(T p_container)
        {
            Container = p_container;
        }

        public T Container { get; }
    }
}
