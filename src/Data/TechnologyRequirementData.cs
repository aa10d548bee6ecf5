/*
 * Base requirement data; its scheme sets DescFormat when it creates a controller.
 */
namespace ElleLia.VF.Technology.Data
{
    public abstract class TechnologyRequirementData
    {
        public DescFormat DescFormat { get; set; }
    }
}
