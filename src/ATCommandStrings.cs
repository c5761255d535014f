/*
 * Builds the text of AT commands for the modem; every method is static, sends nothing and only
 * returns a string for other code to transmit. Arguments are inserted as given, with no checks, so
 * callers must pass them already in the form the modem expects. Only the connect and disconnect
 * builders read shared state, the device location mode held in CommonUtilities, and they choose
 * their command from it on each call. No method appends a line ending; the SMS builder is the only
 * one that embeds control characters.
 */
using System;

namespace ConnectionMgr 
{
    public class ATCommandStrings 
    {
        /// <summary>
        /// A bare AT, which a responding modem simply acknowledges.
        /// </summary>
        static public string checkATresponseExists()
        {
            return "AT";
        }
        static public string getImsiString()
        {
            return "AT+CIMI";
        }
        static public string getImeiString()
        {
            return "AT+CGSN";
        }
        /// <summary>
        /// The channel number is inserted as text, e.g. "1234" gives AT%EARFCN=1234.
        /// </summary>
        static public string setEarFcnString(string earfcn)
        {
            return "AT%EARFCN=" + earfcn;
        }
        /// <summary>
        /// Produces AT+COPS=&lt;mode&gt;,&lt;format&gt;,"&lt;name&gt;". The enum members are cast
        /// to int, so their numeric values appear rather than their names, and the PLMN name goes
        /// inside double quotes.
        /// </summary>
        static public string setManualConnectionToPlmnString(string plmnName)
        {
            return "AT+COPS=" + ((int)CommonUtilities.CopsMode.MANUAL) + "," +
                                ((int)CommonUtilities.CopsFormat.LONG_ALPHANUMERIC) + ",\"" + plmnName + "\"";
        }
        /// <summary>
        /// Sends only the mode field, with no format or operator name.
        /// </summary>
        static public string setAutomaticConnectionToPlmnString()
        {
            return "AT+COPS=" + ((int)CommonUtilities.CopsMode.AUTOMATIC);
        }
        /// <summary>
        /// Reads CommonUtilities.m_deviceLocationMode on every call. Only the exact, case-sensitive
        /// text "Hosted Device" selects the standard attach AT+CGATT=1; any other value, null
        /// included, selects AT%CMATT=1.
        /// </summary>
        static public string connectToPlmnString()
        {
            if (CommonUtilities.m_deviceLocationMode == "Hosted Device")
                return "AT+CGATT=1";
            else
                return "AT%CMATT=1";
        }
        /// <summary>
        /// Uses the same selection rule as connectToPlmnString, so connect and disconnect stay
        /// paired for a given mode.
        /// </summary>
        static public string disconnectFromPlmnString()
        {
            // In the non-hosted case this sends the same command as deactivateDefaultPdnString.
            if (CommonUtilities.m_deviceLocationMode == "Hosted Device")
                return "AT+CGATT=0";
            else
                return "AT%DPDNACT=0"; 
        }
        static public string isConnectedToPLMNString()
        {
            return "AT%DPDNACT?";
        }
        static public string activateDefaultPdnString()
        {
            return "AT%DPDNACT=1";
        }
        static public string deactivateDefaultPdnString()
        {
            return "AT%DPDNACT=0";
        }
        /// <summary>
        /// Always the standard detach, unlike disconnectFromPlmnString, whose command depends on
        /// the location mode.
        /// </summary>
        static public string detachFromPlmnString()
        {
            return "AT+CGATT=0";
        }
        /// <summary>
        /// Mode 3 of +COPS only sets the format used in later AT+COPS? replies. Here that is the
        /// long alphanumeric form, so those replies report operator names.
        /// </summary>
        static public string setCopsResultToLongAlphanumericString()
        {
            return "AT+COPS=3," +
                                ((int)CommonUtilities.CopsFormat.LONG_ALPHANUMERIC);
        }
        static public string getPlmnNameAndConnectionModeString()
        {
            return "AT+COPS?";
        }
        static public string getCregParametersString()
        {
            return "AT+CREG?";
        }
        static public string getSignalStrengthString()
        {
            return "AT%CSQ";
        }
        /// <summary>
        /// The measurement type is written in decimal inside quotes, e.g. 2 gives AT%MEAS="2".
        /// </summary>
        static public string getMeasurementValueString(int measType)
        {
            return "AT%MEAS=\"" + measType.ToString() + "\"";
        }
        /// <summary>
        /// Returns the same text as getMeasurementValueString(2).
        /// </summary>
        static public string getSinrValueString()
        {
            return "AT%MEAS=\"2\"";
        }
        static public string readVersionString()
        {
            return "AT%VER";
        }
        static public string getPacketSizeToWriteString()
        {
            return "AT%DNLPK?";
        }
        static public string enterDownloadModeString()
        {
            return "AT%DNL=1";
        }
        static public string exitDownloadModeString()
        {
            return "AT%DNL=0";
        }
        /// <summary>
        /// The chunk goes between quotes as given, so it must already be in the text form the chip
        /// accepts and must not contain a double quote.
        /// </summary>
        static public string downloadChunkToChipString(string chunk)
        {
            return "AT%DNLIMG=\"" + chunk + "\"";
        }

        /// <summary>
        /// Produces AT+CGDSCONT=&lt;new cid&gt;,&lt;contextID&gt;,0,0, which ties the new secondary
        /// context to the primary context given by contextID; the last two fields are fixed at 0.
        /// </summary>
        static public string openNewRadioBearerConfigureAndReferenceString(string newCidNum, string contextID)
        {
            return "AT+CGDSCONT=" + newCidNum + "," + contextID + ",0,0";
        }
        static public string openNewRadioBearerConfigurePacketFilterString(string newCidNum, string packetFilterID,
                                                                           string precedenceIndex, string sourceIP, string maskIP,
                                                                           string protocolId, string startPort, string endPort, bool isPorts)
        {
            if (isPorts == true)
            {
                return "AT+CGTFT=" + newCidNum + "," + packetFilterID + "," + precedenceIndex + "," + sourceIP + "." + maskIP + "," + protocolId + "," + startPort + "." + endPort; 
            }
            else
            {
                return "AT+CGTFT=" + newCidNum + "," + packetFilterID + "," + precedenceIndex + "," + sourceIP + "." + maskIP + "," + protocolId; 
            }
        }
        /// <summary>
        /// With isQciParameters false, only the context id and QCI are sent and the four bit-rate
        /// arguments are ignored. With it true, they follow in this order: guaranteed DL,
        /// guaranteed UL, maximum DL, maximum UL.
        /// </summary>
        static public string setRadioBearerQosParameters(string newCidNum, string QCI, 
                                                         string GuaranteedBitrateDl, string GuaranteedBitrateUl,
                                                         string MaxBitRateDL, string MaxBitRateUL, bool isQciParameters)
        {
            if (isQciParameters == true)
            {
                return "AT+CGEQOS=" + newCidNum + "," + QCI + "," +  GuaranteedBitrateDl + "," + GuaranteedBitrateUl + "," +
                                                                MaxBitRateDL + "," + MaxBitRateUL;
            }
            else
            {
                return "AT+CGEQOS=" + newCidNum + "," + QCI;
            }
        }
        static public string getRadioBearerPdpStatusString()
        {
            return "AT+CGACT?";
        }
        /// <summary>
        /// Activates only the given context id, e.g. "3" gives AT+CGACT=1,3;
        /// closeRadioBearerPdpString builds the same form with state 0.
        /// </summary>
        static public string openNewRadioBearerActivatePdpString(string newCidNum)
        {
            return "AT+CGACT=1," + newCidNum;
        }
        static public string closeRadioBearerPdpString(string CidNum)
        {
            return "AT+CGACT=0," + CidNum;
        }
        static public string getAvailablePlmnListGetListString()
        {
            return "AT+COPS=?";
        }
        static public string isInitChipCompleteString()
        {
            return "AT%STATUS=\"INIT\"";
        }
        static public string getPinInfoSetErrorVerboseModeString()
        {
            return "AT+CMEE=2";
        }
        static public string getPinInfoInquirePinUseString()
        {
            return "AT+CLCK=\"SC\",2";
        }
        static public string getPinInfoInquirePinInfoString()
        {
            return "AT%CPININFO";
        }
        static public string getPinStatusString()
        {
            return "AT+CPIN?";
        }
        static public string sendPinCodeString(string pinStr)
        {
            return "AT+CPIN=\"" + pinStr + "\"";
        }
        static public string getCurrentCfunCommandString()
        {
            return "AT+CFUN?";
        }
        /// <summary>
        /// Both values are written as unsigned decimals, e.g. (1, 0) gives AT+CFUN=1,0.
        /// </summary>
        static public string sendCfunCommandString(uint first, uint second)
        {
            return "AT+CFUN=" + first + "," + second;
        }
        /// <summary>
        /// For the SIM facility "SC", true sends lock mode 1 and false sends mode 0, each with the
        /// PIN as the password.
        /// </summary>
        static public string setPinUsageString(bool usage, string pinStr)
        {
            if (usage == true)
                return "AT+CLCK=\"SC\",1,\"" + pinStr + "\"";
            else
                return "AT+CLCK=\"SC\",0,\"" + pinStr + "\"";
        }
        static public string setPinNewCodeString(string currPinCode, string newPinCode)
        {
            return "AT+CPWD=\"SC\",\"" + currPinCode + "\",\"" + newPinCode + "\"";
        }
        /// <summary>
        /// Uses the two-argument +CPIN form, with the PUK first and the new PIN second.
        /// </summary>
        static public string setPukNewCodeString(string pukStr, string pinStr)
        {
            return "AT+CPIN=\"" + pukStr + "\",\"" + pinStr + "\"";
        }
        static public string readEarfcnString()
        {
            return "AT%EARFCN?";
        }
        static public string isSimSimSimulatorEnabledString()
        {
            return "AT%GETCFG=\"USIM_SIMULATOR\"";
        }
        /// <summary>
        /// The value is sent as a quoted "1" or "0".
        /// </summary>
        static public string enableSimSimulatorString(bool enable)
        {
            if (enable)
                return "AT%SETCFG=\"USIM_SIMULATOR\",\"1\"";
            else
                return "AT%SETCFG=\"USIM_SIMULATOR\",\"0\"";
        }
        static public string getUsimStatusString()
        {
            return "AT%STATUS=\"USIM\"";
        }
        static public string getUeBandString()
        {
            return "AT%GETCFG=\"BAND\"";
        }
        static public string getUeConfigurationString()
        {
            return "AT%PCONI";
        }
        static public string getApnList()
        {
            return "AT+CGDCONT?";
        }
        /// <summary>
        /// apnIndex is written in decimal, e.g. 1 gives AT+CGCONTRDP=1.
        /// </summary>
        static public string getIpAddressString(uint apnIndex)
        {
            return "AT+CGCONTRDP=" + apnIndex;
        }
        static public string getOperationalModeString()
        {
            return "AT%GETCFG=\"OPER\"";
        }
        static public string setNetworkModeString()
        {
            return "AT%SETCFG=\"OPER\",\"NET\"";
        }
        static public string setServiceModeString()
        {
            return "AT%GOSERV";
        }
        /// <summary>
        /// apnNum is unquoted while the IP type and APN name are quoted, e.g. (1, "IP", "internet")
        /// gives AT+CGDCONT=1,"IP","internet".
        /// </summary>
        static public string setApnConfiguration(int apnNum, string IPStr, string apnName)
        {
            return "AT+CGDCONT=" + apnNum + ",\"" + IPStr + "\",\"" + apnName + "\"";
        }
        /// <summary>
        /// Only an exactly empty hostName drops the fifth field. A null hostName is not equal to
        /// "", and concatenating null adds nothing, so it yields a trailing ,"" field.
        /// </summary>
        static public string setAuthConfiguration(int apnNum, string authType, string userName, string password, string hostName)
        {
            if (hostName == "")
            {
                return "AT%PPPAUTH=" + apnNum + ",\"" + authType + "\",\"" + userName + "\",\"" + password + "\"";
            }
            else
            {
                return "AT%PPPAUTH=" + apnNum + ",\"" + authType + "\",\"" + userName + "\",\"" + password + "\",\"" + hostName + "\"";
            }
        }
        static public string getTrafficCounters()
        {
            return "AT%COUNT=\"PDM\"";
        }

        static public string OperatorLimitation()
        {
            return "AT%STATUS=\"AMBR\"";
        }

        /// <summary>
        /// The number goes unquoted after AT+CMGS=, followed by a carriage return, the message text
        /// and character 26 (Ctrl-Z), which ends the body in the text-mode SMS send sequence; no
        /// line ending follows.
        /// </summary>
        static public string sendSmsMessage(string strNumber, string smsMessage)
        {
            string chrStr = Convert.ToChar(26).ToString();
            return "AT+CMGS=" + strNumber + "\r" + smsMessage + chrStr;
        }

        static public string readSmsMessage(string smsLocation)
        {
            return "AT+CMGR=" + smsLocation;
        }

        static public string readSmsMessages()
        {
            return "AT+CMGL";
        }
        static public string getOPDebugInterfaceIP()
        {
            return "at%getacfg=lte-gw.debug_interface_param.ip_addr";
        }



    }
}
