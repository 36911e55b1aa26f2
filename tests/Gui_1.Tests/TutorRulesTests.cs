/*
 * Calls Tutor's rules SelectAspect, UpdateCoverage and CheckAspectsCovered directly on state set
 * by hand. The keys "0" to "2" are the expectations' coverage flags, "cosineN" their cosines, and
 * current_aspect and cycle_count hold the turn state. The tests check what each rule returns or
 * leaves behind.
 */
using System;
using OpenTutor;
using Xunit;

namespace Gui_1.Tests
{
    // The rules at2simple.pl rests on, on a state table set by hand.
    [Collection("Tutor")]
    public class TutorRulesTests
    {
        readonly Tutor tutor;

        public TutorRulesTests(TutorFixture fixture)
        {
            fixture.Restart();
            tutor = fixture.Tutor;
        }

        /// <summary>
        /// Later calls change only the keys they name, so each step in a test builds on the state
        /// of the step before.
        /// </summary>
        void State(params string[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
                tutor.stateTable.SetValue(pairs[i], pairs[i + 1]);
        }

        [Fact]
        public void SelectAspectTakesTheUncoveredExpectationWithTheHighestCosine()
        {
            State("0", "true", "1", "false", "2", "false", "cosine0", "0.9", "cosine1", "0.2", "cosine2", "0.5");
            // Only 1 (0.2) and 2 (0.5) are uncovered, so 2 wins even though covered 0 has the
            // highest cosine, 0.9.
            Assert.Equal("2", tutor.SelectAspect());

            State("2", "true");
            Assert.Equal("1", tutor.SelectAspect());

            State("1", "true");
            // With every expectation covered there is nothing to select.
            Assert.Throws<ApplicationException>(() => tutor.SelectAspect());
        }

        [Fact]
        public void UpdateCoverageCoversWhatTheMoveSaysAndEndsTheCurrentExpectation()
        {
            State("0", "false", "1", "false", "2", "false", "cosine0", "0.8", "cosine1", "0.1", "cosine2", "0.69",
                "current_aspect", "1", "cycle_count", "2");
            // cosine0 0.8 reaches 0.7, so 0 is covered; cosine2 0.69 falls short. current_aspect 1
            // and cycle_count 2 are left unchanged.
            tutor.UpdateCoverage("3", "0.7");
            Assert.Equal(new[] { "true", "false", "false", "1", "2" }, Values("0", "1", "2", "current_aspect", "cycle_count"));

            State("cycle_count", "3");
            // cycle_count 3 reaches the first argument, so the current expectation 1 is marked
            // covered and current_aspect and cycle_count reset to "0".
            tutor.UpdateCoverage("3", "0.7");
            Assert.Equal(new[] { "true", "false", "false", "0" }, Values("1", "2", "current_aspect", "cycle_count"));

            State("current_aspect", "2", "cycle_count", "1", "cosine2", "0.7");
            // cosine2 equal to 0.7 is enough to cover the current expectation 2, which also resets
            // the turn state.
            tutor.UpdateCoverage("3", "0.7");
            Assert.Equal(new[] { "true", "false", "0" }, Values("2", "current_aspect", "cycle_count"));
        }

        [Fact]
        public void CheckAspectsCoveredOnlyWhenEveryExpectationIs()
        {
            State("0", "true", "1", "false", "2", "true", "cosine0", "0", "cosine1", "0", "cosine2", "0");
            // Expectation 1 is still "false", so the set is not complete.
            Assert.False(tutor.CheckAspectsCovered());

            State("1", "true");
            Assert.True(tutor.CheckAspectsCovered());
        }

        object[] Values(params string[] keys)
        {
            return Array.ConvertAll(keys, key => tutor.stateTable.GetValue(key));
        }
    }
}
