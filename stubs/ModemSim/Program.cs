// Stand-in for the LTE USB modem: runs ModemSimulator until Ctrl+C, SIGTERM or process exit.
using System;
using System.Threading;

namespace ModemSim
{
    class Program
    {
        static int Main(string[] args)
        {
            ModemSimulator sim;
            try
            {
                sim = new ModemSimulator(args);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine("usage: ModemSim --port N [--pin CODE] [--puk CODE] [--pin-lock on|off] [--sim yes|no]" +
                                        " [--sim-simulator on|off] [--cfun 0|1|4] [--pid XXXX] [--reset on|off] [--flash-size BYTES]");
                return 2;
            }
            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { quit.Set(); sim.Stop(); };
            // Mono does not raise ProcessExit on SIGTERM; its UnixSignal (Mono.Posix) is a wait handle for it.
            Type unixSignal = Type.GetType("Mono.Unix.UnixSignal, Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
            if (unixSignal != null)
            {
                WaitHandle sigterm = (WaitHandle)Activator.CreateInstance(unixSignal,
                        Enum.Parse(unixSignal.Assembly.GetType("Mono.Unix.Native.Signum"), "SIGTERM"));
                new Thread(() => { sigterm.WaitOne(); quit.Set(); }) { IsBackground = true }.Start();
            }
            sim.Start();
            quit.WaitOne();
            sim.Stop();
            return 0;
        }
    }
}
