/*
 * Coin-cost requirement for a technology. It passes while the player's currency amount is at least
 * the configured amount, and it asks for a recheck on every inventory update. On Process it
 * removes that amount of the coin item from the player inventory.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;

namespace ElleLia.VF.Technology.Logic {
  internal class CoinsRequirementController : TechnologyRequirementController<CoinRequirementData> {
    private readonly ItemSchemeSO _coin;
    private IInventoryObjectManager _playerInventoryManager;

    public ItemSchemeSO Coin {
      get {
        return _coin;
      }
    }

    public int RequireAmount {
      get {
        return _data.Amount;
      }
    }

    public int PlayerAmount {
      get {
        return _playerInventoryManager.GetCurrencyAmount();
      }
    }

    public CoinsRequirementController() { }

    /// <summary>
    /// The scheme asset uses this constructor so the coin item is set; the parameterless
    /// constructor leaves it null.
    /// </summary>
    internal CoinsRequirementController(ItemSchemeSO p_coin) {
      _coin = p_coin;
    }

    protected override void OnInit(
      ISceneContainer p_sceneContainer,
      TechnologiesContainer p_technologiesContainer) {

      _playerInventoryManager = p_sceneContainer
        .Project
        .Player
        .GetElement<IInventoryObjectManager>();

      _playerInventoryManager.OnInventoryUpdate += PublishNeedToRecheck;
    }

    protected override void OnDispose() {
      _playerInventoryManager.OnInventoryUpdate -= PublishNeedToRecheck;
    }

    public override bool CheckRequirement() {
      // Equal counts pass: 100 needed with 100 held returns true.
      return _playerInventoryManager.GetCurrencyAmount() >= _data.Amount;
    }

    public override void Process() {
      _playerInventoryManager.Remove(new UlongID(_coin.ElementID.Value, 0u), "", _data.Amount);
    }

    protected override string GetFormatted(string p_infoFormat) {
      var playerAmount = _playerInventoryManager.GetCurrencyAmount();
      // This is plain text replacement, not string.Format: 'Cost {0} / {1}' with 50 needed and 30
      // held gives 'Cost 50 / 30'.
      return p_infoFormat
        .Replace("{0}", _data.Amount.ToString())
        .Replace("{1}", playerAmount.ToString());
    }
  }
}
