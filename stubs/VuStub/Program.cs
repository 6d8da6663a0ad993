// Stand-in for the tachograph (vehicle unit) on the K-line: opens one end of a pty pair and
// serves the workshop program on the other end forever.
// Usage: mono VuStub.exe <data file> <device>
using System;
using System.IO;
using System.Threading;

namespace VuStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: VuStub.exe <data file> <device>");
                return 2;
            }
            var vu = new Tachograph(args[0]);
            string lastError = null;
            while (true)
            {
                try
                {
                    using (var tty = new TtyStream(args[1]))
                    {
                        Console.Error.WriteLine("vu: serving " + args[1]);
                        lastError = null;
                        vu.Serve(tty, tty);
                    }
                }
                catch (IOException e)
                {
                    if (e.Message != lastError) Console.Error.WriteLine("vu: " + e.Message);
                    lastError = e.Message;
                }
                Thread.Sleep(200);
            }
        }
    }
}
