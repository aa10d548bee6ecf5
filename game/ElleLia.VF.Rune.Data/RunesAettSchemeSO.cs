using UnityEngine;

namespace ElleLia.VF.Rune.Data
{
    /// <summary>
    /// One aett: a family of runes.
    /// </summary>
    [CreateAssetMenu(menuName = "Configs/Runes/Runes Aett Scheme")]
    public class RunesAettSchemeSO : ScriptableObject
    {
        [SerializeField] private string _name;

        public string Name => _name;
    }
}
