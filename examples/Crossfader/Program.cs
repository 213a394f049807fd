using System.Windows;

namespace Crossfader.Example
{
    /// <summary>
    /// Plays each command-line argument on the control's channels, then lets them all end.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            MediaElement Player = new MediaElement();
            foreach (string SoundFile in args)
            {
                Player.Source = SoundFile;
            }
            StandIn.Run();
        }
    }
}
