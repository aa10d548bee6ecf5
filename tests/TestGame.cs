/*
 * Test fixture that sends console output into Log, builds the example assets with a save file
 * unique to this instance, and optionally lets a test edit the assets before the scene is created.
 * Dispose restores the console and deletes the save file.
 */
using System;
using System.IO;
using Example;
using ElleLia.VF.Technology.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The example's assets and scene, with the log captured and a save file of the test's own.
    /// </summary>
    internal sealed class TestGame : IDisposable
    {
        public readonly GameAssets Assets;
        public readonly GameScene Game;
        public readonly StringWriter Log = new();
        /// <summary>
        /// Console.SetOut is process-wide, so test parallelization is disabled for the whole
        /// assembly.
        /// </summary>
        private readonly TextWriter _console = Console.Out;
        private readonly string _savePath = Path.Combine(Path.GetTempPath(), $"technology-test-{Guid.NewGuid()}.json");

        public TestGame(Action<GameAssets> p_edit = null)
        {
            Console.SetOut(Log);
            Assets = new GameAssets(_savePath);
            // The edit must run before the GameScene is built so that the scene reads the edited
            // values.
            p_edit?.Invoke(Assets);
            Game = new GameScene(Assets);
        }

        public static TechnologyReference Reference(TechnologyData p_data)
        {
            // Builds a reference by setting its private Guid field by name through Inspector.
            return Inspector.Data<TechnologyReference>(("_technologyGuid", p_data.Guid.ToString()));
        }

        public void Dispose()
        {
            Console.SetOut(_console);
            // File.Delete does not throw when the file was never written.
            File.Delete(_savePath);
        }
    }
}
