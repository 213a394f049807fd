/*
 * Runs a four-button memory game: it plays a growing random sequence of colored buttons, each with
 * a tone, and the player must repeat it. A game starts when the New button's storyboard timer
 * completes; that handler resets state and plays the first step. Each correct press advances
 * PlayerPosition. A completed repeat scores the sequence length, appends one more step and begins
 * the next playback. StartLoop and the GameLoop storyboard's Completed handler call each other to
 * play stored steps one at a time, and scores are kept as strings and shown as two digits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;

namespace Simon
{
    public partial class Simon : UserControl
    {
        #region Private Variables

        /// <summary>
        /// Stored as text and parsed with int.Parse wherever it is compared; "00" parses to 0.
        /// </summary>
        private string CurrentScore = "00";
        private string TopScore = "00";
        /// <summary>
        /// The sequence played so far, as button ids 1 green, 2 red, 3 yellow and 4 blue, matching
        /// ButtonFireAnimation. An empty list means no game is in progress.
        /// </summary>
        private List<int> CurrentGame = new List<int>();
        private List<int> CurrentPlayer = new List<int>();
        /// <summary>
        /// Index of the next stored step that StartLoop will play.
        /// </summary>
        private int CurrentPosition = 0;
        /// <summary>
        /// Index in CurrentGame that the player's next press is checked against.
        /// </summary>
        private int PlayerPosition = 0;
        /// <summary>
        /// True while a GameLoop storyboard is running, so a second StartLoop call cannot start an
        /// overlapping playback chain.
        /// </summary>
        private bool GameLoopActive = false;

        #endregion

        #region Public Variables & Properties

        public Simon()
        {
            InitializeComponent();
        }

        #endregion

        #region UserMethods

        /// <summary>
        /// Reuses the single SimonSounds element, so a new sound replaces any sound still playing.
        /// </summary>
        private void PlaySound(string SoundFile)
        {
            Uri soundPath = new Uri(SoundFile, UriKind.Relative);
            SimonSounds.Source = soundPath;
            SimonSounds.AutoPlay = true;
            SimonSounds.Play();
        }

        #endregion

        #region Event Handlers

        private void PrefsBtn_Click(object sender, RoutedEventArgs e)
        {
            PlaySound("Audio/SmallBtnClick.mp3");
            PrefsBtnPressed.Begin();
            SilverlightFX1.ExecuteFlip();
        }

        private void PrefsStateTimer_Completed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the top score for the length of TopScoresTimer, whose Completed handler puts the
        /// current score back.
        /// </summary>
        private void ScoresBtn_Click(object sender, RoutedEventArgs e)
        {
            PlaySound("Audio/SmallBtnClick.mp3");
            NewBtnPressed.Begin();
            FormatScoreBoard(int.Parse(TopScore));
            TopScoresTimer.Begin();
        }

        private void TopScoresTimer_Completed(object sender, EventArgs e)
        {
            FormatScoreBoard(int.Parse(CurrentScore));
            PrefsBtnPressed.Begin();
        }

        private void NewBtn_Click(object sender, RoutedEventArgs e)
        {
            //Start New Sequence...
            PlaySound("Audio/SmallBtnClick.mp3");
            FormatScoreBoard(0);
            NewBtnPressed.Begin();
            // The game itself starts in StartGameTimer_Completed, after this timer's storyboard
            // finishes.
            StartGameTimer.Begin();
        }

        private void StartGameTimer_Completed(object sender, EventArgs e)
        {
            // Clears all game state before the first step, so a new game never inherits the
            // previous sequence or score.
            CurrentPosition = 0;
            PlayerPosition = 0;
            CurrentScore = "00";
            CurrentGame = new List<int>();
            CurrentPlayer = new List<int>();
            // RandomNumber(1, 5) yields 1 to 4 because Random.Next excludes its upper bound.
            ButtonByIndex(RandomNumber(1, 5));
        }

        /// <summary>
        /// Appends one step and plays it directly. Advancing CurrentPosition past the new step
        /// keeps StartLoop from replaying it: on a new game the list becomes [3] and
        /// CurrentPosition becomes 1, which equals Count, so StartLoop does nothing.
        /// </summary>
        private void ButtonByIndex(int BtnIndex)
        {
            CurrentGame.Add(BtnIndex);
            CurrentPosition++;
            PlayerPosition = 0;
            ButtonFireAnimation(BtnIndex);
        }

        /// <summary>
        /// Stops the element that finished and rewinds it, leaving it at the start of its clip.
        /// </summary>
        private void Sound_MediaEnded(object sender, RoutedEventArgs e)
        {
            ((MediaElement)sender).Stop();
            ((MediaElement)sender).Position = TimeSpan.Zero;
        }

        private void CheckButtonPress(int PressButId)
        {
            //VerifyButton
            int TempCurrentScore;
            // Guards the index below: with no game in progress, or after a miss has cleared the
            // list, presses do nothing.
            if (CurrentGame.Count != 0)
            {
                if (CurrentGame[PlayerPosition] != PressButId)
                {
                    PlaySound("Audio/Fail.mp3");
                    FormatScoreBoard(int.Parse(CurrentScore));
                    NewBtnPressed.Begin();
                    // The game ends here: presses are ignored until New starts another.
                    CurrentGame = new List<int>();
                }
                else
                {
                    PlayerPosition++;
                    // True only when the press completes the whole sequence. With [2, 4, 1], the
                    // third correct press makes PlayerPosition 3 and scores 3.
                    if (PlayerPosition == CurrentGame.Count)
                    {
                        CurrentPlayer.Add(PressButId);
                        TempCurrentScore = PlayerPosition;
                        CurrentScore = TempCurrentScore.ToString();
                        if (int.Parse(TopScore) < TempCurrentScore)
                        {
                            TopScore = CurrentScore;
                        }
                        // Compares against the number currently shown, so the board only moves
                        // upward here.
                        if (TempCurrentScore > int.Parse(ActiveScoreCount.Text))
                        {
                            FormatScoreBoard(int.Parse(CurrentScore));
                        }
                        // Both positions return to 0, so the next playback starts from the first
                        // step and the player's next press is checked against that step.
                        PlayerPosition = 0;
                        CurrentPosition = 0;
                        CurrentGame.Add(RandomNumber(1, 5));
                        GameLoopStart.Begin();
                    }
                    else
                    {
                        StartLoop();
                    }
                }
            }
        }

        private void StartLoop()
        {
            // Plays at most one step per call. GameLoop_Completed calls back here, so steps play
            // one per GameLoop duration until CurrentPosition reaches Count.
            if (CurrentPosition < CurrentGame.Count && GameLoopActive == false)
            {
                GameLoopActive = true;
                ButtonFireAnimation(CurrentGame[CurrentPosition]);
                CurrentPosition++;
                GameLoop.Begin();
            }
        }

        private void GameLoop_Completed(object sender, EventArgs e)
        {
            GameLoopActive = false;
            StartLoop();
        }

        /// <summary>
        /// Each colored handler plays its own animation and tone, then checks the press using the
        /// id that ButtonFireAnimation gives that color.
        /// </summary>
        private void Green_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            GreenBtnPressed.Begin();
            PlaySound("Audio/tone1.mp3");
            CheckButtonPress(1);
        }

        private void Red_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RedBtnPressed.Begin();
            PlaySound("Audio/tone2.mp3");
            CheckButtonPress(2);
        }

        private void BlueBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            BlueBtnPressed.Begin();
            PlaySound("Audio/tone4.mp3");
            CheckButtonPress(4);
        }

        private void YellowBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            YellowBtnPressed.Begin();
            PlaySound("Audio/tone3.mp3");
            CheckButtonPress(3);
        }

        /// <summary>
        /// Pads the score to two digits and caps it at 99: 7 shows "07", 42 shows "42" and 150
        /// shows "99".
        /// </summary>
        private void FormatScoreBoard(int ScoreValue)
        {
            if (ScoreValue < 10)
            {
                ActiveScoreCount.Text = "0" + ScoreValue.ToString();
            }
            else
            {
                if (ScoreValue < 100)
                {
                    ActiveScoreCount.Text = ScoreValue.ToString();
                }
                else
                {
                    ActiveScoreCount.Text = "99";
                }
            }

        }

        private void ButtonFireAnimation(int BtnIndex)
        {
            // Ids outside 1 to 4 fall through with no animation or sound.
            switch (BtnIndex)
            {
                case 1:
                    GreenBtnPressed.Begin();
                    PlaySound("Audio/tone1.mp3");
                    break;
                case 2:
                    RedBtnPressed.Begin();
                    PlaySound("Audio/tone2.mp3");
                    break;
                case 3:
                    YellowBtnPressed.Begin();
                    PlaySound("Audio/tone3.mp3");
                    break;
                case 4:
                    BlueBtnPressed.Begin();
                    PlaySound("Audio/tone4.mp3");
                    break;
            }
        }

        private int RandomNumber(int min, int max)
        {
            Random random = new Random();
            return random.Next(min, max);
        }
        #endregion
    }
}
