/*
 * A debug unlocker that logs a message when its technology unlocks. Its scheme passes a shared
 * message, set once on the scheme asset, into each controller it creates. Each technology's data
 * carries its own private message, and Process logs both.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Technology.Data;
using UnityEngine;

namespace ElleLia.VF.Technology.Logic
{
    internal class DebugUnlockController : TechnologyUnlockController<DebugUnlockerData>
    {
        private string _sharedMessage;
        
        /// <summary>
        /// Satisfies the new() constraint of the scheme base; a controller made this way has a null
        /// shared message.
        /// </summary>
        public DebugUnlockController(){}
        internal DebugUnlockController(string p_sharedMessage)
        {
            _sharedMessage = p_sharedMessage;
        }

        protected override void OnDispose()
        {
        }

        protected override void OnInit(ISceneContainer p_sceneContainer)
        {
        }
        
        public override void Process()
        {
            Debug.Log($"Shared Message {_sharedMessage}, Private Message {_data.Message}");
        }

        protected override string GetFormatted(string p_infoFormat)
        {
            // Gives an empty description whatever the format is.
            return string.Empty;
        }
    }

    [System.Serializable]
    internal class DebugUnlockerData : TechnologyUnlockerData
    {
        [SerializeField] private string _message;

        public string Message => _message;
    }

    [CreateAssetMenu(menuName = "Configs/Technology/Unlockers/Debug Unlocker")]
    internal class DebugUnlockerSchemeSO : TechnologyUnlockerSchemeSO<DebugUnlockController, DebugUnlockerData>
    {
        [SerializeField] private string _sharedMessage;

        protected override DebugUnlockController CreateController() => new DebugUnlockController(_sharedMessage);
    }
}
