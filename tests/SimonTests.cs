using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Plays as the host does, learning the sequence from the tones that are played.
    /// </summary>
    public class SimonTests : StandInOutput
    {
        private static readonly string[] Pads = { "", "Green", "Red", "YellowBtn", "BlueBtn" };
        private FrameworkElement Game;

        public SimonTests()
        {
            Simon.App Application = new Simon.App();
            StandIn.Start(Application);
            Game = (FrameworkElement)Application.RootVisual;
        }

        /// <summary>
        /// Clicks the element, runs the queue and returns what was written.
        /// </summary>
        private string Click(string Name)
        {
            TakeOutput();
            StandIn.Click((UIElement)Game.FindName(Name));
            StandIn.Run();
            return TakeOutput();
        }

        private static List<int> Tones(string Text)
        {
            return Regex.Matches(Text, @"plays Audio/tone(\d)").Select(Tone => int.Parse(Tone.Groups[1].Value)).ToList();
        }

        /// <summary>
        /// Presses each pad of the sequence and returns the tones played after the last press.
        /// </summary>
        private List<int> Repeat(List<int> Sequence)
        {
            string Text = "";
            foreach (int Pad in Sequence)
            {
                Text = Click(Pads[Pad]);
            }
            return Tones(Text);
        }

        [Fact]
        public void NewGameShowsZeroAndPlaysOnePad()
        {
            string Text = Click("NewBtn");
            Assert.Contains("ActiveScoreCount shows 00", Text);
            Assert.Single(Tones(Text.Substring(Text.IndexOf("StartGameTimer begins"))));
        }

        [Fact]
        public void RightPadScoresAndReplaysLongerSequenceWrongPadEndsGame()
        {
            List<int> Sequence = Tones(Click("NewBtn"));
            List<int> Played = Repeat(Sequence);
            Assert.Equal(3, Played.Count);
            Assert.Equal(Sequence[0], Played[1]);
            string Text = Click(Pads[Played[1] % 4 + 1]);
            Assert.Contains("SimonSounds plays Audio/Fail.mp3", Text);
            Assert.DoesNotContain("tone", Text.Substring(Text.IndexOf("Fail.mp3")));
            Assert.Contains("ActiveScoreCount shows 01", Text);
            // The game has ended, so the sequence scores no more, and a new game missed at once shows 00.
            Assert.Single(Repeat(Played.Skip(1).ToList()));
            Sequence = Tones(Click("NewBtn"));
            Assert.Contains("ActiveScoreCount shows 00", Click(Pads[Sequence[0] % 4 + 1]));
        }

        [Fact]
        public void ScoresShowsTopScoreThenCurrentOne()
        {
            Repeat(Repeat(Tones(Click("NewBtn"))).Skip(1).ToList());
            Repeat(Tones(Click("NewBtn")));
            TakeOutput();
            StandIn.Click((UIElement)Game.FindName("ScoresBtn"));
            Assert.Contains("ActiveScoreCount shows 02", TakeOutput());
            StandIn.Run();
            Assert.Contains("ActiveScoreCount shows 01", TakeOutput());
        }

        [Fact]
        public void PrefsFlipsTheBoard()
        {
            Assert.Contains("Flip begins", Click("PrefsBtn"));
        }
    }
}
