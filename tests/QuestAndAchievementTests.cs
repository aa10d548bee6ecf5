/*
 * Checks the quest and achievement scene managers by unlocking technologies and reading the
 * captured console log. Each test builds its own TestGame in a using, so the console and the
 * temporary save file are restored and removed even when an assertion fails.
 */
using System.Linq;
using System.Text.RegularExpressions;
using ElleLia.Core.Quests.Logic;
using ElleLia.VF.Achievements.Logic;
using Xunit;
using static Example.Inspector;

namespace Tests
{
    public class QuestAndAchievementTests
    {
        [Fact]
        public void QuestStepShowsItsObjectiveAndCompletesOnUnlock()
        {
            using var test = new TestGame();
            var quest = test.Game.Scene.GetElement<QuestSceneManager>();

            // The first quest step targets Masonry, so the objective must not move when a
            // different technology is unlocked.
            Assert.Equal("Research Masonry", quest.CurrentObjective);
            test.Game.Technology(test.Assets.Carpentry).Unlock();
            Assert.Equal("Research Masonry", quest.CurrentObjective);
            test.Game.Technology(test.Assets.Masonry).Unlock();
            // A null objective means the last step has completed.
            Assert.Null(quest.CurrentObjective);
            Assert.Contains("Quest step done: Research Masonry", test.Log.ToString());
        }

        [Fact]
        public void QuestStepOnAGuidStringCompletesAtOnceWhenItsEntryWasUnlockedBefore()
        {
            // The edit runs before the scene is built, so the quest step's private
            // "_technologyGuid" field already points at Foraging, which is unlocked during
            // initialization.
            using var test = new TestGame(p_assets => Set(p_assets.ResearchMasonry, ("_technologyGuid", p_assets.Foraging.Guid.ToString())));

            // No unlock is called here, so the step must complete while the quest manager starts,
            // because its target is already unlocked.
            Assert.Null(test.Game.Scene.GetElement<QuestSceneManager>().CurrentObjective);
            Assert.Contains("Quest step done: Research Foraging", test.Log.ToString());
        }

        [Fact]
        public void AchievementIsGrantedOnceByTheUnlockThatLeavesEveryTechnologyUnlocked()
        {
            using var test = new TestGame();
            // Single also asserts that the example defines exactly one achievement.
            var achievement = test.Game.Scene.GetElement<AchievementsSceneManager>().Achievements.Single();

            test.Game.Technology(test.Assets.Carpentry).Unlock();
            test.Game.Technology(test.Assets.Masonry).Unlock();
            // Foraging, Carpentry and Masonry are unlocked, but Runecraft is still locked, so the
            // achievement must not be granted yet.
            Assert.False(achievement.IsUnlocked);
            test.Game.Technology(test.Assets.Runecraft).Unlock();
            // Unlocking an entry that is already unlocked must not grant the achievement again;
            // the Regex count below expects exactly one log line.
            test.Game.Technology(test.Assets.Runecraft).Unlock();

            Assert.True(achievement.IsUnlocked);
            Assert.Single(Regex.Matches(test.Log.ToString(), "Achievement granted: Unlock all technologies"));
        }
    }
}
