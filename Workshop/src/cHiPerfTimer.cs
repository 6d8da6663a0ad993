using System.Diagnostics;

namespace Workshop
{
    /// <summary>
    /// High-resolution timer: Time() gives the milliseconds since Start().
    /// </summary>
    public class cHiPerfTimer
    {
        private readonly Stopwatch stopwatch = new Stopwatch();

        public void Start()
        {
            stopwatch.Restart();
        }

        public double Time()
        {
            return stopwatch.Elapsed.TotalMilliseconds;
        }
    }
}
