using Gui_1;
using Xunit;

namespace Gui_1.Tests
{
    public class SpeechActClassifierTests
    {
        [Fact]
        public void ClassifiesEachMoveByItsSpeechAct()
        {
            SpeechActClassifier classifier = new SpeechActClassifier();

            Assert.Equal("question", classifier.Classify("Why do the keys float?"));
            Assert.Equal("question", classifier.Classify("Does gravity pull the keys?"));
            Assert.Equal("contribution", classifier.Classify("The keys fall with the boy."));
            Assert.Equal("contribution", classifier.Classify(""));
            Assert.Equal("metacognitive", classifier.Classify("I don't know"));
            Assert.Equal("metacognitive", classifier.Classify("I am lost"));
            Assert.Equal("metacommunicative", classifier.Classify("can you repeat that?"));
            Assert.Equal("metacommunicative", classifier.Classify("Could you say that again?"));
        }
    }
}
