/*
 * Unlocker scheme assets that mirror the requirement schemes. The base exposes an untyped
 * CreateController and a display name. The generic subclass casts the data, stamps it with the
 * scheme's DescFormat, and gives it to a new controller from the overridable factory.
 */
using ElleLia.VF.Technology.Data;
using Sirenix.OdinInspector;
using UnityEngine;

namespace ElleLia.VF.Technology.Logic
{
    public abstract class TechnologyUnlockerSchemeSO : SerializedScriptableObject
    {
        [SerializeField] protected DescFormat DescFormat;
        internal abstract ITechnologyUnlockController CreateController(TechnologyUnlockerData p_data);
        /// <summary>
        /// For an asset named "Item_UnlockerSO", this gives "Item Unlocker".
        /// </summary>
        public string Name => name.Replace("SO", "").Replace("_", " ");
    }

    public abstract class TechnologyUnlockerSchemeSO<TController, TData> : TechnologyUnlockerSchemeSO
        where TController : TechnologyUnlockController<TData>, new()
        where TData : TechnologyUnlockerData, new()
    {
        internal sealed override ITechnologyUnlockController CreateController(TechnologyUnlockerData p_data) => CreateController((TData)p_data);

        private TechnologyUnlockController<TData> CreateController(TData p_data)
        {
            var controller = CreateController();
            p_data.DescFormat = DescFormat;
            controller.AssignData(p_data);
            return controller;
        }

        protected virtual TController CreateController() => new();
    }
}
