// Stand-in for the Wwise Unity integration (AK.Wwise.Event): no sound is played; a posted event
// is only written to the log.
using UnityEngine;

namespace AK.Wwise
{
    [System.Serializable]
    public class Event
    {
        public string Name;

        public void Post(GameObject p_gameObject) => Debug.Log($"(sound {Name} posted on {p_gameObject.name})");
    }
}
