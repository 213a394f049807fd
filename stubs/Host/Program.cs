// Stand-in for the Silverlight plug-in: it starts the game and turns each line of standard input
// into a click on the element of that name. What the game would show or play is written out.
using System;
using System.IO;
using System.Windows;

namespace Host
{
    public class Program
    {
        public static void Main()
        {
            // The game's sounds are copied beside the host.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Simon.App Game = new Simon.App();
            StandIn.Start(Game);
            Console.WriteLine("RootVisual is " + Game.RootVisual);
            string Line;
            while ((Line = Console.ReadLine()) != null)
            {
                UIElement Element = ((FrameworkElement)Game.RootVisual).FindName(Line.Trim()) as UIElement;
                if (Element == null)
                {
                    Console.WriteLine("No element is named " + Line.Trim());
                }
                else
                {
                    StandIn.Click(Element);
                }
                StandIn.Run();
            }
        }
    }
}
