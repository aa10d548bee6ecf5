/*
 * An unlocker that sets the trade level when its technology unlocks; its description shows the
 * level that is sent.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Technology.Data;
using ElleLia.VF.Trade.Logic;
using Sirenix.Serialization;
using UnityEngine;

namespace ElleLia.VF.Technology.Logic
{
    internal class TradingLevelUnlockerController : TechnologyUnlockController<TradingLevelUnlockerData>
    {
        /// <summary>
        /// Static, so every instance shares the manager fetched by the most recent Init.
        /// </summary>
        private static ITradeSceneManager _tradeSceneManager;

        protected override void OnInit(ISceneContainer p_sceneContainer)
        {
            _tradeSceneManager = p_sceneContainer.GetElement<ITradeSceneManager>();
        }

        protected override void OnDispose()
        {
        }

        public override void Process()
        {
            _tradeSceneManager.SetTradeLevel(_data.Level);
        }

        protected override string GetFormatted(string p_infoFormat)
        {
            return p_infoFormat.Replace("{0}", _data.Level.ToString());
        }
    }

    [System.Serializable]
    internal class TradingLevelUnlockerData : TechnologyUnlockerData
    {
        [SerializeField, Range(1, 10)] private int _level;

        /// <summary>
        /// The inspector range of 1 to 10 becomes 0 to 9 here. A stored 3 gives Level 2, which is
        /// both sent to SetTradeLevel and shown in the description.
        /// </summary>
        public int Level => _level - 1;
    }

    [CreateAssetMenu(menuName = "Configs/Technology/Unlockers/Trading Level Unlocker")]
    internal class TradingLevelUnlockerSchemeSO : TechnologyUnlockerSchemeSO<TradingLevelUnlockerController, TradingLevelUnlockerData>
    {
    }
}
