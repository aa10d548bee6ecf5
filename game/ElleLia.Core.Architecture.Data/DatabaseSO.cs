/*
 * Database assets hold arrays of element assets; each element stores a serialized number exposed
 * as an ElementID and a display name.
 */
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    public abstract class DatabaseSO<T> : ScriptableObject where T : DatabaseElementSO
    {
        public abstract T[] Elements { get; set; }
    }

    public class DatabaseElementSO : ScriptableObject
    {
        [SerializeField] private ulong _elementID;

        public ElementID ElementID => new(_elementID);

        public virtual string ElementName => name;
    }

    public readonly record struct ElementID(ulong Value);
}
