using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Workshop;

namespace Workshop.Tests
{
    /// <summary>
    /// A virtual K-line for a test: a socat pty pair whose program end is the port of the
    /// Settings.ini beside the tests (where the program reads it); the other end is served by the tachograph stand-in (when a data file is given)
    /// or left to the test (Device). The stand-in starts from stubs/VuStub/vu.txt, less the lines
    /// that dropLine picks, plus addLines.
    /// </summary>
    public sealed class VirtualLine : IDisposable
    {
        public readonly string Port;
        public readonly string Device;
        public readonly cSettings Settings;
        private readonly Process socat;
        private readonly VuStub.TtyStream vuStream;
        private readonly string vuData;

        public VirtualLine(bool withVu = true, Func<string, bool> dropLine = null, bool useGarlavik = false, string[] addLines = null)
        {
            string name = Path.Combine(Path.GetTempPath(), "wt-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Port = name + "-kline";
            Device = name + "-vu";
            socat = Process.Start(new ProcessStartInfo("socat", $"PTY,link={Port},raw,echo=0 PTY,link={Device},raw,echo=0") { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(Device)); i++)
                Thread.Sleep(50);
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.ini");
            File.WriteAllText(ini, $"[Workshop]\nWorkshopNumberInList=7\nWorkshopName=Test\n[Port]\nPortName={Port}\nBitRate=10400\nUseGarlavik={(useGarlavik ? 1 : 0)}\n");
            Settings = new cSettings(ini);
            if (withVu)
            {
                string[] data = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vu.txt"));
                vuData = name + "-vu.txt";
                File.WriteAllLines(vuData, Array.FindAll(data, line => dropLine == null || !dropLine(line)).Concat(addLines ?? new string[0]));
                var vu = new VuStub.Tachograph(vuData) { Log = TextWriter.Null };
                vuStream = new VuStub.TtyStream(Device);
                new Thread(() => { try { vu.Serve(vuStream, vuStream); } catch (IOException) { } }) { IsBackground = true }.Start();
            }
        }

        public void Dispose()
        {
            try { socat.Kill(); } catch (InvalidOperationException) { }
            socat.WaitForExit(2000);
            vuStream?.Dispose();
            if (vuData != null)
                File.Delete(vuData);
        }
    }
}
