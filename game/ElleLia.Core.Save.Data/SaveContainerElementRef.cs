using UnityEngine;

namespace ElleLia.Core.Save.Data
{
    /// <summary>
    /// Asset naming one register of the save file.
    /// </summary>
    [CreateAssetMenu(menuName = "Save/Save Container Element Ref")]
    public class SaveContainerElementRefSO : ScriptableObject
    {
        public static implicit operator SaveContainerElementRef(SaveContainerElementRefSO p_ref) => new(p_ref.name);
    }

    /// <summary>
    /// The key of one register of the save file.
    /// </summary>
    public readonly record struct SaveContainerElementRef(string Key);
}
