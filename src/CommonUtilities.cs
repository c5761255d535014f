using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Media;

namespace ConnectionMgr
{
	class CommonUtilities
	{

    public const int H_SCROLL = 0;
    public const Int32 V_SCROLL = 1;


    public const string AUTOMATIC_PLMN_SELECTION = "Automatic";
    public const string MANUAL_PLMN_SELECTION = "Manual";

    public const string SHOW_LM = "Please show LTE manager";
    public const string HIDE_LM = "Please hide LTE manager";

    public const string DEVICE_MODE_CHANGED = "Device Mode Changed";
    //----- Registry installation general info -----//
    // The computer may contain more than one instance of this product
    // Connection Manager folder is located in the product main folder
    // InstallDir value in the registry determines the folder name of the main product folder
    // ProductInUse value in the registry determines the last product folder that has been installed
    // Therefore we check the folder name of the first parent folder of the Connection Manager folder.
    // If this value exists and not empty - we take the Connection Manager product folder as the name of the first parent folder
    // If this value doesn't exist and does not have value - take the ProductInUse (ProductInUse is the last installation performed)
    //----- End Of Registry installation general info -----//
    private const string DRIVER_INSTALL_ENTRY_POINT = @"SYSTEM\CurrentControlSet\Enum\usbcdcecm";
		private const string INSTALL_ENTRY_POINT = @"Software\Pelrolia Semiconductor\ALT3100";

		public const string REGISTRY_DEVICE_INFORMATION_SUB_KEY = "Device Information";
		public const string REGISTRY_PORTS_SUBKEY = @"Sockets\Ports";
		public const string REGISTRY_IPADDRS_SUBKEY = @"Sockets\IPAddresses";

    // key name for register DL EARFCN
    public const string REGISTRY_DL_EARFCN_KEY_NAME = "DL EARFCN Value";

    // key name for COLD SETUP CURRENT LOCATION
    public const string REG_DEVICE_LOCATION_KEY_NAME = "Device Location";
    public static string m_deviceLocationMode;

    // key for list of PIDs uploaded from USBDeviceIdentificationFile.ini
    public const string m_myDevicePIDList = "m_myDevicePIDList";

    // key name for Perform Pre Connect Actions check box state
    public const string REG_PRE_CONNECT_ACTIONS_CHECKED = "Perform Pre Connect Actions";

    // key name for Perform Pre Connect Actions radio button options saved value
    public const string REG_PRE_CONNECT_OPTIONS = "Pre Connect Options";

    // values for REG_PRE_CONNECT_OPTIONS saved value
    public const string NO_PRE_CONNECT_EARFCN_ACTION = "No Pre Connect Earfcn action";
    public const string ONLY_SEND_AT_COMMAND = "Only send AT command";
    public const string ONLY_RUN_CONFIGURATION_SCRIPT = "Only Run Config Script";
    public const string SEND_AT_AND_RUN_CONFIG_SCRIPT = "Send AT command Run Config Script";

    // key name for Use Hosted device action options saved value
		public const string REG_USING_LOCAL_DEV        = "Hosted Device";
    public const string REG_USING_TEC_PC           = "TechnitionPC";
    public const string REG_USING_REMOTE_DIAGNOSTICS = "RemoteDiagnostics";
    public const string REG_USING_MULTI_UE = "MultiUE";
    public const string REG_USING_OPEN_PLATFORM = "OpenPlatform";
    public const string REG_USING_ANDROID_TABLET = "AndroidTablet";
    public const string USB_DEVICE_PID_STRING = "Device PID";
	public const string USB_DEVICE_VID_STRING = "Device VID";
    public const string USB_DEVICE_PID_OP_STRING = "Device PID OP";
    public const string USB_DEVICE_VID_OP_STRING = "Device VID OP";
    public const string CDC_DEVICE_STRING     = "Cdc Name";

    // key name for Virtual com port name
    public const string VIRTUAL_COMM_PORT_NAME = "Virtual Comm Port Name";

    // key name for device user mode
    public const string DEVICE_USER_MODE = "Device user mode";

    // system autoConnect (connected once OR stay disconnected)
    public const string SYSTEM_AUTO_CONNECT = "Auto Connect Mode";

    public const string REG_PORT_IP_CM_TO_REMOTE    = "ConnectionManager_To_Remote";
    public const string REG_PORT_IP_CM_TO_RELAY     = "ConnectionManager_To_Relay";
    public const string REG_IP_EXTERN_TO_CM         = "Extern_To_ConnectionManager";
    public const string REG_PORT_IP_DISPATCHER_TO_ANDROID = "Dispatcher_To_Android";
    private const string REGISTRY_DUMP_DIR_NAME = "Dump Dir";
    
    // OP registry values
    public const string REG_OPEN_PLATFORM_AT_INTERFACE = "OP AT Interface";
    public const string REG_OPEN_PLATFORM_DEBUG_INTERFACE = "OP Debug Interface";
    public const string INTERFACE_SOCKET = "Socket";  
    public const string REG_AT_INTERFACE_PORT_IP = "AT_Interface";   
    public const string REG_DEBUG_INTERFACE_PORT_IP = "Debug_Interface";
    // Registry state semantics and definitions are listed to describe different state that chould hold.  
    public const uint DEVICE_MODE_DETACHED = 0;  /* 0 - The device is detached from the network */
    public const uint DEVICE_MODE_ATTACHED = 1;  /*  1 - The device is attached to the network */
    public const uint DEVICE_MODE_FLIGHT_MODE = 4;  /* 4 - The device is Flight Mode */

    public const bool DONT_USE_SMS_FEATURE = true;

    /*
     * Window messages shared between application instances
     */
    public static readonly int WM_SHOWFIRSTINSTANCE;
    public static readonly int WM_TERMINATEINSTANCE;
    public static readonly int WM_DUMPDATA;

    /*
     * APN values
     */
    public const string REGISTRY_APN1_CHECKED = "apn1 selected";
    public const string REGISTRY_APN1_NAME = "apn1 name";
    public const string REGISTRY_APN1_IP_TYPE = "apn1 ip type";
    public const string REGISTRY_APN1_AUTH_CHECKED = "apn1 auth selected";
    public const string REGISTRY_APN1_HOST_CHECKED = "apn1 host selected";
    public const string REGISTRY_APN1_AUTH_TYPE = "apn 1 auth type";
    public const string REGISTRY_APN1_AUTH_NAME = "apn 1 auth name";
    public const string REGISTRY_APN1_AUTH_PASS = "apn 1 auth pass";
    public const string REGISTRY_APN1_AUTH_HOST = "apn 1 auth host";

    public const string REGISTRY_APN2_CHECKED = "apn2 selected";
    public const string REGISTRY_APN2_NAME = "apn2 name";
    public const string REGISTRY_APN2_IP_TYPE = "apn2 ip type";
    public const string REGISTRY_APN2_AUTH_CHECKED = "apn2 auth selected";
    public const string REGISTRY_APN2_HOST_CHECKED = "apn2 host selected";
    public const string REGISTRY_APN2_AUTH_TYPE = "apn 2 auth type";
    public const string REGISTRY_APN2_AUTH_NAME = "apn 2 auth name";
    public const string REGISTRY_APN2_AUTH_PASS = "apn 2 auth pass";
    public const string REGISTRY_APN2_AUTH_HOST = "apn 2 auth host";

    /// <summary>
    /// Bandwidth values enum
    /// </summary>
    public enum BandWidthValue
    {
      MHZ_1_4,
      MHZ_3,
      MHZ_5,
      MHZ_10,
      MHZ_15,
      MHZ_20
    }
    /// <summary>
    /// Registration status enum
    /// </summary>
    public enum CREGStat
    {
      NOT_REGISTERED,
      REGISTERED,
      SEARCHING,
      REGISTRATION_DENIED,
      UNKNOWN,
      REGISTERED_ROAMING
    }
    /// <summary>
    /// Network Operator format enum
    /// </summary>
    public enum CopsFormat
    {
      LONG_ALPHANUMERIC,
      SHORT_ALPHANUMERIC,
      NUMERIC
    }
    /// <summary>
    /// Network Operator mode enum
    /// </summary>
    public enum CopsMode
    {
      AUTOMATIC,
      MANUAL,
      DEREGISTER,
      SET_ONLY,
      MANUAL_AUTOMATIC
    }
    /// <summary>
    /// Network Operator status enum
    /// </summary>
    public enum CopsStat
    {
      UNKNOWN,
      AVAILABLE,
      CURRENT,
      FORBIDDEN
    }
    /// <summary>
    /// Restore Device / Service state enum
    /// </summary>
    public enum OperationalMode
    {
      SERVICE = 0,
      NETWORK,
      UNKNOWN
    }
    /// <summary>
    /// Setup SIM Status
    /// </summary>
    public enum SimStatus
    {
      NO_SIM,
      REAL_SIM_ACTIVE,
      REAL_SIM_DEACTIVATED,
      SIM_SIMULATOR,
      REMOTE_USIM,
      UNKNOWN
    }

    static CommonUtilities()
    {
      // Registering the message names with the assembly GUID gives every running instance of this
      // build the same message ids, so an instance can signal the others.
      WM_SHOWFIRSTINSTANCE = Win32Api.RegisterWindowMessage("WM_SHOWFIRSTINSTANCE|{0}", new object[] { ProgramInfo.AssemblyGuid });
      WM_TERMINATEINSTANCE = Win32Api.RegisterWindowMessage("WM_TERMINATEINSTANCE|{0}", new object[] { ProgramInfo.AssemblyGuid });
      WM_DUMPDATA = Win32Api.RegisterWindowMessage("WM_DUMPDATA|{0}", new object[] { ProgramInfo.AssemblyGuid });
    }


		public static string getBaseDirectory()
		{
			string retVal;
			try
			{
        // The installer puts all relevant data under the "Software\Pelrolia Semiconductor\ALT3100" key
				RegistryKey key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, false);
				// An InstallDir that is missing or not a string path falls to the catch, which
				// shows a warning and returns an empty string. If the folder itself is missing,
				// two fixed install paths are tried in order; when neither exists, the stored path
				// is still returned.
				retVal = key.GetValue("InstallDir").ToString();

        if (Directory.Exists(retVal))
        {
          // do nothing
        }
        else if (Directory.Exists(@"C:\Program Files\Zalvevia\ZalveviaLCM"))
        {
          retVal = @"C:\Program Files\Zalvevia\ZalveviaLCM";
        }
        else if (Directory.Exists(@"C:\Program Files (x86)\Quanta\ZalveviaLCM"))
        {
          retVal = @"C:\Program Files (x86)\Quanta\ZalveviaLCM";
        }

        // This closes the root HKEY_CURRENT_USER handle, not the opened subkey.
        Registry.CurrentUser.Close();
				
			}
			catch (Exception)
			{
				MessageBox.Show("CM: Can't find Pelrolia's LTE registry information!", "Connection Manager Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return "";
			}

			return retVal;
		}

    public static string getProductDirectory()
    {
      string baseDir = getBaseDirectory();
      // default approach
      if (baseDir != "")
      {
        try
        {
          // Precedence is: the product folder this executable runs from, then ProductInUse, then
          // ProductInUseDefault. Any missing value throws, and the method then returns an empty
          // string.
          string retVal = getProductOfThisConnectionManager();
          // backward compability check
          if (string.IsNullOrEmpty(retVal))
          {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, false);
            retVal = key.GetValue("ProductInUse").ToString();
            Registry.CurrentUser.Close();

            if (string.IsNullOrEmpty(retVal))
            {
              key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, false);
              retVal = key.GetValue("ProductInUseDefault").ToString();
              Registry.CurrentUser.Close();

              if (string.IsNullOrEmpty(retVal))
                throw new Exception("No product seems to be installed on the computer.");

              return baseDir + "\\" + retVal;
            }
            else
            {
              return baseDir + "\\" + retVal;
            }
          }
          else
          {
            return baseDir + "\\" + retVal;
          }
        }
        catch (Exception)
        {
          return "";
        }
        // end of default approach
      }
      else
        return "";
    }

    public static string getUeControlDir()
    {
      string retVal = getProductDirectory();
      // The per-product script folder is preferred; otherwise the Tools folder under the base
      // directory is used. An empty string means neither folder exists.
      if (retVal != "" && Directory.Exists(retVal+"\\Internals\\Scripts\\ue_control\\"))
        return retVal + "\\Internals\\Scripts\\ue_control\\";
      else
      {
        retVal = getBaseDirectory() + "\\Tools\\Internals\\Scripts\\ue_control\\";
        if (Directory.Exists(retVal))
          return retVal;
        else
          return "";
      }
    }

    public static string getProductOfThisConnectionManager()
    {
      string baseDir = getBaseDirectory();
      string curDir = Application.StartupPath;
      string retVal = "";
      // The product is the first folder below the base directory. For base "C:\A" and startup
      // "C:\A\Prod\Tools\ConnectionMgr" the result is "Prod". StartsWith is case-sensitive, so a
      // path that differs only in case yields an empty string.
      if(baseDir != "" && curDir.StartsWith(baseDir))
      {
        // Replace removes every occurrence of baseDir, not just the leading one.
        retVal = curDir.Replace(baseDir, "");
        retVal = retVal.Trim(new char[] { '\\', '/', ' ' });
        retVal = retVal.Split(new char[] { '\\', '/' })[0];
      }
      

      return retVal;
    }

    public static string getDumpDir()
    {
      try
      {
        // The installer puts all relevant data under the "Software\Pelrolia Semiconductor\ALT3100" key
        RegistryKey key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, false);
        return key.GetValue(REGISTRY_DUMP_DIR_NAME).ToString();
      }
      catch (Exception)
      {
        return null;
      }
    }

		/// <summary>
		/// Reads the value of a certain key from the registry.
		/// The Key is being searched directly under: HKEY_CURRENT_USER\Software\Pelrolia Semiconductor\ALT3100
		/// </summary>
		/// <param name="subkey">The name of the key.</param>
		/// <returns>The key's value if being found, otherwise null.</returns>
		public static string ReadFromLocalRegistry(string subkey, string valueName)
		{
			string retStr = "";
			try
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, false);
			  RegistryKey tmpKey = key.OpenSubKey(subkey);
				if (tmpKey == null)
				{
					return null;
				}

				// A non-string registry value makes the cast throw, which sends it to the defaults
				// in the catch block.
				retStr = (string) tmpKey.GetValue(valueName);

				return (string) tmpKey.GetValue(valueName);
			}
			catch (Exception)
			{
        if (valueName == USB_DEVICE_PID_STRING)
          retStr = "0x0041";
        if (valueName == USB_DEVICE_VID_STRING)
          retStr = "0x216F";
        if (valueName == USB_DEVICE_PID_OP_STRING)
          retStr = "0x0042;0x0043;0x0044;0x0045;0x0047";
        if (valueName == USB_DEVICE_VID_OP_STRING)
          retStr = "0x216F";

				return retStr;
			}
		}

    /// <summary>
    /// Reads the value of a certain key from the registry.
    /// The Key is being searched under directory HKEY_CURRENT_USER\Software\Pelrolia Semiconductor\ALT3100
    /// </summary>
    /// <param name="subkey">The directory inside Subfolder that is being searched under subfolder "Software\Pelrolia Semiconductor\ALT3100".</param>
    /// <returns>The key's value if being found, otherwise null.</returns>
    public static string ReadConnectionManagerKeyFromRegistry(string subkeyInPelrolia, string valueName)
    {
      try
      {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, false);
        RegistryKey tmpKey = key.OpenSubKey(subkeyInPelrolia);
        if (tmpKey == null)
        {
          return null;
        }

        // Returns null when the subkey or the value is missing. Other failures also return null
        // after a message box.
        return (string)tmpKey.GetValue(valueName);
      }
      catch (Exception exc)
      {
        MessageBox.Show("CM: Failed Reading registry " + valueName + "\n" + exc, "Connection Manager Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return null;
      }
    }

    public static string ReadConnectionManagerKeyFromRegistry(string valueName)
    {
      try
      {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, false);
        return (string)key.GetValue(valueName);
      }
      catch (Exception exc)
      {
        MessageBox.Show("CM: Failed Reading registry " + valueName + "\n" + exc, "Connection Manager Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return null;
      }
    }

    public static bool WriteConnectionManagerKeyToRegistry(string subkeyInPelrolia, string valueName, object value)
    {
      try
      {
        // The install key is created on first write. The value type follows the object passed in
        // (string, int and so on).
        RegistryKey key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, true);
        if (key == null)
        {
          Registry.CurrentUser.CreateSubKey(INSTALL_ENTRY_POINT);
          key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, true);
        }
        RegistryKey tmpKey = key.CreateSubKey(subkeyInPelrolia);
        tmpKey.SetValue(valueName, value);
                return true;
      }
            catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Writes directly under the install key; false means the write failed for any reason.
    /// </summary>
    public static bool WriteConnectionManagerKeyToRegistry(string valueName, object valueObject)
    {
      try
      {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, true);
        if (key == null)
        {
          Registry.CurrentUser.CreateSubKey(INSTALL_ENTRY_POINT);
          key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, true);
        }
        key.SetValue(valueName, valueObject);
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    public static DialogResult PasswordBox(string title, string promptText, ref string value)
    {
      Form form = new Form();
      Label label = new Label();
      TextBox textBox = new TextBox();
      Button buttonOk = new Button();
      Button buttonCancel = new Button();

      form.Text = title;
      label.Text = promptText;
      textBox.Text = value;
      textBox.PasswordChar = '*';

      buttonOk.Text = "OK";
      buttonCancel.Text = "Cancel";
      buttonOk.DialogResult = DialogResult.OK;
      buttonCancel.DialogResult = DialogResult.Cancel;

      label.SetBounds(9, 17, 372, 13);
      textBox.SetBounds(12, 36, 372, 20);
      buttonOk.SetBounds(228, 72, 75, 23);
      buttonCancel.SetBounds(309, 72, 75, 23);

      label.AutoSize = true;
      textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
      buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

      form.ClientSize = new System.Drawing.Size(396, 107);
      form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
      // The width is set after the controls are added, so the auto-sized label's Right is final.
      // The dialog stays at least 300 pixels wide.
      form.ClientSize = new System.Drawing.Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
      form.FormBorderStyle = FormBorderStyle.FixedDialog;
      form.StartPosition = FormStartPosition.CenterScreen;
      form.MinimizeBox = false;
      form.MaximizeBox = false;
      form.AcceptButton = buttonOk;
      form.CancelButton = buttonCancel;

      // ShowDialog is modal. value is written back even on Cancel, so callers must check the
      // result before using it.
      DialogResult dialogResult = form.ShowDialog();
      value = textBox.Text;
      form.Dispose();
      return dialogResult;
    }

    private static void NumbersInputBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      int outNumber = 0;
      //only to support delete key
      if (e.KeyChar != (char)8)
      {
        // Only a single decimal digit is accepted; every other key except backspace is swallowed.
        // Pasting still goes around this filter.
        e.Handled = !Int32.TryParse(e.KeyChar.ToString(), out outNumber);
      }
    }

    private static void StringInputBox_KeyPress(object sender, KeyPressEventArgs e)
    {
     // do nothing
    }

    public static DialogResult InputBox(bool isNumber, string title, string promptText, ref string value, int length)
    {
      Form form = new Form();
      Label label = new Label();
      TextBox textBox = new TextBox();
      Button buttonOk = new Button();
      Button buttonCancel = new Button();

      form.Text = title;
      label.Text = promptText;

      buttonOk.Text = "OK";
      buttonCancel.Text = "Cancel";
      buttonOk.DialogResult = DialogResult.OK;
      buttonCancel.DialogResult = DialogResult.Cancel;

      // MaxLength limits typed input only; the number filter below still allows any count of
      // digits up to this length.
      textBox.MaxLength = length;
      if (isNumber)
      {
        textBox.KeyPress += NumbersInputBox_KeyPress;
      }
      else
      {
        textBox.KeyPress += StringInputBox_KeyPress;
      }

      label.SetBounds(9, 17, 372, 13);
      textBox.SetBounds(12, 36, 372, 20);
      buttonOk.SetBounds(228, 72, 75, 23);
      buttonCancel.SetBounds(309, 72, 75, 23);

      label.AutoSize = true;
      textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
      buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

      form.ClientSize = new System.Drawing.Size(396, 107);
      form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
      form.ClientSize = new System.Drawing.Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
      form.FormBorderStyle = FormBorderStyle.FixedDialog;
      form.StartPosition = FormStartPosition.CenterScreen;
      form.MinimizeBox = false;
      form.MaximizeBox = false;
      form.AcceptButton = buttonOk;
      form.CancelButton = buttonCancel;

      DialogResult dialogResult = form.ShowDialog();
      value = textBox.Text;
      form.Dispose();
      return dialogResult;
    }

    public static void exitApplication()
    {
      /*
       * post the exit message to the open instance. The open instance will do the exit work
       * (0xFFFF is HWND_BROADCAST)
       */
      Win32Api.PostMessage(new IntPtr(0xFFFF), WM_TERMINATEINSTANCE, IntPtr.Zero, IntPtr.Zero);
    }

		/// <summary>
		/// Reads the application version from the registry. The Key is being searched under:
		/// HKEY_CURRENT_USER\Software\Pelrolia Semiconductor\ALT3100
		/// </summary>
		/// <returns>Application version string if being found, otherwise null.</returns>
		public static string getApplicationVersion()
		{
			try
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, false);
				return key.GetValue("Version").ToString();
			}
			catch (Exception)
			{
				MessageBox.Show("CM: Failed Reading Version from registry ", "Connection Manager Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}
		}

    /// <summary>
    /// Reads the software infrastructure version from the registry. The Key is being searched under:
    /// HKEY_CURRENT_USER\Software\Pelrolia Semiconductor\ALT3100
    /// </summary>
    /// <returns>Software infrastructure version string if being found, otherwise null.</returns>
    public static string getSwInfraVersion()
    {
      try
      {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(INSTALL_ENTRY_POINT, false);
        return key.GetValue("SwInfraVersion").ToString();
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Check if PC contains any driver with "strValue" in key "keyName" in Registry.
    /// </summary>
    /// <param name="driverSubKey">the drivers main name</param>
    /// <param name="keyName">the drivers main key that contains details about the driver</param>
    /// <param name="strValue">the string value that must be in the key value - in our case the vendor name</param>
    /// <returns></returns>
    public static bool isDriverKeyInRegistry(string driverSubKey, string keyName, string strValue)
    {
      bool found = false;
      try
      {

        // Only the first level of subkeys below the driver key is searched, with a case-sensitive
        // substring match. A missing driver key throws, and the method returns false.
        RegistryKey key = Registry.LocalMachine.OpenSubKey(DRIVER_INSTALL_ENTRY_POINT + @"\" + driverSubKey, false);
        string subKeyName;
        RegistryKey subKey;
        string subKeyValue;
        foreach (string sub in key.GetSubKeyNames())
        {
          subKeyName = sub;
          subKey = key.OpenSubKey(subKeyName);
          if (subKey != null)
          {
            if (subKey.GetValue(keyName) != null)
            {
              subKeyValue = subKey.GetValue(keyName).ToString();
              if (subKeyValue.IndexOf(strValue) != -1)
              {
                return true;
              }
            }
          }
        }
      }
      catch(Exception)
      {
        Debug.WriteLine("isDriverKeyInRegistry: Empty Exception");
      }

      return found;
    }

    /// <summary>
    /// this method check the IP text data
    /// </summary>
    /// <param name="tRemoteIP">the IPv4 address</param>
    /// <param name="e">the IPv4 address to check</param>
    /// <param name="len">the len of the address</param>
    /// <returns>the process results</returns>
    private static bool ReplaceSelectionOrInsert(TextBox tRemoteIP, KeyPressEventArgs e, int len)
    {
      int pos = tRemoteIP.SelectionStart;
      int length = tRemoteIP.SelectionLength;
      string text;
      if (length > 0)
      {
        // The selection is removed first. Backspace then only deletes it, while any other key
        // replaces it, and the caret is moved just past the inserted character.
        text = tRemoteIP.Text.Remove(pos, length);
        if (e.KeyChar == (char)8) // BACKSPACE
        {
          tRemoteIP.Text = text;
          e.Handled = true;
          tRemoteIP.SelectionStart = pos;
          return true;
        }
        tRemoteIP.Text = text.Insert(pos, e.KeyChar.ToString());
        e.Handled = true;
        tRemoteIP.SelectionStart = pos + 1;
        return true;
      }
      else if (length == 0 && tRemoteIP.SelectionStart > 0 && tRemoteIP.SelectionStart < len)
      {
        text = tRemoteIP.Text;
        if (e.KeyChar == (char)8) // BACKSPACE
        {
          tRemoteIP.Text = text.Remove(pos - 1, 1);
          tRemoteIP.SelectionStart = pos - 1;
        }
        else
        {
          tRemoteIP.Text = text.Insert(pos, e.KeyChar.ToString());
          tRemoteIP.SelectionStart = pos + 1;

        }
        e.Handled = true;
        return true;
      }
      return false;
    }


    public static bool IsValidIP(string addr)
    {
      //Create our Regular Expression object  
      string regex = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";

      System.Text.RegularExpressions.Regex rx =
           new System.Text.RegularExpressions.Regex(regex);

      //boolean variable to hold the status
      bool valid = false;
      
      //check to make sure an ip address was provided
      if (addr == "")      {        //no address provided so return false        
        valid = false;   
      }
      else
      {
        //address provided so use the IsMatch Method 
        //of the Regular Expression object     
        valid = rx.IsMatch(addr, 0);
      }

      return valid;
    }

    ////////////////////////////////////////////////////////////////////
    //  wrapper method to the IP text data check functionality
    /// <summary>
    /// this method check the IP text data
    /// </summary>
    /// <param name="tRemoteIP">the IPv4 address</param>
    /// <param name="e">the IPv4 address to check</param>
    /// <returns></returns>
    static int digitPos = 0;
    static int DelimitNumber = 0;
    public static void checkIsIpAddr(TextBox tRemoteIP, KeyPressEventArgs e)
    {
      int addrLen = tRemoteIP.Text.Length;
      int lastPointPos = tRemoteIP.Text.LastIndexOf(".");

      // Clipboard and undo control characters pass through unchecked. Pasted text is not validated
      // here and does not update the counters.
      if ((e.KeyChar == (char)3) || // CTRL + C
          (e.KeyChar == (char)22) || // CTRL + V
          (e.KeyChar == (char)24) || // CTRL + X
          (e.KeyChar == (char)26)) // CTRL + Z
      {
        e.Handled = false;
      }
      else if (Char.IsDigit(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == '\b')
      {
        // When the whole text is selected, typing starts a fresh address, so the static dot and
        // digit counters are reset along with the text.
        if (tRemoteIP.SelectionLength == addrLen) 
        {
          lastPointPos = -1;
          digitPos = 0;
          DelimitNumber = 0;
          tRemoteIP.Text = null;
        }
        else
        {
          // A caret inside the text or a non-empty selection is handled by
          // ReplaceSelectionOrInsert, which edits the text itself and marks the key handled. In
          // that case the dot and digit counters are not updated.
          if (ReplaceSelectionOrInsert(tRemoteIP, e, addrLen))
            return;
        }
        string text = tRemoteIP.Text;

        //Handle Backspace with '.' , deduct the points number
        if (e.KeyChar != (char)8) // (char)8 is backspace
        {
          if (e.KeyChar != '.') // This part is for KeyChar of digit
          {
            // digitPos counts the digits after the last dot. For "10.2" with '5' typed: addrLen 4,
            // lastPointPos 2, digitPos 2, and the key goes in normally. A dot at index 0 falls to
            // the increment branch.
            if (lastPointPos > 0)
              digitPos = addrLen - lastPointPos;
            else
              digitPos++;

            if (digitPos == 3)
            {
              // Reached with two digits already in the octet and a third typed, so the
              // concatenation is at most three digits and int.Parse cannot overflow; a result above
              // 255 refuses the key.
              string tmp = tRemoteIP.Text.Substring(lastPointPos + 1) + e.KeyChar;
              //Check if the number of tmp type int(32) is bigger than 255 or not.
              if (int.Parse(tmp) > 255)
              {
                e.Handled = true;
              }
              else
              {
                if (DelimitNumber < 3)
                {
                  //If the number typed is valid, add a '.' after it 
                  tRemoteIP.AppendText(e.KeyChar.ToString());
                  tRemoteIP.AppendText(".");
                  DelimitNumber++;
                  e.Handled = true;
                }
              }
            }
            //disable user typing an invalid char 
            if (digitPos == 4)
            {
              //If this is the last address between the point
              //  append '.' automatically. 
              if (DelimitNumber < 3)
              {
                tRemoteIP.AppendText(".");
                DelimitNumber++;
              }
              else
                e.Handled = true;
            }
          }
          else //This part for KeyChar of '.'
          {
            // A fourth dot is refused. The TrimEnd call below discards its result, so the text is
            // not changed.
            if (DelimitNumber + 1 > 3)
            {
              e.Handled = true;
              tRemoteIP.Text.TrimEnd(new char[] { e.KeyChar });
            }
            else
            {
              //We can't have text like ensuring .xxxx
              if (tRemoteIP.Text.EndsWith("."))
              {//the user might flood this '.' into 
                //tRemoteIp and program doesn't block it, 
                //so we must check these and get rid of them
                e.Handled = true;
              }
              else
              {
                DelimitNumber++;
              }
            }
          }// End of else part of KeyChar=='.'
        }// end of if of KeyChar!=8
        else // This part is for KeyChar of backspace
        {
          e.Handled = false;
          // Backspace at a dot (the dot is the last character) removes one counted delimiter.
          // Otherwise digitPos becomes the count left after the erased digit.
          if (addrLen - lastPointPos == 1)
          {
            DelimitNumber--;
            if (lastPointPos > -1)
            {
              digitPos = addrLen - lastPointPos;
            }
            else
              digitPos--;
          }
          else
          {
            if (lastPointPos > -1)
              digitPos = addrLen - lastPointPos - 1;
            else
              digitPos = addrLen - 1;
          }
        }// End of else of Keychahr==8
      }// End of is digit
      else //This part is for other keychar
      {
        e.Handled = true;
      }// End of else (other & none of them is backspace or .)
    } // End of method

    public static List<string> GetPelroliaPortNames(bool doNotIncludeHosted)
    {
      List<string> retList = new List<string>();

      string usbEnumLoc = @"SYSTEM\CurrentControlSet\Enum\USB";
      RegistryKey key = Registry.LocalMachine.OpenSubKey(usbEnumLoc);
      if (key != null)
      {
        string[] valueNames = key.GetSubKeyNames();
        foreach (string sub in valueNames)
        {
        string subKeyName = sub;
          // The prefix compare is lowercase, so it works for any casing of the USB vendor folder
          // name. With doNotIncludeHosted set, the hosted device's PID folder is skipped.
          if (subKeyName.ToLower().StartsWith("vid_216f"))
          {
            if (doNotIncludeHosted && subKeyName.ToLower().StartsWith("vid_216f&pid_0041"))
              continue;
        RegistryKey subKey = key.OpenSubKey(subKeyName);
        string[] subKeyInstances = subKey.GetSubKeyNames();
        foreach (string subInstance in subKeyInstances)
        {
          // Each device instance keeps its COM port name under Device Parameters; instances
          // without one are skipped.
          RegistryKey devParamKey = subKey.OpenSubKey(subInstance + @"\Device Parameters");
          if (devParamKey != null)
          {
            object portNameObj = devParamKey.GetValue("PortName");
            if (portNameObj != null)
                retList.Add((string)portNameObj);
          }
        }
      }
        }
      }

      return retList;
    }

    public static bool playMediaFile(string fileName)
    {
      // Play is asynchronous, and the method always returns true, whether or not the file loads.
      System.Media.SoundPlayer player = new SoundPlayer();
      player.SoundLocation = fileName;
        player.Play();
      return true;
    }

    /// <summary>
    /// CreateLocalRegistry
    /// </summary>
    public static void CreateLocalRegistry()
    {
      try
      {
        // Defaults are written only when the vendor key is absent under HKLM\SOFTWARE. Opening
        // SOFTWARE for writing needs administrator rights; without them the catch block swallows
        // the failure and nothing is written.
        if (!IsRegeditExit("Pelrolia Semiconductor"))
        {

          WriteLocalMachineValue("ConnectionManager","C:\\Program Files (x86)\\Zalvevia\\ZalveviaLCM\\Tools\\ConnectionMgr\\ConnectionMgr.exe");
      
          WriteLocalMachineValue(REGISTRY_DUMP_DIR_NAME,"C:\\ProgramData\\Pelrolia\\ALT3100\\Dump");
          WriteLocalMachineValue("InstallDir","C:\\Program Files (x86)\\Zalvevia\\ZalveviaLCM");
          WriteLocalMachineValue("OfflineMaxLogSize","100000000");
          WriteLocalMachineValue("OfflineMaxNumLogFiles","40");
          WriteLocalMachineValue("Receive_Port","5000");
          WriteLocalMachineValue("RelayMaxLogSize","100000000");
          WriteLocalMachineValue("RelayMaxNumLogFiles","40");
          WriteLocalMachineValue("SwInfraVersion","2013-02-20");
          WriteLocalMachineValue("Version","04.05.06.00.14.TF");

          WriteLocalMachineDeviceValue(USB_DEVICE_PID_STRING,"0x0041");
          WriteLocalMachineDeviceValue(USB_DEVICE_PID_OP_STRING,"0x0042;0x0043;0x0044;0x0045;0x0047");
          WriteLocalMachineDeviceValue(USB_DEVICE_VID_STRING,"0x216F");
          WriteLocalMachineDeviceValue(USB_DEVICE_VID_OP_STRING,"0x216F");

          WriteLocalMachineDeviceValue(REGISTRY_DL_EARFCN_KEY_NAME,"2750");
          WriteLocalMachineDeviceValue("General Device Name","Host Diagnostics Interface");
          WriteLocalMachineDeviceValue("Lte Usb Device Name","Pelrolia LTE USB Device");
          WriteLocalMachineDeviceValue("Remote Device IP","10.0.0.1");
          WriteLocalMachineDeviceValue("Remote Device Port","5555");
          WriteLocalMachineDeviceValue(VIRTUAL_COMM_PORT_NAME,"Pelrolia LTE");
          WriteLocalMachineDeviceValue(CDC_DEVICE_STRING,"Pelrolia LTE Network Interface.*");
          WriteLocalMachineDeviceValue("Cdc Control Name","Pelrolia LTE Network Control Interface");


          // The install values are mirrored under HKEY_CURRENT_USER, because the readers in this
          // class look only there.
          WriteCurrentUserValue("ConnectionManager", "C:\\Program Files (x86)\\Zalvevia\\ZalveviaLCM\\Tools\\ConnectionMgr\\ConnectionMgr.exe");
          WriteCurrentUserValue(REGISTRY_DUMP_DIR_NAME, "C:\\ProgramData\\Pelrolia\\ALT3100\\Dump");
          WriteCurrentUserValue("InstallDir", "C:\\Program Files (x86)\\Zalvevia\\ZalveviaLCM");
          WriteCurrentUserValue("Supervisor Password", "1234");
        }

      }
      catch (Exception)
      {
        
      }
    }

    /// <summary>
    /// 写注册表到HKEY_LOCAL_MACHINE
    /// </summary>
    /// <param name="name">名称</param>
    /// <param name="tovalue">值</param>
    private static void  WriteLocalMachineValue(string name, string tovalue)
    {
      RegistryKey local = Microsoft.Win32.Registry.LocalMachine;
      RegistryKey Software = local.OpenSubKey("SOFTWARE", true);
      RegistryKey productKey = Software.CreateSubKey(@"Pelrolia Semiconductor\ALT3100");
      productKey.SetValue(name, tovalue);
    }

    private static void WriteLocalMachineDeviceValue(string name, string tovalue)
    {
      RegistryKey local = Microsoft.Win32.Registry.LocalMachine;
      RegistryKey Software = local.OpenSubKey("SOFTWARE", true);
      RegistryKey deviceKey = Software.CreateSubKey(@"Pelrolia Semiconductor\ALT3100\Device Information");
      deviceKey.SetValue(name, tovalue);
    }

  private static void WriteCurrentUserValue(string name, string tovalue)
    {
      RegistryKey local = Microsoft.Win32.Registry.CurrentUser;
      RegistryKey Software = local.OpenSubKey("SOFTWARE", true);
      RegistryKey productKey = Software.CreateSubKey(@"Pelrolia Semiconductor\ALT3100");
      productKey.SetValue(name, tovalue);
    }
  
    private static bool IsRegeditExit(string name)
    {
      bool _exit = false;
      
      string[] subkeyNames;
      RegistryKey local = Microsoft.Win32.Registry.LocalMachine;
      RegistryKey Software = local.OpenSubKey("SOFTWARE", true);
      subkeyNames = Software.GetSubKeyNames();
      foreach (string keyName in subkeyNames)
      {

        // The match is case-sensitive and checks only the direct children of SOFTWARE.
        if (keyName == name)
        {
          _exit = true;
          return _exit;
        }
      }
      return _exit;
    }

public class ScrollingListBox : ListBox
{ 
      public event ScrollEventHandler Scrolled;

      const Int32 MOVE_END = 7;

      private System.ComponentModel.Container components = null;

      public ScrollingListBox()
      {
        InitializeComponent();
      }

      protected override void Dispose(bool disposing)
      {
        if (disposing)
        {
          if (components != null)
          {
            components.Dispose();
          }
        }
        base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
        components = new System.ComponentModel.Container();
      }

      protected override void WndProc(ref Message msg)
      {
        // Only vertical scroll messages are inspected. The base handler always runs afterwards, so
        // the default scrolling is kept.
        if (msg.Msg == 0x115) // WM_VSCROLL
        {
          // Not sure how this would ever happpen, but better be safe
          if (Scrolled != null)
          {
            // Gotta get extra information that Microsoft so kindly hides
            Win32Api.ScrollInfoStruct SI = new Win32Api.ScrollInfoStruct();

            // 23 = SIF_ALL = SIF_POS + SIF_TRACKPOS + SIF_RANGE + SIF_PAGE
            SI.fMask = 23;

            SI.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(SI);
            Win32Api.GetScrollInfo(msg.HWnd, V_SCROLL, ref SI);

            // We can now use the SI structure to pass to the user!
            ScrollEventArgs SE;

            // Using this IF statement, I could pass specific scroll events with the listbox
            if (msg.WParam.ToInt32() == 8) // SB_ENDSCROLL
            {
              // scrolling has ended
              SE = new ScrollEventArgs(ScrollEventType.EndScroll,  (SI.nPos + SI.nPage));
              
              Scrolled(this, SE);
            }
          }
          
        }

        base.WndProc(ref msg);
      }
}
   
}
}
