/*
 * Checks the four labels SpeechActClassifier gives to sample moves: question, contribution,
 * metacognitive and metacommunicative, including the empty string and near-misses of question
 * words.
 */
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
            Assert.Equal("question", classifier.Classify("What is gravity?"));
            Assert.Equal("contribution", classifier.Classify("The keys fall with the boy."));
            // A move with no words at all is labelled a contribution.
            Assert.Equal("contribution", classifier.Classify(""));
            // "show" contains "how" and "whole" contains "who", so a question word inside a longer
            // word must not make a question.
            Assert.Equal("contribution", classifier.Classify("His keys show the same fall."));
            Assert.Equal("contribution", classifier.Classify("The whole elevator goes down."));
            Assert.Equal("metacognitive", classifier.Classify("I don't know"));
            Assert.Equal("metacognitive", classifier.Classify("I am lost"));
            Assert.Equal("metacommunicative", classifier.Classify("can you repeat that?"));
            Assert.Equal("metacommunicative", classifier.Classify("Could you say that again?"));
            // A bare "What?" asks for a repeat, so it is metacommunicative even though it starts
            // with a question word.
            Assert.Equal("metacommunicative", classifier.Classify("What?"));
        }
    }
}
