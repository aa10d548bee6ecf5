// Stand-in for Zenject, a small working dependency injection container: installers bind contracts
// to types or instances; once installing is done, ResolveRoots creates the non-lazy bindings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    public abstract class ScriptableObjectInstaller : ScriptableObject
    {
        public DiContainer Container { get; internal set; }

        public abstract void InstallBindings();
    }

    public class DiContainer
    {
        private readonly List<Binder> _bindings = new();
        private readonly List<object> _created = new();

        public Binder Bind<TContract>() => Bind(typeof(TContract));

        public Binder Bind(Type p_contract)
        {
            var binder = new Binder(p_contract);
            _bindings.Add(binder);
            return binder;
        }

        public void Install(ScriptableObjectInstaller p_installer)
        {
            p_installer.Container = this;
            p_installer.InstallBindings();
        }

        /// <summary>
        /// Creates every non-lazy binding and returns all the objects made, in the order they were
        /// made.
        /// </summary>
        public List<object> ResolveRoots()
        {
            foreach (var binder in _bindings.Where(p_binder => p_binder.IsNonLazy).ToArray())
            {
                Resolve(binder);
            }

            return _created;
        }

        private object Resolve(Binder p_binder)
        {
            return p_binder.Instance ??= Create(p_binder.ConcreteType, p_binder.Arguments.ToList());
        }

        /// <summary>
        /// Uses the longest constructor, public or not; each parameter takes a matching
        /// WithArguments value first, else the binding of its type.
        /// </summary>
        private object Create(Type p_type, List<object> p_arguments)
        {
            var constructor = p_type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .OrderByDescending(p_constructor => p_constructor.GetParameters().Length).First();
            var values = constructor.GetParameters().Select(p_parameter =>
            {
                var argument = p_arguments.FirstOrDefault(p_parameter.ParameterType.IsInstanceOfType);
                if (argument != null)
                {
                    p_arguments.Remove(argument);
                    return argument;
                }

                var binder = _bindings.FirstOrDefault(p_binder => p_binder.Contract == p_parameter.ParameterType)
                    ?? throw new InvalidOperationException($"Unable to resolve {p_parameter.ParameterType} for {p_type}");
                return Resolve(binder);
            }).ToArray();

            var instance = constructor.Invoke(values);
            _created.Add(instance);
            return instance;
        }
    }

    public class Binder
    {
        internal readonly Type Contract;
        internal Type ConcreteType;
        internal object Instance;
        internal object[] Arguments = Array.Empty<object>();
        internal bool IsNonLazy;

        internal Binder(Type p_contract)
        {
            Contract = p_contract;
            ConcreteType = p_contract;
        }

        public Binder To<TConcrete>()
        {
            ConcreteType = typeof(TConcrete);
            return this;
        }

        public Binder FromInstance(object p_instance)
        {
            Instance = p_instance;
            return this;
        }

        /// <summary>
        /// Every binding here makes one shared instance.
        /// </summary>
        public Binder AsSingle() => this;

        public Binder WithArguments(params object[] p_arguments)
        {
            Arguments = p_arguments;
            return this;
        }

        public void NonLazy() => IsNonLazy = true;
    }
}
