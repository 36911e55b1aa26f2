/*
 * Sends one move through the shared window's input box and send button, then checks that the
 * transcript shows the student's line and the tutor's reply and that the input box is emptied.
 */
using Xunit;

namespace Gui_1.Tests
{
    [Collection("Tutor")]
    public class TutorFormTests
    {
        readonly TutorFixture fixture;

        public TutorFormTests(TutorFixture fixture)
        {
            this.fixture = fixture;
            fixture.Restart();
        }

        [Fact]
        public void AMoveSentFromTheInputBoxPutsTheTutorsReplyInTheTranscript()
        {
            TutorForm form = fixture.Form;
            // Button.PerformClick raises Click only when the button can be selected, which
            // requires the form to be visible.
            form.Show();
            form.input.Text = "Hello";
            form.send.PerformClick();

            Assert.Contains("Student: Hello\nTutor: Hello, I am your tutor.", form.transcript.Text);
            Assert.Contains("What happens to the keys?", form.transcript.Text);
            Assert.Equal("", form.input.Text);
        }
    }
}
