/*
 * Drives the shared Tutor through a whole dialogue with GetMove, one student move at a time, and
 * checks each reply and the state-table entries the turn leaves: the speech-act label under "sac",
 * the coverage flag of each expectation under its index, and the text that reaches two of the
 * window's boxes.
 */
using OpenTutor;
using Xunit;

namespace Gui_1.Tests
{
    /// <summary>
    /// Tests in the "Tutor" collection share the one TutorFixture, and xUnit does not run them in
    /// parallel, so they never use the single Tutor at the same time.
    /// </summary>
    [Collection("Tutor")]
    public class DialogueTests
    {
        readonly Tutor tutor;

        public DialogueTests(TutorFixture fixture)
        {
            // Restart empties the state left by whichever test ran before, so this dialogue starts
            // from the first turn.
            fixture.Restart();
            tutor = fixture.Tutor;
        }

        [Fact]
        public void WalksADialogueFromTheQuestionToTheSummary()
        {
            Assert.Contains("What happens to the keys?", tutor.GetMove("Hello"));

            string hint = tutor.GetMove("I don't know");
            Assert.Equal("metacognitive", tutor.stateTable.GetValue("sac"));
            Assert.Contains("Here is a hint.", hint);
            // A metacommunicative request gets the previous tutor move back word for word, which
            // is why the two strings must be equal.
            Assert.Equal(hint, tutor.GetMove("can you repeat that?"));

            tutor.GetMove("The keys fall with the same acceleration as the boy.");
            // The answer matches expectation 0 only, so "0" becomes "true" while "1" stays
            // "false".
            Assert.Equal("true", tutor.stateTable.GetValue("0"));
            Assert.Equal("false", tutor.stateTable.GetValue("1"));
            Assert.Contains("handlesac(", tutor.richTextBox1.Text);
            Assert.Contains("sac contribution", tutor.textBox3.Text);

            tutor.GetMove("The only force acting on the keys and the boy is gravity.");
            string summary = tutor.GetMove("The keys stay in front of the face of the boy.");
            Assert.Contains("To sum up: The keys fall with the same acceleration as the boy.", summary);
        }
    }
}
