/*
 * Blueprint assets for constructions and their upgrade stages. Both are database elements whose
 * Name is the element name, which by default is the asset's name.
 */
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.VF.Construction.Data
{
    [CreateAssetMenu(menuName = "Configs/Construction/Construction Blueprint")]
    public class ConstructionBlueprintSO : DatabaseElementSO
    {
        public string Name => ElementName;
    }

    /// <summary>
    /// One upgrade stage of a construction.
    /// </summary>
    [CreateAssetMenu(menuName = "Configs/Construction/Stage Element Blueprint")]
    public class StageElementBlueprintSO : DatabaseElementSO
    {
        public string Name => ElementName;
    }
}
