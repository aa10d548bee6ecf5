/*
 * Holds the technology category configs as one database asset and finds a technology by Guid by
 * asking each category in array order. The first non-null match wins, and null comes back when no
 * category has it.
 */
using System;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.VF.Technology.Data
{
    [CreateAssetMenu(menuName = "Databases/Technology/Technologies Categories Database")]
    internal class TechnologiesCategoriesDatabaseSO : DatabaseSO<TechnologiesCategoryConfigSO>
    {
        [field: SerializeField] public override TechnologiesCategoryConfigSO[] Elements { get; set; }

        public TechnologyData GetTechnologyByGuid(Guid p_guid)
        {
            TechnologyData technologyData = null;
            foreach (var techCat in Elements)
            {
                technologyData = techCat.GetTechnologyByGuid(p_guid);
                if (technologyData != null)
                    break;
            }

            return technologyData;
        }
    }
}
