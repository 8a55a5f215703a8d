/*
 * Checks that Loop clamps a negative start to zero and raises an end set below the start up to it.
 */
using Tidalwav.Editor;
using Xunit;

namespace Game.Tests
{
    public class LoopTests
    {
        [Fact]
        public void NegativeStartBecomesZeroAndEndNeverFallsBelowStart()
        {
            var loop = new Loop { StartSample = -5 };
            Assert.Equal(0, loop.StartSample);
            loop.StartSample = 10;
            loop.EndSample = 5;
            Assert.Equal(10, loop.EndSample);
        }
    }
}
