using OpenTutor;
using Xunit;

namespace Gui_1.Tests
{
    // Tutor opens the day's log file for writing, so the tests share one Tutor, and its window.
    public class TutorFixture
    {
        internal readonly Tutor Tutor;
        internal readonly TutorForm Form;

        public TutorFixture()
        {
            Tutor = new Tutor();
            // A null Greta client gives a window with no whiteboard connection.
            Form = new TutorForm(Tutor, null);
        }

        // The state of a new Tutor, before its first turn.
        internal void Restart()
        {
            Tutor.stateTable.internalHash.Clear();
            // Clearing drops every key, lastmove too, so it is set back to "[]".
            Tutor.stateTable.SetValue("lastmove", "[]");
        }
    }

    [CollectionDefinition("Tutor")]
    public class TutorCollection : ICollectionFixture<TutorFixture>
    {
    }
}
