/*
 * Loads a JSON save file into registers keyed by name and hands each register to the subscriber
 * with that key. On save, it rebuilds the registers from the subscribers and writes them back.
 * Subscribers give a save and a load callback under a key. Loading runs for every subscriber when
 * the scene initializes, and at once for later subscribers. The file path comes from the installer
 * asset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Save.Data;
using ElleLia.Core.Save.Logic;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Save.Logic
{
    public interface ISaveSceneManager : ILogicManager<ISceneContainer>
    {
        void SubscribeRegister(SaveContainerElementRef p_ref, Action<ISaveRegisterController> p_save, Action<ILoadRegisterController> p_load);

        void UnsubscribeRegister(SaveContainerElementRef p_ref, Action<ISaveRegisterController> p_save, Action<ILoadRegisterController> p_load);

        /// <summary>
        /// The player's save: every subscriber writes its register and all go to one file, beside the
        /// registers read that nobody subscribed to.
        /// </summary>
        void Save();
    }

    /// <summary>
    /// Reads the save file when the scene starts and writes it when the player saves.
    /// </summary>
    public class SaveSceneManager : LogicManager<ISceneContainer>, ISaveSceneManager
    {
        private readonly string _filePath;
        /// <summary>
        /// Holds one pair of callbacks per key; subscribing again under the same key replaces the
        /// earlier pair.
        /// </summary>
        private readonly Dictionary<string, (Action<ISaveRegisterController> Save, Action<ILoadRegisterController> Load)> _subscribers = new();
        /// <summary>
        /// Null until InitializeElement reads the file. SubscribeRegister checks it to decide
        /// whether to load now or wait for initialization.
        /// </summary>
        private Dictionary<string, RegisterController> _loaded;

        public SaveSceneManager(ISceneContainer p_container, string p_filePath) : base(p_container)
        {
            _filePath = p_filePath;
        }

        public void InitializeElement()
        {
            _loaded = File.Exists(_filePath)
                ? JsonSerializer.Deserialize<Dictionary<string, RegisterController>>(File.ReadAllText(_filePath))
                : new Dictionary<string, RegisterController>();
            // Keys are copied to an array first, so a load callback that subscribes or
            // unsubscribes cannot break the loop over the dictionary.
            foreach (var key in _subscribers.Keys.ToArray())
            {
                Load(key);
            }
        }

        public void DisposeElement()
        {
        }

        /// <summary>
        /// A register subscribed after the file was read is loaded at once.
        /// </summary>
        public void SubscribeRegister(SaveContainerElementRef p_ref, Action<ISaveRegisterController> p_save, Action<ILoadRegisterController> p_load)
        {
            _subscribers[p_ref.Key] = (p_save, p_load);
            if (_loaded != null)
            {
                Load(p_ref.Key);
            }
        }

        public void UnsubscribeRegister(SaveContainerElementRef p_ref, Action<ISaveRegisterController> p_save, Action<ILoadRegisterController> p_load)
        {
            // Removes by key alone; the callbacks passed in are not compared.
            _subscribers.Remove(p_ref.Key);
        }

        public void Save()
        {
            // Starting from a copy of the loaded registers keeps keys nobody subscribed to, so
            // their data survives the rewrite.
            var registers = new Dictionary<string, RegisterController>(_loaded);
            foreach (var (key, subscriber) in _subscribers)
            {
                // Each subscriber fills an empty register, so slots it does not set are dropped
                // rather than kept from the file.
                registers[key] = new RegisterController();
                subscriber.Save(registers[key]);
            }

            File.WriteAllText(_filePath, JsonSerializer.Serialize(registers));
            Debug.Log($"Game saved to {_filePath}");
        }

        private void Load(string p_key)
        {
            // A key absent from the file is skipped, and its load callback is not called.
            if (_loaded.TryGetValue(p_key, out var register))
            {
                _subscribers[p_key].Load(register);
            }
        }
    }

    [CreateAssetMenu(menuName = "Installers/Save/Save Scene Installer")]
    public class SaveSceneInstaller : ScriptableObjectInstaller
    {
        [SerializeField] private string _filePath;

        public override void InstallBindings()
        {
            Container.Bind<ISaveSceneManager>().To<SaveSceneManager>().AsSingle()
                .WithArguments(_filePath)
                .NonLazy();
        }
    }
}
