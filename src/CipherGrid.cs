/*
 * Turns an encrypted, pipe-delimited queue request into a brideVoMessage that carries one user's
 * cipher grid. ProcessMessage stores the raw message and hands it to ParseMessage. ParseMessage
 * decrypts the body, splits it into the fields indexed by the pos constants, keeps only requested
 * channel ids that belong to active outbound channels, and maps the comma-separated codes to
 * letter keys. When the user$group pair is found in the MSGCAT_ALL subscription list, it fills in
 * the result, and FormatMessage supplies the text by substituting placeholders in the
 * messageFormatter template. Any exception is logged, and the object is returned unfilled or
 * partly filled.
 */
using System;
using System.Linq;
using System.Messaging;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using brideVo.Common;
using brideVo.BaseClassesNStructs;

namespace brideVo.Messages
{
    /// <summary>
    /// The output of post processor/Event Generator (Cipher Grid Message)
    /// Format 1: ChannelIds$/Date/Time/Subject/CipherCode(character,generated password,...)/UniqueId (User$Group)/ValidityType/
    ///           ValidityUnits/GridSize (1 to 9)/FromDateTime/ToDateTime
    /// </summary>
    public class CipherGrid : BaseMessageCategory
    {
        /// <summary>
        /// These are field positions after the decrypted body is split on '|'. A body with fewer
        /// than eleven fields makes an indexed read throw, and ParseMessage's catch handles it.
        /// </summary>
        const int posChannelIds = 0;
        const int posReqDate = 1;
        const int posReqTime = 2;
        const int posSubject = 3;
        const int posCipherCode = 4;
        const int posUniqueId = 5;
        const int posValidType = 6;
        const int posValidUnits = 7;
        const int posGridSize = 8;
        const int posValidFromDate = 9;
        const int posValidToDate = 10;
        /// <summary>
        /// This is the template whose %%=...=%% placeholders FormatMessage fills, so it has to be
        /// set before messages are processed.
        /// </summary>
        public override string MessageFormatter
        {
            get { return messageFormatter; }
            set { messageFormatter = value; }
        }
        /// <summary>
        /// Method to Process the message content for preparing the output message
        /// </summary>
        /// <param name="oMessage"></param>
        /// <returns></returns>
        public override brideVoMessage ProcessMessage(Message oMessage)
        {
            // Both fields are kept on the instance and are replaced on every call.
            rawMessage = oMessage;
            enrichedMessage = ParseMessage(oMessage);
            return enrichedMessage;
        }
        private brideVoMessage ParseMessage(Message oMessage)
        {
            string[] message = null;
            string subject = string.Empty, reqDate = string.Empty, reqTime = string.Empty;
            int gridSize = 0;
            // The object is created up front so that a failure anywhere below still returns a
            // non-null object.
            brideVoMessage oBridevoMessage = new brideVoMessage();
            List<int> channelList = new List<int>();
            try
            {
                string strInputMsg = (string)oMessage.Body;
                Crypto oCrypto = new TDESCrypto();
                // The body is decrypted with the configured API key before it is split. A
                // decryption failure lands in the catch below.
                strInputMsg = oCrypto.Decrypt(strInputMsg, GenericConfigManager.BRIDEVO_API_KEY);
                message = strInputMsg.Split('|');

                #region Set Channel Ids
                if (message[posChannelIds].Trim().Length > 0)
                {
                    string[] channelIds = message[posChannelIds].Trim().Split('$');
                    // The query is deferred, so it runs again against the current ChannelInfoList
                    // on each Contains call below.
                    var outChannels = ChannelManager.ChannelInfoList.Values.Where(element => (element.IsInBound == false && element.IsActive == true
                        && element.ChannelName != "BROADCAST")).Select(element => element.ChannelId);
                    for (int i = 0; i < channelIds.Length; i++)
                    {
                        channelIds[i] = channelIds[i].Trim();
                        // Ids that are blank, non-numeric, or not an active, outbound,
                        // non-broadcast channel are dropped without notice. For example, "3$x$7"
                        // with only 7 outbound keeps [7]. Repeated ids are kept.
                        if (channelIds[i].Trim().Length > 0 && CommonMethods.IsNumeric(channelIds[i]) &&
                                outChannels.Contains(Convert.ToInt32(channelIds[i])))
                        {
                            channelList.Add(Convert.ToInt32(channelIds[i]));
                        }
                    }
                }
                #endregion
                #region Parse CipherCodes
                string[] codeList = message[posCipherCode].Trim().Split(',');
                Dictionary<string, string> codeDict = new Dictionary<string, string>();

                for (int i=0;i< codeList.Length;i++)
                {
                    // Codes are keyed by position letter, so "k1,k2,k3" becomes A→k1, B→k2, C→k3.
                    // An empty field still gives one entry, A→"".
                    codeDict.Add(Convert.ToChar('A' + i).ToString(), codeList[i]);
                }
                #endregion
                #region Set Subject
                if(message[posSubject].Trim().Length > 0)
                {
                    subject = message[posSubject].Trim();
                }
                #endregion
                #region Set Date
                if(message[posReqDate].Trim().Length > 0)
                {
                    reqDate = message[posReqDate].Trim();
                }
                #endregion
                #region Set Time
                if(message[posReqTime].Trim().Length > 0)
                {
                    reqTime = message[posReqTime].Trim();
                }
                #endregion
                #region Set Grid Size
                if(message[posGridSize].Trim().Length > 0)
                {
                    // A non-numeric grid size throws here, and the whole message is abandoned
                    // through the catch.
                    gridSize = Convert.ToInt32(message[posGridSize].Trim());
                }
                #endregion
                //Get the Subscribed users
                UserInfoKey oUserNKey;
                UserInfo oUserInfo;
                // The unique id field must look like "user$group". Without a '$', the [1] index on
                // the next line throws.
                oUserNKey.UserId = message[posUniqueId].Trim().Split('$')[0];
                oUserNKey.GroupId = message[posUniqueId].Trim().Split('$')[1];
                // A message is populated only for a user subscribed under MSGCAT_ALL. Otherwise
                // the bare object is returned and no error is logged.
                if (BaseMessageCategory.SubscriptionLists["MSGCAT_ALL"].TryGetValue(oUserNKey, out oUserInfo))
                {
                    oBridevoMessage.RecDataTime = DateTime.Now;
                    oBridevoMessage.MessageCatCode = oMessage.Label;
                    oBridevoMessage.Subject = subject;
                    oBridevoMessage.MessageContent = FormatMessage(message);
                    oBridevoMessage.MessageCatCode = messageCatCode;
                    oBridevoMessage.SubscribedUsers = new UserInfo[] { oUserInfo };
                    oBridevoMessage.PreferredGatewayIds = null;
                    oBridevoMessage.PreferredChannelTemplateIds = null;
                    oBridevoMessage.MessageCategories = null;
                    oBridevoMessage.PreferredUserCategories = null;
                    oBridevoMessage.PreferredChannelIds = channelList.ToArray();
                    oBridevoMessage.PreferredSMSVendor = msgCatInfoList[messageCatCode].SMSVenderId;
                    // The formatted content is flagged hidden, and a generic text naming the
                    // request date and time is supplied with it.
                    oBridevoMessage.HideMsg = true;
                    oBridevoMessage.AlternateMsg = $"Your 2FA Password Grid for Secure Online Trading generated on {reqDate} at {reqTime}";
                    // The list holds the code dictionary at index 0 and the grid size, boxed as an
                    // int, at index 1.
                    ArrayList al = new ArrayList();
                    al.Add(codeDict);
                    al.Add(gridSize);
                    oBridevoMessage.AdditionParams = al;
                }
            }
            catch (Exception ex)
            {
                // If FormatMessage threw, the fields set before it (time, category code, subject)
                // stay on the returned object.
                LogWriter.WriteErrorLog("CipherGridMessage.cs", "CipherGrid", "ProcessMessage", ex.ToString());
            }
            return oBridevoMessage;
        }
        /// <summary>
        /// Method to construct the alert messge based on the input message.
        /// </summary>
        /// <param name="inputMessage">Input message in string format</param>
        /// <returns>Returns the constructed alert message to send</returns>
        public override string FormatMessage(string[] inputMessage)
        {
            // string.Replace returns new strings, so the stored template itself is never changed.
            string alertMsg = messageFormatter;
            int validityType = 0;
            string validityUnits = string.Empty;
            // Date, time and validity bounds are inserted untrimmed, unlike the fields
            // ParseMessage trims.
            alertMsg = alertMsg.Replace("%%=DATE=%%", inputMessage[posReqDate]);
            alertMsg = alertMsg.Replace("%%=TIME=%%", inputMessage[posReqTime]);
            alertMsg = alertMsg.Replace("%%=VALID_FROM_TIME=%%", inputMessage[posValidFromDate]);
            alertMsg = alertMsg.Replace("%%=VALID_TO_TIME=%%", inputMessage[posValidToDate]);
            if (inputMessage[posValidType].Trim().Length > 0)
            {
                validityType = Convert.ToInt32(inputMessage[posValidType].Trim());
            }
            if (inputMessage[posValidUnits].Trim().Length > 0)
            {
                validityUnits = inputMessage[posValidUnits].Trim();
            }
            // validityType stays 0 when the field is empty. A value with no matching case leaves
            // %%=VALIDITY=%% in the text.
            switch(validityType)
            {
                case (int)CipherGridValidityType.OneTime:
                    alertMsg = alertMsg.Replace("%%=VALIDITY=%%", "one time use");
                    break;
                case (int)CipherGridValidityType.OneSession:
                    alertMsg = alertMsg.Replace("%%=VALIDITY=%%", "one session");
                    break;
                case (int)CipherGridValidityType.Hours:
                    // Hour units must be "h:m". For example, "2:05" gives "2 hrs 5 mins", "0:30"
                    // gives "30 mins", "1:00" gives "1 hr", and "0:00" gives an empty string.
                    // Units without a colon throw when the minutes index is read.
                    string[] hrsAndMinutes = validityUnits.Split(':');
                    int hrs = Convert.ToInt32(hrsAndMinutes[0]);
                    string validityHrsMinutes = string.Empty;
                    if (hrs != 0)
                    {
                        validityHrsMinutes += hrs == 1 ? "1 hr" : hrs + " hrs";
                    }
                    int minutes = Convert.ToInt32(hrsAndMinutes[1]);
                    if (minutes != 0)
                    {
                        // The separating space is added only when an hour part was already
                        // written.
                        validityHrsMinutes += hrs != 0 ? " " : string.Empty;
                        validityHrsMinutes += minutes == 1 ? "1 min" : minutes + " mins";
                    }
                    alertMsg = alertMsg.Replace("%%=VALIDITY=%%", validityHrsMinutes);
                    break;
                case (int)CipherGridValidityType.Days:
                    string units = " days";
                    // "1" gives "1 day" and "3" gives "3 days". Empty or non-numeric units throw
                    // here.
                    if (Convert.ToInt32(validityUnits) == 1)
                    {
                        units = " day";
                    }
                    alertMsg = alertMsg.Replace("%%=VALIDITY=%%", validityUnits + units);
                    break;
            }
            return alertMsg;
        }
    }
}
