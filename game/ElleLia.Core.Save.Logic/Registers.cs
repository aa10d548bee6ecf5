using System.Collections.Generic;
using System.Text.Json;

namespace ElleLia.Core.Save.Logic
{
    public interface ISaveRegisterController
    {
        void SetValue<T>(int p_slot, T p_value);
    }

    public interface ILoadRegisterController
    {
        T GetValue<T>(int p_slot);
    }

    /// <summary>
    /// Numbered slots of JSON values, written by a saving owner and read by a loading one.
    /// </summary>
    public class RegisterController : ISaveRegisterController, ILoadRegisterController
    {
        public Dictionary<int, JsonElement> Slots { get; set; } = new();

        public void SetValue<T>(int p_slot, T p_value) => Slots[p_slot] = JsonSerializer.SerializeToElement(p_value);

        public T GetValue<T>(int p_slot) => Slots.TryGetValue(p_slot, out var value) ? value.Deserialize<T>() : default;
    }
}
