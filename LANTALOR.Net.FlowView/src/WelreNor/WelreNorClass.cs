/*
 * Implements IWelreNor by exchanging short newline-terminated text commands of the form
 * "ET,<op>,…" with a runtime engine over a TCPSocket and mapping the replies to EasyTracErrorCodes
 * values. Connect creates the socket that every other method shares, and Disconnect closes it and
 * drops it, so Connect has to succeed before any command can reach the engine. Each command method
 * runs the same exchange: check the socket, call ResetReadData, Write the command, call ReadData
 * and treat a reply of exactly "0" as success. EasyTracUpdateStatus also unpacks a string of
 * per-block states from the reply into the caller's byte array.
 */
using LANTALOR.Net.FlowView.Interfaces;
using LANTALOR.Net.FlowView.EasyTrac;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WelreNor
{
    /// <summary>
    /// The single m_tcpSocket field is the only state. It is null before Connect and after
    /// Disconnect, and each command method tests it before sending anything.
    /// </summary>
    class WelreNorClass : IWelreNor
    {
        /// <summary>
        /// The TCP Socket that the WelreNor class serializes requests to the system
        /// </summary>
        TCPSocket m_tcpSocket;

        #region projectinterface
        /// <summary>
        /// Connects the socket to a LantaLor Runtime Terminal using the TCPSocket implementation.
        /// </summary>
        /// <param name="serverIPAddress">The server address to connect to</param>
        /// <param name="port">The Port that TnDRTE is running on that we need to talk to to Serialize all requests to the Runtime Engine/system</param>
        /// <returns>EasyTracErrorCodes.SYRODEX_ERR_NO_ERROR if the connection succeeds, otherwise 0.</returns>
        public short Connect(string serverIPAddress, int port)
        {
            // Each call assigns a fresh socket over any earlier reference, and only Disconnect
            // calls Close on it.
            m_tcpSocket = new TCPSocket();
            if (m_tcpSocket.Connect(serverIPAddress, port) == true)
                return EasyTracErrorCodes.SYRODEX_ERR_NO_ERROR;
            // On failure the field still holds the unconnected socket, so later commands fail the
            // IsConnected test rather than the null test.
            return 0;
        }
        /// <summary>
        /// Disconnects from the LantaLor Runtime Engine (TCP Version)
        /// </summary>
        public short Disconnect()
        {
            if (m_tcpSocket != null)
            {
                m_tcpSocket.Close();
                // Once the field is null, later commands report SYRODEX_ERR_NO_CONNECTION, and a
                // second Disconnect skips this block and still returns success.
                m_tcpSocket = null;
            }
            return EasyTracErrorCodes.SYRODEX_ERR_NO_ERROR;
        }
        /// <summary>
        /// Clears the EasyTrac History of a given Flowchart
        /// </summary>
        public short EasyTracClearHistory(short FlowchartList)
        {
            if (m_tcpSocket != null && m_tcpSocket.IsConnected() == true)
            {
                string sResponse;
                // ResetReadData runs before Write and ReadData runs after it, the same order used
                // by every command in this class.
                m_tcpSocket.ResetReadData();
                m_tcpSocket.Write(string.Format("ET,CH,{0}\n", FlowchartList));
                sResponse = m_tcpSocket.ReadData();
                // Any reply other than exactly "0" maps to SYRODEX_ERR_EASYTRAC.
                if (sResponse == "0")
                    return EasyTracErrorCodes.SYRODEX_ERR_NO_ERROR;
                else
                    return EasyTracErrorCodes.SYRODEX_ERR_EASYTRAC;
            }
            else
                return EasyTracErrorCodes.SYRODEX_ERR_NO_CONNECTION;
        }

        public short EasyTracOff(short nFlowchartNumber)
        {
            if (m_tcpSocket != null && m_tcpSocket.IsConnected() == true)
            {
                string sResponse;
                m_tcpSocket.ResetReadData();
                // The flowchart number goes out as the only argument after the OF op code;
                // EasyTracOn below differs only in using ON.
                m_tcpSocket.Write(string.Format("ET,OF,{0}\n", nFlowchartNumber));
                sResponse = m_tcpSocket.ReadData();
                if (sResponse == "0")
                    return EasyTracErrorCodes.SYRODEX_ERR_NO_ERROR;
                else
                    return EasyTracErrorCodes.SYRODEX_ERR_EASYTRAC;
            }
            else
                return EasyTracErrorCodes.SYRODEX_ERR_NO_CONNECTION;
        }

        public short EasyTracOn(short nFlowchartNumber)
        {
            if (m_tcpSocket != null && m_tcpSocket.IsConnected() == true)
            {
                string sResponse;
                m_tcpSocket.ResetReadData();
                m_tcpSocket.Write(string.Format("ET,ON,{0}\n", nFlowchartNumber));
                sResponse = m_tcpSocket.ReadData();
                if (sResponse == "0")
                    return EasyTracErrorCodes.SYRODEX_ERR_NO_ERROR;
                else
                    return EasyTracErrorCodes.SYRODEX_ERR_EASYTRAC;
            }
            else
                return EasyTracErrorCodes.SYRODEX_ERR_NO_CONNECTION;
        }

        public short EasyTracSCInstance(short nFlowchartNumber, List<int> debugContext)
        {
            // A null list or one with fewer than three entries skips the request entirely and
            // reports success without touching the socket.
            if (debugContext == null || debugContext.Count < 3)
                return EasyTracErrorCodes.SYRODEX_ERR_NO_ERROR;
            StringBuilder updateString = new StringBuilder();
            // The second field is half the list length, followed by every entry. For example,
            // flowchart 7 with [5,6,7,8] sends "ET,IN,7,2,5,6,7,8\n".
            updateString.Append(string.Format("ET,IN,{0},{1},{2}", nFlowchartNumber, debugContext.Count / 2, debugContext[0]));
            for (int i = 1; i < debugContext.Count; i++)
            {
                updateString.Append(string.Format(",{0}", debugContext[i]));
            }
            updateString.Append("\n");
            // The message is built before the connection test, so the early-success case above
            // wins even when there is no connection.
            if (m_tcpSocket != null && m_tcpSocket.IsConnected() == true)
            {
                string sResponse;
                m_tcpSocket.ResetReadData();
                m_tcpSocket.Write(updateString.ToString());
                sResponse = m_tcpSocket.ReadData();
                if (sResponse == "0")
                    return EasyTracErrorCodes.SYRODEX_ERR_NO_ERROR;
                else
                    return EasyTracErrorCodes.SYRODEX_ERR_EASYTRAC;
            }
            else
                return EasyTracErrorCodes.SYRODEX_ERR_NO_CONNECTION;
        }

        public short EasyTracUpdateStatus(int nFlowchartNumber, byte[] stateInfo, bool bHistoricalMode)
        {
            if (m_tcpSocket != null && m_tcpSocket.IsConnected() == true)
            {
                m_tcpSocket.ResetReadData();
                // HT requests historical states and LT requests live states; both replies are
                // parsed the same way.
                if (bHistoricalMode == true)
                    m_tcpSocket.Write(string.Format("ET,HT,{0}\n", nFlowchartNumber));
                else
                    m_tcpSocket.Write(string.Format("ET,LT,{0}\n", nFlowchartNumber));
                string sResponse = m_tcpSocket.ReadData();
                string[] responseParts = sResponse.Split(',');
                // The reply must split into exactly two comma-separated parts, a status code and a
                // state string. Any other shape returns SYRODEX_ERR_EASYTRAC and leaves stateInfo
                // untouched.
                if (responseParts.Length == 2)
                {
                    string sStates = responseParts[1];
                    // Each byte holds four 2-bit states, so characters beyond stateInfo.Length * 4
                    // are dropped.
                    int maxStates = stateInfo.Length * 4;
                    if (sStates.Length > maxStates)
                        sStates = sStates.Substring(0, maxStates);
                    int byteCounter = 0;
                    for (int i = 0; i < sStates.Length; i++)
                    {
                        // Every fourth character starts a new byte, so the accumulator restarts
                        // from zero.
                        if (i % 4 == 0)
                            byteCounter = 0;
                        int blockState = 0;
                        // Characters other than '1', '2' or '3' decode as state 0.
                        if (sStates[i] == '2')
                            blockState = 2;
                        else if (sStates[i] == '3')
                            blockState = 3;
                        else if (sStates[i] == '1')
                            blockState = 1;
                        // The first state of a byte goes in the lowest two bits. For example,
                        // "1230" packs to 1 | 2<<2 | 3<<4 | 0<<6 = 57.
                        byteCounter = byteCounter | (blockState << 2 * (i % 4));
                        // The byte is rewritten after every character, so a trailing group of
                        // fewer than four states is still stored. Bytes past the end of the string
                        // keep their earlier contents.
                        stateInfo[i / 4] = (byte)byteCounter;
                    }
                    // The states are unpacked before the status code is checked, so stateInfo is
                    // filled even when the code is not "0".
                    if (responseParts[0] == "0")
                        return EasyTracErrorCodes.SYRODEX_ERR_NO_ERROR;
                    else
                        return EasyTracErrorCodes.SYRODEX_ERR_EASYTRAC;
                }
                else
                    return EasyTracErrorCodes.SYRODEX_ERR_EASYTRAC;
            }
            else
                return EasyTracErrorCodes.SYRODEX_ERR_NO_CONNECTION;
        }
        /// <summary>
        /// Enters debug mode
        /// </summary>
        public short EnterDebugMode(string lpctstrDebugUserName)
        {
            if (m_tcpSocket != null && m_tcpSocket.IsConnected() == true)
            {
                m_tcpSocket.ResetReadData();
                // D1 is the op code that switches debug mode on.
                m_tcpSocket.Write("ET,D1\n");
                string sResponse = m_tcpSocket.ReadData();
                if (sResponse == "0")
                    return EasyTracErrorCodes.SYRODEX_ERR_NO_ERROR;
                else
                    return EasyTracErrorCodes.SYRODEX_ERR_EASYTRAC;
            }
            else
                return EasyTracErrorCodes.SYRODEX_ERR_NO_CONNECTION;
        }
        /// <summary>
        /// Leaves debug mode
        /// </summary>
        public short LeaveDebugMode()
        {
            // This method tests only for null, not IsConnected, and a missing socket returns
            // SYRODEX_ERR_EASYTRAC rather than SYRODEX_ERR_NO_CONNECTION.
            if (m_tcpSocket != null)
            {
                m_tcpSocket.ResetReadData();
                // D0 is the op code that switches debug mode off, the counterpart of D1 in
                // EnterDebugMode.
                m_tcpSocket.Write("ET,D0\n");
                string sResponse = m_tcpSocket.ReadData();
                if (sResponse == "0")
                    return EasyTracErrorCodes.SYRODEX_ERR_NO_ERROR;
                else
                    return EasyTracErrorCodes.SYRODEX_ERR_EASYTRAC;
            }
            else
                return EasyTracErrorCodes.SYRODEX_ERR_EASYTRAC;
        }
        #endregion
    }
}
