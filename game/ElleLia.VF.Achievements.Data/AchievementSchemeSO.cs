using ElleLia.VF.Achievements.Logic;
using Sirenix.OdinInspector;

namespace ElleLia.VF.Achievements.Data
{
    /// <summary>
    /// Asset of one achievement; makes the controller that watches for it.
    /// </summary>
    public abstract class AchievementSchemeSO : SerializedScriptableObject
    {
        public AchievementController CreateController(AchievementControllerArgs p_args) => OnCreateController(p_args);

        protected abstract AchievementController OnCreateController(AchievementControllerArgs p_args);
    }
}
