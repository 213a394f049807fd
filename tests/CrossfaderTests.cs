/*
 * Tests that setting Source on the channel player starts each sound on the lowest free channel,
 * frees a channel once its sound ends or fails, and plays nothing while five channels are busy.
 * Endings wait on the shared StandIn queue until StandIn.Run drains it.
 */
using System.Threading.Tasks;
using System.Windows;
using Xunit;

namespace Tests
{
    public class CrossfaderTests : StandInOutput
    {
        private Crossfader.MediaElement Player = new Crossfader.MediaElement();

        [Fact]
        public void OverlappingSoundsTakeChannelsInOrder()
        {
            Player.Source = "Audio/tone1.mp3";
            Player.Source = "Audio/tone2.mp3";
            Player.Source = "Audio/tone3.mp3";
            Assert.Equal("Channel1Base plays Audio/tone1.mp3\nChannel2Base plays Audio/tone2.mp3\nChannel3Base plays Audio/tone3.mp3\n", TakeOutput());
        }

        [Theory]
        [InlineData("Audio/tone1.mp3")]
        [InlineData("Audio/missing.mp3")]
        public void ChannelIsTakenAgainOnceItsSoundEndsOrFails(string SoundFile)
        {
            Player.Source = SoundFile;
            StandIn.Run();
            // Discards the first sound's lines, so only the second sound's line is compared.
            TakeOutput();
            Player.Source = "Audio/tone2.mp3";
            Assert.Equal("Channel1Base plays Audio/tone2.mp3\n", TakeOutput());
        }

        [Fact]
        public async Task SixthSoundWhileFivePlayIsNotPlayed()
        {
            for (int Sound = 1; Sound <= 5; Sound++)
            {
                Player.Source = "Audio/sound" + Sound + ".mp3";
            }
            TakeOutput();
            // Run on a task with a 5000 ms limit, so a call that waits for a channel fails the
            // test instead of hanging it.
            Task Call = Task.Run(() => Player.Source = "Audio/tone1.mp3");
            Assert.Same(Call, await Task.WhenAny(Call, Task.Delay(5000)));
            Assert.Equal("", TakeOutput());
            // Drains the five queued endings so they do not carry into the next test.
            StandIn.Run();
        }
    }
}
