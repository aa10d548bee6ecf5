/*
 * Asset for coin-cost requirements; it overrides controller creation so each controller receives
 * the coin item scheme chosen in the inspector.
 */
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Technology.Logic {
  [CreateAssetMenu(menuName = "Configs/Technology/Requirements/Player Coins Amount")]
  internal class CoinsRequirementSchemeSO : TechnologyRequirementSchemeSO<CoinsRequirementController, CoinRequirementData> {
    [SerializeField]
    private ItemSchemeSO _coinScheme;

    protected override CoinsRequirementController CreateController() {
      return new CoinsRequirementController(_coinScheme);
    }
  }
}
