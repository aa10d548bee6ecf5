using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Something a container initializes and disposes with itself.
    /// </summary>
    public interface IContainerElement
    {
        void InitializeElement();

        void DisposeElement();
    }

    /// <summary>
    /// Holds its elements in the order they were added; each element is held once.
    /// </summary>
    public class DefaultContainer<T> where T : IContainerElement
    {
        private readonly List<T> _elements = new();

        public virtual bool AddElement(T p_element)
        {
            if (_elements.Contains(p_element))
            {
                return false;
            }

            _elements.Add(p_element);
            return true;
        }

        public void Initialize()
        {
            foreach (var element in _elements.ToArray())
            {
                element.InitializeElement();
            }
        }

        public void Dispose()
        {
            foreach (var element in _elements.ToArray())
            {
                element.DisposeElement();
            }
        }

        public IEnumerable<TElement> GetElements<TElement>() => _elements.OfType<TElement>();
    }

    public interface ISceneContainer
    {
        ProjectContainer Project { get; }

        T GetElement<T>();

        /// <summary>
        /// With p_logIfMissing an element that is not there is logged as an error.
        /// </summary>
        T GetElement<T>(bool p_logIfMissing);
    }

    public interface IObjectContainer
    {
        ISceneContainer Scene { get; }

        T GetElement<T>();
    }

    /// <summary>
    /// Holds logic managers, made by running installers, and finds one by any type it is.
    /// </summary>
    public abstract class ManagersContainer : DefaultContainer<IContainerElement>
    {
        public T GetElement<T>() => GetElements<T>().FirstOrDefault();

        public T GetElement<T>(bool p_logIfMissing)
        {
            var element = GetElement<T>();
            if (element == null && p_logIfMissing)
            {
                Debug.LogError($"{typeof(T).Name} is missing from the container");
            }

            return element;
        }

        /// <summary>
        /// Binds this container and the given objects, runs the installers and adds the managers
        /// they make, in the order they were made.
        /// </summary>
        public void Install(IEnumerable<ScriptableObjectInstaller> p_installers, params object[] p_instances)
        {
            var diContainer = new DiContainer();
            foreach (var contract in GetType().GetInterfaces())
            {
                diContainer.Bind(contract).FromInstance(this);
            }

            foreach (var instance in p_instances)
            {
                diContainer.Bind(instance.GetType()).FromInstance(instance);
            }

            foreach (var installer in p_installers)
            {
                diContainer.Install(installer);
            }

            foreach (var manager in diContainer.ResolveRoots().OfType<IContainerElement>())
            {
                AddElement(manager);
            }
        }
    }

    /// <summary>
    /// An object of the game with managers of its own, such as the player.
    /// </summary>
    public class ObjectContainer : ManagersContainer, IObjectContainer
    {
        public ISceneContainer Scene { get; internal set; }
    }

    public class SceneContainer : ManagersContainer, ISceneContainer
    {
        public SceneContainer(ProjectContainer p_project)
        {
            Project = p_project;
            p_project.Player.Scene = this;
        }

        public ProjectContainer Project { get; }
    }

    /// <summary>
    /// What lives across scenes: the databases and the player.
    /// </summary>
    public class ProjectContainer
    {
        public ProjectContainer(params ScriptableObject[] p_databases)
        {
            Databases = new DatabasesContainer(p_databases);
        }

        public DatabasesContainer Databases { get; }

        public ObjectContainer Player { get; } = new();
    }

    public class DatabasesContainer
    {
        private readonly ScriptableObject[] _databases;

        public DatabasesContainer(ScriptableObject[] p_databases)
        {
            _databases = p_databases;
        }

        public List<T> GetDatabasesOfType<T>() => _databases.OfType<T>().ToList();
    }
}
