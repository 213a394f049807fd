using System;
using System.IO;
using Xunit;

// The stand-in has one clock and one console for the whole program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Catches what the stand-in writes, from the folder where the game's sounds are copied.
    /// </summary>
    public class StandInOutput
    {
        protected StringWriter Output = new StringWriter();

        public StandInOutput()
        {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Console.SetOut(Output);
        }

        protected string TakeOutput()
        {
            string Text = Output.ToString();
            Output.GetStringBuilder().Clear();
            return Text;
        }
    }
}
