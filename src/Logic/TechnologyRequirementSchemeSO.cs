/*
 * Scheme assets that create requirement controllers. The non-generic base lets
 * TechnologyController call CreateController without knowing the concrete types. The generic
 * subclass casts the data to its own data type, copies the scheme's DescFormat onto it, and hands
 * it to a fresh controller.
 */
using System;
using ElleLia.VF.Technology.Data;
using Sirenix.OdinInspector;
using UnityEngine;

namespace ElleLia.VF.Technology.Logic
{
    public abstract class TechnologyRequirementSchemeSO : SerializedScriptableObject
    {
        [SerializeField] protected DescFormat DescFormat;
        internal abstract ITechnologyRequirementController CreateController(TechnologyRequirementData p_data);

        public string Name => name.Replace("SO", "").Replace("_", " ");
    }

    public abstract class TechnologyRequirementSchemeSO<TController, TData> : TechnologyRequirementSchemeSO
        where TController : TechnologyRequirementController<TData>, new()
        where TData : TechnologyRequirementData, new()
    {
        /// <summary>
        /// Passing data of another requirement type makes the cast throw InvalidCastException.
        /// </summary>
        internal sealed override ITechnologyRequirementController CreateController(TechnologyRequirementData p_data) => CreateController((TData)p_data);

        private TechnologyRequirementController<TData> CreateController(TData p_data)
        {
            var controller = CreateController();
            p_data.DescFormat = DescFormat;
            controller.AssignData(p_data);
            return controller;
        }

        protected virtual TController CreateController() => new();
    }
}
