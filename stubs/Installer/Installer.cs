// Stand-in for the product's installer: writes, under
// HKEY_CURRENT_USER\Software\Pelrolia Semiconductor\ALT3100, the values the program reads and none
// of its own code creates, with the device address and ports from the command line and folders on
// this machine.
//   Installer.exe --ip 127.0.0.1 --port 5555 --relay-port 5556 [--location TechnitionPC] [--dir DIR]
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace Installer
{
    public static class Program
    {
        const string INSTALL_ENTRY_POINT = @"Software\Pelrolia Semiconductor\ALT3100";

        public static int Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            options["--ip"] = "127.0.0.1";
            options["--port"] = "5555";
            options["--relay-port"] = "5556";
            options["--location"] = "TechnitionPC";
            options["--dir"] = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ConnectionMgr");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (!options.ContainsKey(args[i]))
                {
                    Console.Error.WriteLine("unknown option " + args[i]);
                    return 1;
                }
                options[args[i]] = args[i + 1];
            }
            string dumpDir = Path.Combine(options["--dir"], "Dump");
            Directory.CreateDirectory(dumpDir);

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(INSTALL_ENTRY_POINT))
            {
                key.SetValue("InstallDir", options["--dir"]);
                key.SetValue("Dump Dir", dumpDir);
                key.SetValue("Version", "04.05.06.00.14.TF");
                key.SetValue("Supervisor Password", "1234");
                key.SetValue("Device Location", options["--location"]);
                using (RegistryKey info = key.CreateSubKey("Device Information"))
                {
                    info.SetValue("Device PID", "0x0041");
                    info.SetValue("Device PID OP", "0x0042;0x0043;0x0044;0x0045;0x0047");
                    info.SetValue("Device VID", "0x216F");
                    info.SetValue("Device VID OP", "0x216F");
                }
                using (RegistryKey ports = key.CreateSubKey(@"Sockets\Ports"))
                {
                    ports.SetValue("ConnectionManager_To_Relay", options["--relay-port"]);
                    ports.SetValue("ConnectionManager_To_Remote", options["--port"]);
                    ports.SetValue("AT_Interface", options["--port"]);
                }
                using (RegistryKey addresses = key.CreateSubKey(@"Sockets\IPAddresses"))
                {
                    addresses.SetValue("ConnectionManager_To_Remote", options["--ip"]);
                    addresses.SetValue("AT_Interface", options["--ip"]);
                }
            }
            Console.WriteLine("Installed: device " + options["--ip"] + ":" + options["--port"] + ", folder " + options["--dir"]);
            return 0;
        }
    }
}
