using System;
using System.Net;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;

namespace ConnectionMgr
{
	/// <summary>
	/// Wraps one device interface for AT command transactions. A transaction runs from sending a
	/// command to reading its reply, and only one runs at a time. Command text is also kept in a
	/// history list.
	/// </summary>
	class Device
	{
		protected Mutex m_historyMutex;
		/// <summary>
		/// Binary semaphore that guards a whole transaction. sendCommandToDevice takes it, and
		/// readResponseFromDevice releases it in its finally block. Any caller that sends without
		/// reading must release it itself, as disconnectFromPlmn does.
		/// </summary>
		protected Semaphore m_transactionSemaphore;

		/// <summary>
		/// Right-to-left search, so the OK or ERROR found is the last one in the reply, which is
		/// the final result code.
		/// </summary>
		public Regex ERROR_OR_OK_REGEXP;
		
		public const bool PRINT_COMMAND = true;
		public const bool DO_NOT_PRINT = false;

		protected DeviceInterface m_deviceInterface;
		protected List<string> m_commandsHistory;

        private MainForm m_mainForm;

        /// <summary>
        /// Constructor
        /// </summary>
        public Device(MainForm form)
        {
            m_mainForm = form;
            m_transactionSemaphore = new Semaphore(1, 1);
			m_historyMutex = new Mutex();
            m_commandsHistory = new List<string>();
            ERROR_OR_OK_REGEXP = new Regex(
						"(OK|ERROR)",
						RegexOptions.Compiled | 
						RegexOptions.RightToLeft);
        }

        /// <summary>
        /// Default timeout for sending data to the device
        /// </summary>
        public virtual int getDefaultSendTimeout()
        {
            // The base class returns 0 for every timeout except the DPDNACT one, so overriding
            // classes supply the real values. A zero timeout changes how a missed reply is
            // reported in readResponseFromDevice.
            return 0;
        }

        /// <summary>
        /// Default timeout for receiving data from the device
        /// </summary>
        public virtual int getDefaultRecvTimeout()
        {
            return 0;
        }

        /// <summary>
        /// Timeout for commands that take a long time to complete
        /// </summary>
        public virtual int getLongRecvTimeout()
        {
            return 0;
        }

        /// <summary>
        /// Timeout for commands that take a medium time to complete
        /// </summary>
        public virtual int getMediumRecvTimeout()
        {
            return 0;
        }

        /// <summary>
        /// Timeout for CFUN commands
        /// </summary>
        public virtual int getCfunRecvTimeout()
        {
            return 0;
        }

        /// <summary>
        /// Timeout for DPDNACT commands
        /// </summary>
        public virtual int getdpdTimeout()
        {
            return 10000;
        }

        /// <summary>
        /// Timeout for commands that are answered almost immediately
        /// </summary>
        public virtual int getVeryShortRecvTimeout()
        {
            return 0;
        }

        /// <summary>
        /// Sets the interface used to communicate with the device
        /// </summary>
        /// <param name="deviceInterface"> the device interface </param>
        public void setInterface(DeviceInterface deviceInterface)
        {
            m_deviceInterface = deviceInterface;
        }

		/// <summary>
		/// Private Function inserts a new command history line into the device history
		/// </summary>
		/// <param name="historyLine"> history line to save </param>
		private void addToCommandHistory(string historyLine)
		{
			// Commands may be sent from more than one thread, so list additions are serialised.
			m_historyMutex.WaitOne();
			m_commandsHistory.Add(historyLine);
			m_historyMutex.ReleaseMutex();
		}

        /// <summary>
        /// Function inserts new line to history text box and the log file
        /// </summary>
        /// <param name="historyLine"> The recieved message from device interface </param>
        private void addToHistory(string historyLine)
        {
            m_mainForm.addToLogListBox(historyLine);
        }

        /// <summary>
        /// Removes junk characters from data which was read
        /// </summary>
		/// <param name="dataSent"> Data we have sent, so that it will also be removed from response </param>
        /// <param name="response"> Data read from device </param>
        /// <returns> string containing final data read </returns>
        private string cleanUpResponse(string dataSent, string response)
        {
            // Strips the echoed command from one reply line and trims it. Example: dataSent
            // "AT+CSQ\r\n" is cut to "AT+CSQ". The line "AT+CSQ\r" then becomes "".
            string retStr = response;
			// Replaces the literal caret notations ^M and ^J with the real CR and LF characters
			// before trimming.
			retStr = retStr.Replace("^M", "\r");
			retStr = retStr.Replace("^J", "\n");

			for (; ; )
            {
				if (dataSent.IndexOf("\r") == -1)
				{
					break;
				}
				// Remove(index) drops everything from the first CR to the end, so only the text
				// before the first line break is matched as the echo.
				dataSent = dataSent.Remove(dataSent.IndexOf("\r"));
			}
			for (; ; )
			{
				if (dataSent.IndexOf("\n") == -1)
				{
					break;
				}
				dataSent = dataSent.Remove(dataSent.IndexOf("\n"));
			}

			// With an empty dataSent, IndexOf would match at position 0 and remove nothing, so the
			// check is skipped.
			if (dataSent != "")
			{
				if (retStr.IndexOf(dataSent) != -1)
				{
					// Only the first occurrence of the echo is removed.
					retStr = retStr.Remove(retStr.IndexOf(dataSent), dataSent.Length);
				}
			}
			retStr = retStr.Trim();

			return retStr;
        }

        /// <summary>
        /// Private function read the data from the deice until given string is read or timeout expires
        /// </summary>
        /// <param name="expectedRegExp"> regular expression to search in recieved string</param>
        /// <param name="recvTimeout"> timeout we allow until we stop listening </param>
		/// <param name="response"> device response to command </param>
		/// <param name="dataSent"> The last data we have sent to the device </param>
        /// <returns> true if desired regular expression has been detected, false otherwise </returns>
        private bool readFromDeviceUntil(Regex expectedRegExp, int recvTimeout, out string response, bool printToScreen, string dataSent)
        {
            // Reads chunks until the expected pattern appears in a chunk or receiveFromDevice
            // returns false, usually on timeout. The pattern is tested per chunk, not on the
            // accumulated text, so a match split across two chunks is not seen. With a null
            // pattern, one chunk is read and that counts as success.
            bool stayOnLoop = true;
            string tempResponse = "";
			
			response = "";

            try
            {
                while (
					stayOnLoop && 
					m_deviceInterface.receiveFromDevice(out tempResponse, recvTimeout))
                {
                    Match matchObj;

                    if (expectedRegExp != null)
                    {
						matchObj = expectedRegExp.Match(tempResponse);
                        if (matchObj.Success)
                        {
                            stayOnLoop = false;
                        }
                    }
                    else
                    {
                        stayOnLoop = false;
                    }

					// Lines that are empty after clean-up are dropped. Kept lines are stored raw,
					// not cleaned, so the echo and CRs stay in response for the callers' patterns.
					string[] respLines = tempResponse.Split('\n');
					foreach (string respLine in respLines)
					{
						string cleanStr = cleanUpResponse(dataSent, respLine);
						if (cleanStr != "")
						{
							if (printToScreen)
							{
                                addToHistory(cleanStr);
							}
							response = response + respLine + '\n';
						}
					}
			    }
            }
            catch (Exception)
            {
            }

            // Any exception from the interface ends the read and is swallowed. The result then
            // reflects only whether a match had already been seen.
            return !stayOnLoop;
        }

        private void checkForSmsMessageReceived(string readLine)
        {
            bool smsMessageReceived = false;
        }

        /// <summary>
        /// Helper that returns matching timeout value for data we're going to send
        /// </summary>
        /// <param name="data"> the data we intend to send to device later on </param>
        /// <returns> timeout we allow until we decide we have no response and return an error </returns>
        public int getMatchingTimeoutForData(string data)
        {
            // Order matters: CFUN=4 and CFUN=0 must be tested before the generic CFUN= so they get
            // the long timeout. Matching is on the upper-cased text, so "at+cfun=4" matches too.
            int matchingTimeout = getDefaultRecvTimeout();

			Match cgattMatch = Regex.Match(data.ToUpper(), @"CGATT\s*=");
			Match copsMatch = Regex.Match(data.ToUpper(), @"COPS=");
			Match dpdnactMatch = Regex.Match(data.ToUpper(), @"DPDNACT=");
			Match cfun4Match = Regex.Match(data.ToUpper(), @"CFUN=4");
            if (cgattMatch.Success
                || copsMatch.Success
                || cfun4Match.Success)
            {
                return getLongRecvTimeout();
            }
            else if (dpdnactMatch.Success)
            {
                // This value is fixed here and is not taken from getdpdTimeout, so an override of
                // that method has no effect on this path.
                return 10000;
            }
			
			Match endAllConnectionMatch = Regex.Match(data.ToUpper(), @"CFUN=0");
			if (endAllConnectionMatch.Success)
			{
				return getLongRecvTimeout();
			}
			
			Match cfunMatch = Regex.Match(data.ToUpper(), @"CFUN=");
			Match simRefreshMatch = Regex.Match(data.ToUpper(), @"SIMREFRESH");
			if (cfunMatch.Success
				|| simRefreshMatch.Success)
			{
				return getCfunRecvTimeout();
			}
			Match dnlimgMatch = Regex.Match(data.ToUpper(), @"DNLIMG");
			Match assertMatch = Regex.Match(data.ToUpper(), @"ASSERT|LSTASSRT");
			if (dnlimgMatch.Success
				|| assertMatch.Success)
			{
				return getMediumRecvTimeout();
			}

            // This is an exact comparison, so only the bare AT command with CRLF gets the very
            // short timeout.
            if (data == "AT\r\n")
            {
                return getVeryShortRecvTimeout();
            }
			
			return matchingTimeout;
        }

        /// <summary>
        /// Private function sends an arbitrary data to the device and waits for OK/ERROR response
        /// </summary>
        /// <param name="data"> data to send to device </param>
		/// <param name="printToScreen"> true if we want printing on the device window </param>
        /// <returns> true if send OK, false otherwise </returns>
        private bool sendAndCheckCommandToDevice(string data, out string response, bool printToScreen)
        {
			// Succeeds only if the send works, a final OK or ERROR arrives within the timeout, and
			// the text contains OK. Because the search is a substring search, an OK inside other
			// reply text also counts.
			response = "";
			
            if (!sendCommandToDevice(data, printToScreen))
                return false;

            if (!readResponseFromDevice(data, ERROR_OR_OK_REGEXP, out response, printToScreen))
				return false;

            Regex regexObjOk = new Regex("OK", RegexOptions.RightToLeft);
            Match matchObjOk = regexObjOk.Match(response);
            if (matchObjOk.Success)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Public function sends an arbitrary data to the device
        /// </summary>
        /// <param name="data"> data to send to device </param>
		/// <param name="printToScreen"> true if we want printing on the device window </param>
        /// <returns> true if send OK, false otherwise </returns>
        public bool sendCommandToDevice(string data, bool printToScreen)
        {
			string response = "temp";
			
            // Every command is trimmed and ends with exactly one CRLF. The history entry and the
            // timeout lookup both see this form.
            data = data.Trim() + "\r\n";

			addToCommandHistory(data);

            // If the interface cannot connect, the semaphore has not yet been taken, so nothing
            // needs releasing on this path.
            if (m_deviceInterface == null ||
                !m_deviceInterface.connectInterface())
            {
                if (printToScreen)
                {
                    addToHistory("");
                    addToHistory("> " + data);
                    addToHistory(">>> Can not connect interface");
                }
                return false;
            }

            // Held until readResponseFromDevice runs, or released below if the send fails. On
            // success this method returns while still holding it.
            m_transactionSemaphore.WaitOne();
            if (printToScreen)
            {
                addToHistory("");
                addToHistory("> " + data);
            }

            if (m_mainForm.isLocalDevice())
            {
                // For a local device, any unread input is drained first with a zero timeout, so
                // leftover output from an earlier command is not taken as this reply.
                readFromDeviceUntil(null, 0, out response, false, "");
            }

            if (!m_deviceInterface.sendDataToInterface(data))
            {
                m_transactionSemaphore.Release();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Function reads data from device until reg exp matches
        /// </summary>
        /// <param name="data"> data to send to device</param>
        /// <param name="expectedRegExp"> initial expected regular expression</param>
        /// <param name="response"> data recieved</param>
        /// <param name="printToScreen"> true if we want printing on the device window</param>
        /// <returns> true if we got the expected regular expression, false otherwise </returns>
        public bool readResponseFromDevice(string data, Regex expectedRegExp, out string response, bool printToScreen)
        {
			bool success = false;
			response = "temp";

			// check timeout for typical data we're going to send to device
			int recvTimeoutOfData = getMatchingTimeoutForData(data);
			// At a technician PC, timeouts shorter than the medium one are made ten times longer;
			// for example 500 ms becomes 5000 ms. A zero timeout stays zero.
			if (CommonUtilities.m_deviceLocationMode == 
				"TechnitionPC")
			{
				if (recvTimeoutOfData < getMediumRecvTimeout())
				{
					recvTimeoutOfData = 10 * recvTimeoutOfData;
				}
			}

            try
            {
				success = readFromDeviceUntil(expectedRegExp, recvTimeoutOfData, out response, printToScreen, data);

                if (!success)
                {
					if (printToScreen)
					{
						// With a zero timeout, no final code is expected, so a missing match is
						// shown as OK instead of a timeout. The method still returns false.
						if (recvTimeoutOfData != 0)
						{
                            addToHistory(">>> Command timeout!");
                        }
						else
						{
                            addToHistory("OK");
                        }
					}
                    if (!m_mainForm.isLocalDevice())
                    {
                    }
                }
            }
            finally
            {
                // This releases the semaphore taken in sendCommandToDevice. Call this method only
                // after a successful send, or the count goes above its maximum and Release throws.
                m_transactionSemaphore.Release();
            }

            return success;
        }

        /// <summary>
        /// Function sends a command to device and wait until expected regular expression received
        /// </summary>
        /// <param name="data"> data to send to device </param>
        /// <param name="expectedRegExp"> initial expected regular expression </param>
        /// <param name="response"> data recieved </param>
        /// <param name="printToScreen"> true if we want printing on the device window </param>
        /// <returns> true if we got the expected regular expression, false otherwise </returns>
        private bool sendCommand(string data, Regex expectedRegExp, out string response, bool printToScreen)
        {
			response = "";
			
            if (!sendCommandToDevice(data, printToScreen))
            {
                return false;
            }

            return readResponseFromDevice(data, expectedRegExp, out response, printToScreen);
        }

        /// <summary>
        /// Function sets EarFcn value in device
        /// </summary>
        /// <param name="earfcn"> string containing EarFcn parameters </param>
        /// <returns></returns>
        public bool setEarFcn(string earfcn)
        {
            string response;
            return sendAndCheckCommandToDevice(ATCommandStrings.setEarFcnString(earfcn), out response, PRINT_COMMAND);
        }

        /// <summary>
        /// Function sets connection mode of device to manual PLMN
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool setManualConnectionToPlmn(string plmnName)
        {
            string response;
            string command = ATCommandStrings.setManualConnectionToPlmnString(plmnName);
				
            return sendAndCheckCommandToDevice(command, out response, PRINT_COMMAND);
        }
		
		/// <summary>
        /// Function sets connection mode of device to automatic PLMN
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool setConnectionToAutomaticPlmnMode()
        {
            string response;
			
            return sendAndCheckCommandToDevice(ATCommandStrings.setAutomaticConnectionToPlmnString(), out response, PRINT_COMMAND);
        }
		
        /// <summary>
        /// Function connects the device to PLMN
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool connectToPlmn()
        {
            string response;
			
			// If the device already reports the attached state, the connect command is skipped.
			// The comparison is exact, so any extra text or a different line ending leads to
			// sending the connect command.
			sendAndCheckCommandToDevice("at%CMATT?", out response, PRINT_COMMAND);
			bool retVal ;
			if (response == "%CMATT: 1\r\nOK\r\n")
			
				retVal = true;
			else
				 retVal=sendAndCheckCommandToDevice(ATCommandStrings.connectToPlmnString(), out response, PRINT_COMMAND);
			// A fixed 5 s pause after either path gives the connection time to settle before the
			// caller continues.
			Thread.Sleep(5000);
            return retVal;
        }

     public bool activateDefaultPdn(out string response)
        {
           
            return sendAndCheckCommandToDevice(ATCommandStrings.activateDefaultPdnString(), out response, PRINT_COMMAND);
        }

        /// <summary>
        /// Function disconnects the device from PLMN
        /// </summary>
        /// <param name="waitForResponse"> a bool indicating if response in needed </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool disconnectFromPlmn(bool waitForResponse)
        {
            if (waitForResponse)
            {
                string response;
                return sendAndCheckCommandToDevice(ATCommandStrings.disconnectFromPlmnString(), out response, PRINT_COMMAND);
            }

            // No reply is read here, so the semaphore that a successful send holds is released
            // directly. Without this, every later command would block.
            bool retVal = sendCommandToDevice(ATCommandStrings.disconnectFromPlmnString(), PRINT_COMMAND);
            if (retVal)
                m_transactionSemaphore.Release();
            addToHistory("(No wait for response)");
            return retVal;
        }

        /// <summary>
        /// Function derives a plmn connection NAS signaling
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool deactivateDefaultPdn()
        {
            string response;
            return sendAndCheckCommandToDevice(ATCommandStrings.deactivateDefaultPdnString(), out response, PRINT_COMMAND);
        }

        /// <summary>
        /// Function derives a plmn connection NAS signaling message
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool detachFromPlmn()
        {
            string response;
            return sendAndCheckCommandToDevice(ATCommandStrings.detachFromPlmnString(), out response, PRINT_COMMAND);
        }

        /// <summary>
        /// Function checks if the device is connected to PLMN
        /// </summary>
        /// <returns> true if connected, false otherwise </returns>
        public bool isConnectedToPLMN()
        {
            string response;
            if (!sendAndCheckCommandToDevice(ATCommandStrings.isConnectedToPLMNString(), out response, DO_NOT_PRINT))
            {
                return false;
            }

            // Connected only when the last DPDNACT state in the reply is 1.
            Regex connectModeRegexObj = new Regex("DPDNACT: (\\d)", RegexOptions.RightToLeft);
            Match matchObjCon = connectModeRegexObj.Match(response);
            if (matchObjCon.Success && matchObjCon.Groups[1].Value == "1")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function sets Copsresult to plmn name and reads plmn name
        /// </summary>
        /// <param name="mode"> modem connection mode </param>
        /// <param name="plmnName"> plmn name </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool getPlmn(out int mode, out string plmnName)
        {
            mode = 0;
            plmnName = "Unknown";
            string response;

            // Long alphanumeric format is set first, so the name that follows is the long operator
            // name.
            string command = ATCommandStrings.setCopsResultToLongAlphanumericString();
            if (!sendAndCheckCommandToDevice(command, out response, DO_NOT_PRINT))
            {
                return false;
            }

            if (!sendAndCheckCommandToDevice(ATCommandStrings.getPlmnNameAndConnectionModeString(), out response, DO_NOT_PRINT))
            {
                return false;
            }

            // The full form gives the mode and the quoted operator name. The short form gives only
            // the mode, for example when the device is not registered, and plmnName stays
            // "Unknown".
            Regex connectModeRegexObj = new Regex("\\+COPS: (\\d),\\d,\"(.*)\"", RegexOptions.RightToLeft);
            Regex connectModeRegexObj1 = new Regex("\\+COPS: (\\d)", RegexOptions.RightToLeft);

            Match matchObjCon = connectModeRegexObj.Match(response);
            Match matchObjCon1 = connectModeRegexObj1.Match(response);
            if (matchObjCon.Success)
            {
                mode = Convert.ToInt32(matchObjCon.Groups[1].Value.ToString());
                plmnName = matchObjCon.Groups[2].Value.ToString();
                return true;
            }
            else if (matchObjCon1.Success)
            {
                mode = Convert.ToInt32(matchObjCon1.Groups[1].Value.ToString());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function gets CREG information from device
        /// </summary>
        /// <param name="stat"> registered stat </param>
        /// <param name="cellId"> registered cell's id </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool getCregParameters(out CommonUtilities.CREGStat stat, out string cellId)
        {
            cellId = "";
            stat = CommonUtilities.CREGStat.NOT_REGISTERED;
            string response;
            if (!sendAndCheckCommandToDevice(ATCommandStrings.getCregParametersString(), out response, DO_NOT_PRINT))
            {
                return false;
            }

            // The spaced four-field form supplies the cell id. The compact form "+CREG: n,stat"
            // supplies only the state, and the cell id is set to "Unknown".
            Regex cregRegexObj = new Regex("\\+CREG: \\d, (\\d), \\w*, (\\w*)", RegexOptions.RightToLeft);
            Match cregMatch = cregRegexObj.Match(response);
            if (cregMatch.Success)
            {
                stat = (CommonUtilities.CREGStat)Convert.ToInt32(cregMatch.Groups[1].Value);
                cellId = cregMatch.Groups[2].Value;
                return true;
            }
            else
            {
                cregRegexObj = new Regex("\\+CREG: \\d,(\\d)", RegexOptions.RightToLeft);
                cregMatch = cregRegexObj.Match(response);
                if (cregMatch.Success)
                {
                    stat = (CommonUtilities.CREGStat)Convert.ToInt32(cregMatch.Groups[1].Value);
                    cellId = "Unknown";
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Function gets signal strength from device
        /// </summary>
        /// <param name="rssi"> received signal strength indictors</param>
        /// <param name="ber"> block error rate </param>
        /// <param name="rsrq"> reference signal receivered quality </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool getSignalStrength(out int rssi, out int ber, out int rsrq)
        {
            rssi = 0;
            ber = 0;
            rsrq = 0;
            string response;

            if (!sendAndCheckCommandToDevice(ATCommandStrings.getSignalStrengthString(), out response, DO_NOT_PRINT))
            {
                return false;
            }

            // The three numbers are taken from the last CSQ line. Only the first may be negative.
            Regex csqRegexObj = new Regex("CSQ: (-?\\d+),(\\d+),(\\d+)", RegexOptions.RightToLeft);
            Match csqMatch = csqRegexObj.Match(response);
            if (csqMatch.Success)
            {
                rssi = Convert.ToInt32(csqMatch.Groups[1].Value.ToString());
                ber = Convert.ToInt32(csqMatch.Groups[2].Value.ToString());
                rsrq = Convert.ToInt32(csqMatch.Groups[3].Value.ToString());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function gets measurement information from device
        /// </summary>
        /// <param name="type"> type of measurement </param>
        /// <param name="retVal"> the measurement return value </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool getDeviceMeasurement(MeasurementType type, out string retVal)
        {
            retVal = "N/A";
            string response;

            if (!sendAndCheckCommandToDevice(ATCommandStrings.getMeasurementValueString((int)type), out response, DO_NOT_PRINT))
            {
                return false;
            }

			Match regexMatch;			
            Regex regexObj = new Regex("");

			switch (type)
			{
				case MeasurementType.MEAS_RSRP:
					// Only the first of the three reported values is returned. The pattern needs
					// the OK that follows the line.
					regexObj = new Regex("RSRP: Reported = (.*),(.*),(.*)(\r|\n)+(OK)", RegexOptions.RightToLeft);
					break;
				case MeasurementType.MEAS_RSRQ:
					regexObj = new Regex("RSRQ: Reported = (.*),(.*),(.*)(\r|\n)+(OK)", RegexOptions.RightToLeft);
					break;
				case MeasurementType.MEAS_SINR:
                    regexObj = new Regex("SINR: Reported = (.*),(.*),(.*)(\r|\n)+(OK)", RegexOptions.RightToLeft);
					break;
				default:
					break;
			}
			
            regexMatch = regexObj.Match(response);
            if (regexMatch.Success)
            {
                retVal = regexMatch.Groups[1].Value.ToString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function gets SINR information from device
        /// </summary>
        /// <param name="sinrVal"> sinr return value </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool getSinrValue(out string sinrVal)
        {
            sinrVal = "N/A";
            string response;

            if (!sendAndCheckCommandToDevice(ATCommandStrings.getSinrValueString(), out response, DO_NOT_PRINT))
            {
                return false;
            }

            Match sinrMatch;
            Regex sinrRegexObj = new Regex("SINR: Reported = (.*),(.*),(.*)(\r|\n)+(OK)", RegexOptions.RightToLeft);
            sinrMatch = sinrRegexObj.Match(response);

            if (sinrMatch.Success)
            {
                sinrVal = sinrMatch.Groups[1].Value.ToString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function sends a command and reads the single word answered before OK
        /// </summary>
        /// <param name="command"> the command to send </param>
        /// <param name="strValue"> the value read </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool readGeneralString(string command, out string strValue)
        {
            // This placeholder text is also what callers see when the send fails or no word is
            // found.
            strValue = "No Card detected";
            if (m_deviceInterface == null)
            {
                return false;
            }

            string response;
            if (!sendAndCheckCommandToDevice(command, out response, PRINT_COMMAND))
            {
                return false;
            }

            Match strMatch;
            // Takes the last word before the final OK, for example "123456" from
            // "...\r\n123456\r\nOK".
            Regex strRegexObj = new Regex("(\\w+)(\r|\n)+(OK)", RegexOptions.RightToLeft);
            strMatch = strRegexObj.Match(response);
            if (strMatch.Success)
            {
                strValue = strMatch.Groups[1].Value.ToString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function reads the MAC package version from device
        /// </summary>
        /// <param name="versionInfo"> the version read </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool readVersion(out string versionInfo)
        {
            versionInfo = "No Card detected";
            if (m_deviceInterface == null)
            {
                return false;
            }

            string response;
            if (!sendAndCheckCommandToDevice(ATCommandStrings.readVersionString(), out response, PRINT_COMMAND))
            {
                return false;
            }

            Match versionMatch;
            Regex versionRegexObj = new Regex(@".*MAC Package Version:\s+(\w+)(\r|\n)+(.|\r|\n)+OK", RegexOptions.Multiline);
            versionMatch = versionRegexObj.Match(response);
            if (versionMatch.Success)
            {
                versionInfo = versionMatch.Groups[1].Value.ToString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function returns the commands sent to the device
        /// </summary>
        /// <returns> list of commands history lines </returns>
        public List<string> getCommandHistory()
        {
            return m_commandsHistory;
        }

        /// <summary>
        /// Function sends a reset command through the device interface
        /// </summary>
        public void sendResetCommand()
        {
            m_deviceInterface.sendResetCommand();
        }

        /// <summary>
        /// Function disconnects the device interface
        /// </summary>
        public void disconnectIntefrace()
        {
            if (m_deviceInterface != null)
            {
                m_deviceInterface.disconnectIntefrace();
            }
        }

        /// <summary>
        /// Function connects the device interface
        /// </summary>
        /// <returns> true if connected, false otherwise </returns>
        public bool connectIntefrace()
        {
            if (m_deviceInterface != null)
            {
                return m_deviceInterface.connectInterface();
            }
            return false;
        }

        /// <summary>
        /// Function checks if the device interface is connected
        /// </summary>
        /// <returns> true if connected, false otherwise </returns>
        public bool isConnectedIntefrace()
        {
            if (m_deviceInterface != null)
            {
                return m_deviceInterface.isInterfaceConnected();
            }
            return false;
        }

        /// <summary>
        /// Function gets the packet size to use when writing to the chip
        /// </summary>
        /// <returns> packet size, -1 on failure </returns>
        public int getPacketSizeToWrite()
        {
            int packetSize;
            string response = "";
            if (!sendAndCheckCommandToDevice(ATCommandStrings.getPacketSizeToWriteString(), out response, PRINT_COMMAND))
            {
                return -1;
            }

            // Right-to-left, so the packet size is the last number in the reply.
            Regex sizeRegexObj = new Regex("(\\d+)", RegexOptions.RightToLeft);
            Match sizeMatch = sizeRegexObj.Match(response);
            if (sizeMatch.Success)
            {
                packetSize = Convert.ToInt32(sizeMatch.Groups[1].Value.ToString());
                return packetSize;
            }

            return -1;
        }

        /// <summary>
        /// Function enters the device download mode
        /// </summary>
        /// <param name="response"> device response </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool enterDownloadMode(out string response)
        {
            return sendAndCheckCommandToDevice(ATCommandStrings.enterDownloadModeString(), out response, PRINT_COMMAND);
        }

        /// <summary>
        /// Function exits the device download mode
        /// </summary>
        /// <param name="response"> device response </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool exitDownloadMode(out string response)
        {
            return sendAndCheckCommandToDevice(ATCommandStrings.exitDownloadModeString(), out response, PRINT_COMMAND);
        }

        /// <summary>
        /// Function downloads a chunk of data to the chip
        /// </summary>
        /// <param name="chunk"> the data chunk </param>
        /// <param name="response"> device response </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool downloadChunkToChip(string chunk, out string response)
        {
            response = "";
            return sendAndCheckCommandToDevice(ATCommandStrings.downloadChunkToChipString(chunk), out response, DO_NOT_PRINT);
        }

        /// <summary>
        /// Function opens a new radio bearer
        /// </summary>
        /// <param name="param"> radio bearer parameters </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool openNewRadioBearer(OpenRadioBearerDialog.OpenRadioBearerParameters param)
        {
            string response;
            // The four steps must run in this order: context, packet filter, QoS, then activation.
            // The first failure stops the sequence, and steps already done are not undone.
            string command = ATCommandStrings.openNewRadioBearerConfigureAndReferenceString(param.newCidNum, param.contextID);
            if (!sendAndCheckCommandToDevice(command, out response, PRINT_COMMAND))
            {
                return false;
            }

            command = ATCommandStrings.openNewRadioBearerConfigurePacketFilterString(
                            param.newCidNum,
                            param.packetFilterID,
                            param.precedenceIndex,
                            param.sourceIP,
                            param.maskIP,
                            param.protocolId,
                            param.startPort,
                            param.endPort,
                            param.isPorts);
            if (!sendAndCheckCommandToDevice(command, out response, PRINT_COMMAND))
            {
                return false;
            }

            command = ATCommandStrings.setRadioBearerQosParameters(
                            param.newCidNum,
                            param.QCI,
                            param.GuaranteedBitrateDl,
                            param.GuaranteedBitrateUl,
                            param.MaxBitRateDL,
                            param.MaxBitRateUL,
                            param.isQciParameters);
            if (!sendAndCheckCommandToDevice(command, out response, PRINT_COMMAND))
            {
                return false;
            }

            command = ATCommandStrings.openNewRadioBearerActivatePdpString(param.newCidNum);
            if (!sendAndCheckCommandToDevice(command, out response, PRINT_COMMAND))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Function activates a PDP context
        /// </summary>
        /// <param name="pdpNum"> the PDP context number </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool activatePDPContext(uint pdpNum)
        {
            string response;
            if (!sendAndCheckCommandToDevice(ATCommandStrings.openNewRadioBearerActivatePdpString(pdpNum.ToString()), out response, PRINT_COMMAND))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Function checks if the response is a plain OK
        /// </summary>
        /// <param name="response"> device response </param>
        /// <returns> true if response is OK, false otherwise </returns>
        private bool checkOkResponse(string response)
        {
            // True only when the reply is exactly OK once CR, LF and NUL padding are trimmed.
            string trimChars = "\r\n\0";
            if (response.Trim(trimChars.ToCharArray()) == "OK")
                return true;
            return false;
        }

		private class searchResults
		{
			public int plmnStat;
			public string plmnStr;
			public string plmnNum;
			public searchResults() { plmnStr = ""; }
		};

        /// <summary>
        /// Function gets all visible plmns lists
        /// </summary>
        /// <param name="plmnList"> list of plmns </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool getAvailablePlmnList(out List<string> plmnList)
		{
			plmnList = new List<string>();
			string response = "";
			List<searchResults> searchResultsLst = new List<searchResults>();

            string command = ATCommandStrings.setCopsResultToLongAlphanumericString();
            if (!sendAndCheckCommandToDevice(command, out response, PRINT_COMMAND))
            {
				return false;
			}
            if (!sendAndCheckCommandToDevice(
                    ATCommandStrings.getAvailablePlmnListGetListString(), out response, PRINT_COMMAND))
            {
                return false;
            }

			// numOfResults counts the "),(" separators between records. Each record is then read
			// as four comma-separated fields.
			int numOfResults = 0;
			int index=0;
			string subStr = "),(";
			for(;;)
			{
				if ((index = response.IndexOf(subStr, index, StringComparison.InvariantCulture)) == -1)
					break;
				index += subStr.Length;
				numOfResults ++;
			}

			// Quotes and the +COPS: prefix are removed so that splitting on commas gives the bare
			// fields in order.
			response = response.Replace("+COPS:", "");
			response = response.Replace("\"", "");

			string[] responseStr = response.Split(',');
			int i = 0;
			while(searchResultsLst.Count < numOfResults)
			{
				searchResults searchResultsObj = new searchResults();
				string subStrToTrim = " (";
				// Strips the leading space and parenthesis from the status field. Convert throws
				// if what remains is not a number.
				searchResultsObj.plmnStat = Convert.ToInt32(responseStr[i].TrimStart(subStrToTrim.ToCharArray()));
				searchResultsObj.plmnStr = responseStr[i + 1];
				searchResultsObj.plmnNum = responseStr[i + 3].Replace(")", "");
				searchResultsLst.Add(searchResultsObj);
				i += 4;
			}

			foreach (searchResults s in searchResultsLst)
			{
				switch (s.plmnStat)
				{
					// Status codes map to display tags: 2 becomes [C], 1 becomes [A], 3 becomes
					// [F], 0 becomes [U], and anything else gets no tag.
					case 2:
						plmnList.Add(s.plmnNum + " (" + s.plmnStr + " [C])");
						break;
					case 1:
						plmnList.Add(s.plmnNum + " (" + s.plmnStr + " [A])");
						break;
					case 3:
						plmnList.Add(s.plmnNum + " (" + s.plmnStr + " [F])");
						break;
					case 0:
						plmnList.Add(s.plmnNum + " (" + s.plmnStr + " [U])");
						break;
					default:
						plmnList.Add(s.plmnNum + " (" + s.plmnStr + " )");
						break;
				}
			}	

			// Reached only after the OK check in sendAndCheckCommandToDevice, so this checks again
			// for OK in the reply.
			if (response.IndexOf("OK") != -1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Function gets all visible plmns lists
		/// </summary>
		/// <param name="plmnList"> list of plmns </param>
		/// <returns> true if succeeded, false otherwise </returns>
		public bool getAvailablePlmnListByRegex(out List<string> plmnList)
		{
			string response = "";
			plmnList = null;

			Match plmnListMatch;
            string command = ATCommandStrings.setCopsResultToLongAlphanumericString();
            if (!sendAndCheckCommandToDevice(command, out response, PRINT_COMMAND))
            {
                return false;
            }
            if (!sendAndCheckCommandToDevice(
                    ATCommandStrings.getAvailablePlmnListGetListString(), out response, PRINT_COMMAND))
            {
                return false;
            }

            plmnList = new List<string>();
            // Each '(' starts a record. The regex takes the status, long name and numeric ID.
            // Example: (1,"A","A","40489",2) gives "40489 (A [A])".
            Regex plmnsRegexObj = new Regex("(\\d),\"(.*)\",\"(.*)\",\"(\\d+)\".*");
			response = response.Replace("+COPS:", "");
			string[] responseStr = response.Split('(');
            foreach (string str in responseStr)
            {
				// format: (1,"SPICE OSK","SPICE OSK","40489",2)
				plmnListMatch = plmnsRegexObj.Match(str);
				if (plmnListMatch.Success)
				{
					int plmnStat = Convert.ToInt32(plmnListMatch.Groups[1].Value.ToString());
					string longName = plmnListMatch.Groups[2].Value.ToString();
					// The ID is parsed as an int, so any leading zeros are lost in the output.
					int PLMNID = Convert.ToInt32(plmnListMatch.Groups[4].Value.ToString());
					switch (plmnStat)
					{
						case 2:
							plmnList.Add(PLMNID + " (" + longName + " [C])");
							break;
						case 1:
							plmnList.Add(PLMNID + " (" + longName + " [A])");
							break;
						case 3:
							plmnList.Add(PLMNID + " (" + longName + " [F])");
							break;
						case 0:
							plmnList.Add(PLMNID + " (" + longName + " [U])");
							break;
						default:
							plmnList.Add(PLMNID + " (" + longName + " )");
							break;
					}
				}
			}

			if (response.IndexOf("OK") != -1)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
        /// Function queries whether the chip is initialized and ready
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool isInitChipComplete()
        {
            string response = "";
			Match initChipMatch;
			Regex initChipRegex = new Regex(@"INIT: (\d)");
			
            if (!sendAndCheckCommandToDevice(
                    ATCommandStrings.isInitChipCompleteString(), out response, DO_NOT_PRINT))
            {
                return false;
            }
			initChipMatch = initChipRegex.Match(response);
			// Ready only when INIT reports 1.
			if (initChipMatch.Success && initChipMatch.Groups[1].Value == "1")
            {
                return true;
            }
            return false;
		}

        /// <summary>
        /// Function checks if responses needs synchronization
        /// </summary>
        /// <returns> true if synchronized, false if doesn't help </returns>
        public bool synchronizeResponses()
        {
			// Reads unsolicited output until a CGATT line shows up. Each failed check reads one
			// more chunk with a zero timeout. After 12 failed checks it gives up.
			int timesFailed = 0;
			
			string response = "";
            if (!sendAndCheckCommandToDevice(
                    ATCommandStrings.isConnectedToPLMNString(), out response, DO_NOT_PRINT))
            {
                return false;
            }

			Match cgattMatch;
			Regex cgattRegExp;
			cgattRegExp = new Regex("CGATT: (\\d)", RegexOptions.RightToLeft);
			bool stayOnLoop = true;
			while (stayOnLoop)
			{
				cgattMatch = cgattRegExp.Match(response);
				if (cgattMatch.Success)
				{
					stayOnLoop = false;
				}
				else
				{
					timesFailed = timesFailed + 1;
					if (timesFailed > 11)
					{
						return false;
					}
				}

				// This read runs outside the transaction semaphore.
				readFromDeviceUntil(
					null,
					0,
					out response,
					DO_NOT_PRINT, "");
			}
			return true;
		}

        /// <summary>
        /// Function to call Ue pin info.
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool getPinInfo(out string inUse, out string pinCounter, out string pukCounter)
        {
			string response = "";
            Match matchObj;
			Regex inUseRegExp = new Regex("CLCK: (\\d)");
			Regex pinCountRegExp = new Regex("%CPININFO: (\\d*),(\\d*)");

            inUse = "";
            pinCounter = "";
            pukCounter = "";

			// Verbose error mode is set only for a local device.
			if (m_mainForm.isLocalDevice())
			{
				if (!sendAndCheckCommandToDevice(
						ATCommandStrings.getPinInfoSetErrorVerboseModeString(), out response, DO_NOT_PRINT))
				{
					return false;
				}
			}
            if (!sendAndCheckCommandToDevice(
                    ATCommandStrings.getPinInfoInquirePinUseString(), out response, DO_NOT_PRINT))
            {
                return false;
            }

            matchObj = inUseRegExp.Match(response);
            if (matchObj.Success)
            {
                inUse = matchObj.Groups[1].Value;
            }
            // Only the PIN info step decides the return value. A missing CLCK match just leaves
            // inUse empty.
            if (!sendAndCheckCommandToDevice(
                    ATCommandStrings.getPinInfoInquirePinInfoString(), out response, DO_NOT_PRINT))
            {
                return false;
            }
            matchObj = pinCountRegExp.Match(response);
            if (matchObj.Success)
            {
                pinCounter = matchObj.Groups[1].Value;
				pukCounter = matchObj.Groups[2].Value;
				return true;
			}
            return false;
        }

        /// <summary>
        /// Function to get pin status.
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool getPinStatus(out string response)
        {
            response = "";

            return sendAndCheckCommandToDevice(
                    ATCommandStrings.getPinStatusString(), out response, DO_NOT_PRINT);
		}

        public enum PinStatus {READY, REQ_PIN, REQ_PUK, INVALID};
        /// <summary>
        /// Function to get pin status.
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
        public PinStatus checkPinStatus()
        {
            string response = "";
            
            if (!getPinStatus(out response))
            {
                return PinStatus.INVALID;
            }

            // ERROR is tested first, so a reply containing both ERROR and READY counts as INVALID.
            if (response.IndexOf("ERROR") != -1)
			{
                return PinStatus.INVALID;
			}
            if (response.IndexOf("READY") != -1)
            {
                return PinStatus.READY;
            }

            if (response.IndexOf("+CPIN: SIM PIN") != -1)
            {
                return PinStatus.REQ_PIN;
            }

            if (response.IndexOf("+CPIN: SIM PUK") != -1)
            {
                return PinStatus.REQ_PUK;
            }

            return PinStatus.INVALID;
        }

        /// <summary>
        /// Function to enter pin code.
        /// </summary>
        /// <param name="pinStr"> pin code </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool sendPinCode(string pinStr)
		{
			string response = "";
			return sendAndCheckCommandToDevice(ATCommandStrings.sendPinCodeString(pinStr), out response, DO_NOT_PRINT);
		}
		
        /// <summary>
        /// Function to get current cfun value.
        /// </summary>
        /// <param name="cfunVal"> current cfun value </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool getCfunCurrValue(bool printCmd, out uint cfunVal)
		{
			string response = "";
			cfunVal = 0;
			
			if (!sendAndCheckCommandToDevice(ATCommandStrings.getCurrentCfunCommandString(), out response, printCmd))
			{
				return false;
			}
			Match matchObj;
			Regex regExpObj = new Regex(@".*CFUN: (\d+)", RegexOptions.RightToLeft);
            matchObj = regExpObj.Match(response);
            if (matchObj.Success)
            {
                cfunVal = Convert.ToUInt32(matchObj.Groups[1].Value.ToString());
				return true;
			}

			return false;
		}

        /// <summary>
        /// Function to attach UE.
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool attachDevice()
		{
			string response = "";
			bool retVal = false;
			int timeFailed = 0;
			uint cfunVal;
			
			// If the device already reports the ATTACH value, nothing is sent. If the query fails,
			// cfunVal is 0 and the attach loop runs.
			getCfunCurrValue(true, out cfunVal);	
			if (cfunVal == CommonUtilities.DEVICE_MODE_ATTACHED)
			{
				return true;
			}
			
			// The command is retried up to 100 times, 100 ms apart, so the sleeps alone add up to
			// about 10 s plus each command's timeout.
			while ((retVal == false) && (timeFailed < 100))
			{
				timeFailed ++;
				Thread.Sleep(100);

				retVal = sendAndCheckCommandToDevice(
						ATCommandStrings.sendCfunCommandString(
								CommonUtilities.DEVICE_MODE_ATTACHED,
                                0),
						out response, DO_NOT_PRINT);
			}

            // The state is queried again only so that it appears in the log; its result is not
            // used.
            getCfunCurrValue(true, out cfunVal);
            return retVal;
		}

        /// <summary>
        /// Function to detach UE.
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool detachDevice()
		{
			string response = "";

            return sendAndCheckCommandToDevice(
                ATCommandStrings.sendCfunCommandString(
                        CommonUtilities.DEVICE_MODE_DETACHED,
                        0),
                out response, PRINT_COMMAND);
		}

        /// <summary>
        /// Function to enter flight mode.
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool enterFlightMode()
		{
			string response = "";

            return sendAndCheckCommandToDevice(
                ATCommandStrings.sendCfunCommandString(
                        CommonUtilities.DEVICE_MODE_FLIGHT_MODE,
                        0),
                out response, PRINT_COMMAND);
		}

        /// <summary>
        /// Function to reset device.
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool resetDeviceByAtCommand()
		{
			string response = "";

			return sendAndCheckCommandToDevice("ATZ", out response, PRINT_COMMAND);
        }

        /// <summary>
        /// Function to reset device.
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool resetOpenPlatformByAtCommand()
        {
            string response = "";
            return sendAndCheckCommandToDevice("ATZ", out response, PRINT_COMMAND);
        }
		
		/// <summary>
        /// Function to set pin code usage.
        /// </summary>
        /// <param name="usage"> pin enable/disable </param>
        /// <param name="pinStr"> pin code </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool setPinUsage(bool usage, string pinStr)
		{
			string response = "";
			return sendAndCheckCommandToDevice(ATCommandStrings.setPinUsageString(usage, pinStr), out response, DO_NOT_PRINT);
		}
		
		/// <summary>
        /// Function to set new pin code.
        /// </summary>
        /// <param name="currPinCode"> current pin code </param>
        /// <param name="newPinCode"> new pin code </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool setPinNewCode(string currPinCode, string newPinCode)
		{
			string response = "";
			return sendAndCheckCommandToDevice(ATCommandStrings.setPinNewCodeString(currPinCode, newPinCode), out response, DO_NOT_PRINT);
		}
		
		/// <summary>
        /// Function to enter puk code.
        /// </summary>
        /// <param name="pukStr"> puk code </param>
        /// <param name="pinStr"> new pin code </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool setPukNewCode(string pukStr, string pinStr)
		{
			string response = "";
			return sendAndCheckCommandToDevice(ATCommandStrings.setPukNewCodeString(pukStr, pinStr), out response, DO_NOT_PRINT);
		}
		
		/// <summary>
        /// Function to read EARFCN value.
        /// </summary>
        /// <param name="dlEarfcn"> downlink EARFCN value </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool readEarfcn(out int dlEarfcn)
		{
			string response = "";
			dlEarfcn = 0;

			if (!sendAndCheckCommandToDevice(ATCommandStrings.readEarfcnString(), out response, DO_NOT_PRINT))
			{
				return false;
			}
			Match matchObj;
			Regex regExpObj = new Regex(@"%EARFCN:(\d+)", RegexOptions.RightToLeft);
            matchObj = regExpObj.Match(response);
            if (matchObj.Success)
            {
                dlEarfcn = Convert.ToInt32(matchObj.Groups[1].Value.ToString());
                return true;
            }

			return false;
		}
		
		/// <summary>
        /// Function to query if SimSim Simulator is enabled
        /// </summary>
        /// <param name="enable"> sim sim simulator status (enabled or disabled) </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool isSimSimSimulatorEnabled(out bool enable)
		{
			string response = "";
			enable = false;
			if (!sendAndCheckCommandToDevice(ATCommandStrings.isSimSimSimulatorEnabledString(), out response, DO_NOT_PRINT))
			{
				return false;
			}
			
			Match matchObj;
			// The last digit in the reply decides the result; 1 means enabled.
			Regex regExpObj = new Regex(@"(\d)", RegexOptions.RightToLeft);
            matchObj = regExpObj.Match(response);
            if (matchObj.Success)
            {
				if (matchObj.Groups[1].Value.ToString() == "1")
				{
					enable = true;
				}
                return true;
            }
			return false;
		}

        /// <summary>
        /// Function to set SimSim Simulator enable/disable
        /// </summary>
        /// <param name="enable"> enable/disable sim sim simulator </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool enableSimSimulator(bool enable)
		{
			string response = "";
			return sendAndCheckCommandToDevice(ATCommandStrings.enableSimSimulatorString(enable), out response, DO_NOT_PRINT);
		}

        /// <summary>
        /// Function to get USIM status
        /// </summary>
        /// <param name="retStatus"> USIM status </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool getUsimStatus(out CommonUtilities.SimStatus retStatus)
		{						
			string response = "";
			retStatus = CommonUtilities.SimStatus.NO_SIM;
			if (!sendAndCheckCommandToDevice(ATCommandStrings.getUsimStatusString(), out response, DO_NOT_PRINT))
			{
				return false;
			}
			
			Match matchObj;
			Regex regExpObj = new Regex(@"USIM: (\w* \w*)", RegexOptions.RightToLeft);
            matchObj = regExpObj.Match(response);
			
            if (matchObj.Success)
            {
                string simStatusStr = matchObj.Groups[1].Value.ToString();
                switch (simStatusStr)
                {
					case "REAL USIM":
						if (response.IndexOf("DEACTIVATED") != -1)
						{
							retStatus = CommonUtilities.SimStatus.REAL_SIM_DEACTIVATED;
						}
						else
						{
							retStatus = CommonUtilities.SimStatus.REAL_SIM_ACTIVE;
						}
						break;
					// When a simulator is reported, a second query checks it; if it is disabled,
					// the result is NO_SIM. Unknown status strings leave NO_SIM but still return
					// true.
					case "USIM SIMULATOR":
						bool enable;
						isSimSimSimulatorEnabled(out enable);
						if (enable == true)
						{
							retStatus = CommonUtilities.SimStatus.SIM_SIMULATOR;
						}
						else
						{
							retStatus = CommonUtilities.SimStatus.NO_SIM;
						}
						break;
					case "REMOTE USIM":
						retStatus = CommonUtilities.SimStatus.REMOTE_USIM;
						break;
					case "NO USIM":
						retStatus = CommonUtilities.SimStatus.NO_SIM;
						break;
					default:
						break;
                }
				return true;
            }

			
			return false;
		}

        /// <summary>
        /// Function to call Ue bands list.
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool getUeBands(out string bands)
		{
			bands = "";
			string response = "";
			
			if (!sendAndCheckCommandToDevice(ATCommandStrings.getUeBandString(), out response, DO_NOT_PRINT))
			{
				return false;
			}
			Match matchObj;
			// Either label is accepted, and everything after it on the line is returned.
			Regex regExpObj = new Regex(@"(Band =|Bands:)\s+(.*)", RegexOptions.RightToLeft);
            matchObj = regExpObj.Match(response);
            if (matchObj.Success)
            {
                bands = matchObj.Groups[2].Value.ToString();
				return true;
			}
			
			return false;
		}

        /// <summary>
        /// Function to call Ue bands and configuration.
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool getUeBandConfiguration(
					out string duplexingMode,
					out string transmissionMode, 
					out string bandWidthStr, 
					out string earfcn, 
					out string cellID)
		{
            duplexingMode = "";
            transmissionMode = "";
            bandWidthStr = "";
            earfcn = "";
            cellID = "";
			string response = "";
			
			if (!sendAndCheckCommandToDevice(ATCommandStrings.getUeConfigurationString(), out response, DO_NOT_PRINT))
			{
				return false;
			}
			Match matchObj;
			
            //duplexing mode
			Regex regExpObj = new Regex(@".*duplexing mode:\s+(\w+)(.|\r|\n)+OK", RegexOptions.Multiline);
            matchObj = regExpObj.Match(response);
            if (!matchObj.Success)
            {
                return false;
            }
                duplexingMode = matchObj.Groups[1].Value.ToString();
                
            //transmission mode
			regExpObj = new Regex(@".*Transmission mode:\s+((\w+ \w+ \w+)|(\w+ \w+)|(\w+)|)(.|\r|\n)+OK", RegexOptions.Multiline);
            matchObj = regExpObj.Match(response);
            if (!matchObj.Success)
            {
                return false;
            }
            transmissionMode = matchObj.Groups[1].Value.ToString();

            //bandwidth
			regExpObj = new Regex(@".*Bandwidth:\s+(\w+)(.|\r|\n)+OK", RegexOptions.Multiline);
            matchObj = regExpObj.Match(response);
            if (!matchObj.Success)
            {
                return false;
            }
            bandWidthStr = matchObj.Groups[1].Value.ToString();
            // Codes 0 to 5 are mapped to a width in MHz. Other numbers keep the raw text. Text
            // that is not a number makes Convert throw.
            switch (Convert.ToInt32(matchObj.Groups[1].Value.ToString()))
            {
                case 0:
                    bandWidthStr = "1.4 Mhz";
                    break;
                case 1:
                    bandWidthStr = "3 Mhz";
                    break;
                case 2:
                    bandWidthStr = "5 Mhz";
                    break;
                case 3:
                    bandWidthStr = "10 Mhz";
                    break;
                case 4:
                    bandWidthStr = "15 Mhz";
                    break;
                case 5:
                    bandWidthStr = "20 Mhz";
                    break;
            }

            //EARFCN
			regExpObj = new Regex(@".*EARFCN:\s+(\w+)(.|\r|\n)+OK", RegexOptions.Multiline);
            matchObj = regExpObj.Match(response);
            if (!matchObj.Success)
            {
                return false;
            }
            earfcn = matchObj.Groups[1].Value.ToString();

            //Cell ID
			regExpObj = new Regex(@".*Physical Cell ID:\s+(\w+)(.|\r|\n)+OK", RegexOptions.Multiline);
            matchObj = regExpObj.Match(response);
            if (!matchObj.Success)
            {
                return false;
            }
            cellID = matchObj.Groups[1].Value.ToString();

			return true;
		}
		
        /// <summary>
        /// Function to get valid apn index lists
        /// </summary>
        /// <param name="apnIndexList"> valid list of apn indexes </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool getValidApnIndexs(out List<uint> apnIndexList)
		{
			apnIndexList = new List<uint>();
			string response = "";
			
			if (!sendAndCheckCommandToDevice(ATCommandStrings.getApnList(), out response, DO_NOT_PRINT))
			{
				return false;
			}
			Match matchObj;
			Regex regExpObj = new Regex(@"CGDCONT: (\d+).");
			uint apnIndexVal = 0;
			
			// The index is the position of the '+'-separated piece, counting the text before the
			// first '+' as 0. It is not the number in the line. A piece is kept when its captured
			// number is not "0".
			string[] cgdcontLines = response.Split('+');
			foreach (string cgdcontStr in cgdcontLines)
			{
				// check if index exists
				matchObj = regExpObj.Match(cgdcontStr);
				if (matchObj.Success)
				{
					if (matchObj.Groups[1].Value != "0")
					{
						// add index to list
						apnIndexList.Add(apnIndexVal);
					}
				}
				apnIndexVal ++;
			}
			
			return true;
		}

        /// <summary>
        /// Function to get the apn String and ip address
        /// </summary>
        /// <param name="apnIndex"> the apn index </param>
        /// <param name="apnStr"> the APN description string </param>
        /// <param name="ipV4Address"> Device's ipv4 address </param>
        /// <param name="ipV6Address"> Device's ipv6 address </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool getUeApnAndIpAddress(uint apnIndex, 
										out string apnStr, 
										out string ipV4Address, 
										out string ipV6Address)
		{
			bool retVal = false;
			string response = "";
			apnStr = "";
			ipV4Address = "None";
			ipV6Address = "None";
			
			if (!sendAndCheckCommandToDevice(ATCommandStrings.getIpAddressString(apnIndex), out response, DO_NOT_PRINT))
			{
				return false;
			}
			
			response = response.Replace("\r","");
			Match matchObj;
			Regex ipV6Regex = new Regex(
				@"CGCONTRDP: \d+,\d+,""(.*?)"",(\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+)",
				RegexOptions.Compiled | RegexOptions.RightToLeft);
			Regex ipV4Regex = new Regex(
				@"CGCONTRDP: \d+,\d+,""(.*?)"",(\d+\.\d+\.\d+\.\d+)",
				RegexOptions.Compiled | RegexOptions.RightToLeft);
			
			// Every piece is checked, and a later match overwrites an earlier one. The last APN
			// and address found win.
			string[] cgcontrdpLines = response.Split('+');

			foreach (string cgcontStr in cgcontrdpLines)
			{
				// check if index exists
				matchObj = ipV6Regex.Match(cgcontStr);
				if (matchObj.Success)
				{
					apnStr = matchObj.Groups[1].Value.ToString();
					ipV6Address = matchObj.Groups[2].Value.ToString();
					string[] ipV6Parts = ipV6Address.Split('.');
					byte[] ipV6PartsByte = new byte[16];
					for (int j = 0; j < 16; j ++)
					{
						// The first 16 dotted decimals are the address bytes; IPAddress formats
						// them as standard IPv6. A part above 255 makes Convert.ToByte throw.
						ipV6PartsByte[j] = Convert.ToByte(ipV6Parts[j]);
					}
					
					IPAddress ipV6AddrToPrint = new IPAddress(ipV6PartsByte);
					ipV6Address = ipV6AddrToPrint.ToString();
					retVal = true;
				}
				else
				{
					matchObj = ipV4Regex.Match(cgcontStr);
					if (matchObj.Success)
					{
						apnStr = matchObj.Groups[1].Value.ToString();
						ipV4Address = matchObj.Groups[2].Value.ToString();
						retVal = true;
					}
				}
			}
			
			return retVal;
		}

        /// <summary>
        /// Function to get Operational Mode
        /// </summary>
        /// <param name="operMode"> operational mode </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool getOperationalMode(out int operMode)
        {
            string response = "";
            operMode = (int)CommonUtilities.OperationalMode.UNKNOWN;

            if (!sendAndCheckCommandToDevice(ATCommandStrings.getOperationalModeString(), out response, PRINT_COMMAND))
            {
                return false;
            }

            // SERV is tested before NET, so a reply containing both counts as service mode.
            if (response.IndexOf("SERV") != -1)
            {
                operMode = (int)CommonUtilities.OperationalMode.SERVICE;
            }
            else if (response.IndexOf("NET") != -1)
            {
                operMode = (int)CommonUtilities.OperationalMode.NETWORK;
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Function to set Operational Mode
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool setOperationalNetworkMode()
		{
            string response = "";
            return sendAndCheckCommandToDevice(
                    ATCommandStrings.setNetworkModeString(), out response, PRINT_COMMAND);
        }

        /// <summary>
        /// Function to set Operational Mode
        /// </summary>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool setOperationalServiceMode()
		{
            string response = "";
			return sendAndCheckCommandToDevice(
                    ATCommandStrings.setServiceModeString(), out response, PRINT_COMMAND);
		}

        /// <summary>
        /// Function to set device APN configuration
        /// </summary>
        /// <param name="apnNum"> apn number </param>
        /// <param name="ipSetting"> ip configuration </param>
        /// <param name="apnString"> apn string </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool setDeviceApnConfiguration(int apnNum, string ipSetting, string apnString)
		{
            string response = "";
			return sendAndCheckCommandToDevice(
                    ATCommandStrings.setApnConfiguration(apnNum, ipSetting, apnString), out response, PRINT_COMMAND);
        }

        /// <summary>
        /// Function to set device authentication configuration
        /// </summary>
        /// <param name="apnNum"> apn number </param>
        /// <param name="authType"> indicates which authentication scheme </param>
        /// <param name="userName"> the username for authentication </param>
        /// <param name="password"> the password for authentication </param>
        /// <param name="hostName"> the username hostname </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool setDeviceAuthConfiguration(
									int apnNum,
									string authType,
									string userName,
									string password,
									string hostName)
		{
            string response = "";
			return sendAndCheckCommandToDevice(
                    ATCommandStrings.setAuthConfiguration(
                            apnNum, authType,	userName, password,	hostName), out response, PRINT_COMMAND);
		}

        /// <summary>
        /// Function to get traffic related counters
        /// </summary>
        /// <param name="rxBytes"> received bytes </param>
        /// <param name="txBytes"> transmitted bytes </param>
        /// <param name="rxThroughput"> received throughput </param>
        /// <param name="txThroughput"> transmitted throughput </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool getTrafficCounters(
						out double rxBytes,
						out double txBytes,
						out double rxThroughput,
						out double txThroughput)
		{
			string response = "";
			Match matchObj;

			// Counters not found in the reply stay 0. The method still returns true once the
			// command succeeds.
			txThroughput = rxThroughput = txBytes = rxBytes = 0;

			if (!sendAndCheckCommandToDevice(ATCommandStrings.getTrafficCounters(), out response, DO_NOT_PRINT))
			{
				return false;
			}

			Regex rxThroughputRegex = new Regex(
											@".*RX Throughput: (\d*)",
											RegexOptions.Compiled | RegexOptions.RightToLeft);
			Regex rxBytesRegex = new Regex(
											@".*RX total number of bytes.*: (\d*)",
											RegexOptions.Compiled | RegexOptions.RightToLeft);
			Regex txThroughputRegex = new Regex(
											@".*TX Throughput: (\d*)",
											RegexOptions.Compiled | RegexOptions.RightToLeft);
			Regex txBytesRegex = new Regex(
											@".*TX total number of bytes.*: (\d*)",
											RegexOptions.Compiled | RegexOptions.RightToLeft);
			
			matchObj = rxThroughputRegex.Match(response);
			if (matchObj.Success)
			{
				rxThroughput = Convert.ToDouble(matchObj.Groups[1].Value);
			}
			
			matchObj = rxBytesRegex.Match(response);
			if (matchObj.Success)
			{
				rxBytes = Convert.ToDouble(matchObj.Groups[1].Value);
			}
			
			matchObj = txThroughputRegex.Match(response);
			if (matchObj.Success)
			{
				txThroughput = Convert.ToDouble(matchObj.Groups[1].Value);
			}
			
			matchObj = txBytesRegex.Match(response);
			if (matchObj.Success)
			{
				txBytes = Convert.ToDouble(matchObj.Groups[1].Value);
			}

			return true;
		}

        /// <summary>
        /// Function to get operator limitations
        /// </summary>
        /// <param name="rxLimitation"> received throughput limitation </param>
        /// <param name="txLimitation"> transmitted throughput limitation </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool getOperatorLimitation(out double rxLimitation, out double txLimitation)
		{
			string response = "";
			Match matchObj;

			rxLimitation = txLimitation = 0;

			if (!sendAndCheckCommandToDevice(ATCommandStrings.OperatorLimitation(), out response, DO_NOT_PRINT))
			{
				return false;
			}

			// Both limits must sit on consecutive lines (LF or CRLF) right before OK, in kbps.
			Regex operLimitRegex = new Regex(
										@".*\nAPN-AMBR downlink: (\d*) kbps\r?\nAPN-AMBR uplink: (\d*) kbps\r?\nOK",
										RegexOptions.Compiled | RegexOptions.RightToLeft);
			
			matchObj = operLimitRegex.Match(response);
			if (matchObj.Success)
			{
				rxLimitation = Convert.ToDouble(matchObj.Groups[1].Value);
				txLimitation = Convert.ToDouble(matchObj.Groups[2].Value);
				
				return true;
			}
			
			return false;
		}

        /// <summary>
        /// Function to cancel current read command
        /// </summary>
		public void cancelCurrentAtCommand()
		{
			m_deviceInterface.cancelCurrentRead();
		}
		
        /// <summary>
        /// Function to get active radio bearer PDP list
        /// </summary>
        /// <param name="activePdpList"> the active PDP context list </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool getActiveRadioBearerPdpList(out List<string> activePdpList)
		{
			string response = "";
			Match matchObj;
			activePdpList = new List<string>();

			if (!sendAndCheckCommandToDevice(ATCommandStrings.getRadioBearerPdpStatusString(), out response, DO_NOT_PRINT))
			{
				return false;
			}
			response = response.Replace("+CGACT:","");
			// Each line keeps its trailing CR because the split is on LF, and the pattern needs
			// that CR.
			string[] respLines = response.Split('\n');
			Regex isActiveRegex = new Regex(
											@".*(\d*),(\d)\r",
											RegexOptions.Compiled | RegexOptions.RightToLeft);
			
			foreach (string respLine in respLines)
			{
				matchObj = isActiveRegex.Match(respLine);
				if(matchObj.Success)
				{
					// A state value above 0 marks the context as active.
					if (Convert.ToDouble(matchObj.Groups[2].Value) > 0)
					{
						//bearer is active, save pdp number
						activePdpList.Add(matchObj.Groups[1].Value);
					}
				}
			}

			return true;
		}

        /// <summary>
        /// Function to close existing radio bearer
        /// </summary>
        /// <param name="cidIndex"> The radio bearer (context id) index </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool closeRadioBearer(string cidIndex)
		{
			string response = "";

			if (!sendAndCheckCommandToDevice(ATCommandStrings.closeRadioBearerPdpString(cidIndex), out response, DO_NOT_PRINT))
			{
				return false;
			}

			return true;
		}

        /// <summary>
        /// Function to send SMS message
        /// </summary>
        /// <param name="recNumber"> recipient phone number </param>
        /// <param name="smsMessage"> the message to send </param>
        /// <param name="messLocation"> sent message location in memory </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool sendSmsMessage(string recNumber, string smsMessage, out int messLocation)
        {
            string response = "";
            messLocation = 0;
            if (!sendAndCheckCommandToDevice(ATCommandStrings.sendSmsMessage(recNumber, smsMessage), out response, DO_NOT_PRINT))
                return false;
			Regex getSmsIndexFromResponse = new Regex(@"\+CMTS: (\d*)");
			Match smsIndexMatch = getSmsIndexFromResponse.Match(response);
			// If no +CMTS index is present, the location is 0 and the send still counts as a
			// success.
			string smsIndexStr = smsIndexMatch.Groups[1].ToString();
			if (!int.TryParse(smsIndexStr, out messLocation))
				messLocation = 0;
			return true;
        }

        /// <summary>
        /// Function to get received SMS message
        /// </summary>
        /// <param name="smsLocation"> received message location in memory </param>
        /// <param name="messResponse"> received message contents </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool getReceivedSmsMessage(string smsLocation, out string messResponse)
        {
            if (!sendAndCheckCommandToDevice(ATCommandStrings.readSmsMessage(smsLocation), out messResponse, DO_NOT_PRINT))
                return false;

            return true;
        }

        /// <summary>
        /// Function to get all received SMS message
        /// </summary>
        /// <param name="commResponse"> all received messages contents </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool getAllReceivedSmsMessages(out string commResponse)
        {
            if (!sendAndCheckCommandToDevice(ATCommandStrings.readSmsMessages(), out commResponse, DO_NOT_PRINT))
                return false;

            return true;
        }
		
        /// <summary>
        /// Function to get device debug interface IP address
        /// </summary>
        /// <param name="debugIp"> debug interface ip address </param>
        /// <returns> true if succeeded, false otherwise </returns>
		public bool getOPDebugInterfaceIP(out string debugIp)
		{
			string response = "";
			Match matchObj;
			debugIp = "";

			if (!sendAndCheckCommandToDevice(ATCommandStrings.getOPDebugInterfaceIP(), out response, DO_NOT_PRINT))
			{
				return false;
			}

			Regex debugIpRegex = new Regex(
										@"(\d+.\d+.\d+.)\d+");
			matchObj = debugIpRegex.Match(response);
			
			if (matchObj.Success)
			{
				debugIp = matchObj.Groups[1].Value + "1";
				return true;
			}

			return false;
		}

        /// <summary>
        /// Function to check ATO, At with no output is sent and response is expected
        /// </summary>
        /// <param name="wasResponse"> was there a response at all </param>
        /// <param name="printCommand"> print the AT command </param>
        /// <returns> true if succeeded, false otherwise </returns>
        public bool checkATresponseOK(out bool wasResponse, bool printCommand)
        {
            string response = "";
            wasResponse = false;

            if (!sendCommandToDevice(ATCommandStrings.checkATresponseExists(), printCommand))
            {
                return false;
            }

            if (!readResponseFromDevice(ATCommandStrings.checkATresponseExists(), ERROR_OR_OK_REGEXP, out response, printCommand))
            {
                return false;
            }
            // Set only once a final OK or ERROR has been read; a timeout leaves it false.
            wasResponse = true;

            if (response.IndexOf("OK") == -1)
            {
                return false;
            }

            return true;
        }

        public enum MeasurementType
        {
            MEAS_RSRP = 0,
            MEAS_RSRQ = 1,
            MEAS_SINR = 2,
            INVALID = 3
        }
	}
}
