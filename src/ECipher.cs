/*
 * Turns a queued message into an eBuzzMessage for one subscriber. The body is decrypted with
 * triple DES and split on '|' into fields. ProcessMessage keeps the raw message and hands it to
 * ParseMessage, which keeps only allowed outbound channel ids, looks the user up by user and group
 * id in the "MSGCAT_ALL" subscription list, and fills the message. FormatMessage fills the
 * placeholders of the messageFormatter template, so that template must be set before processing.
 * Any exception is logged, and the message built up to that point is returned.
 */
using eBuzz.BaseClassesNStructs;
using eBuzz.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Messaging;

namespace eBuzz.Messages
{
    public class ECipher: BaseMessageCategory
    {
        /// <summary>
        /// These are field positions in the '|'-split body. A body with fewer than eight fields
        /// throws IndexOutOfRangeException, which the catch in ParseMessage logs.
        /// </summary>
        private const int posChannelIds = 0;
        private const int posReqDate = 1;
        private const int posReqTime = 2;
        private const int posSubject = 3;
        private const int posCipherCode = 4;
        private const int posUniqueId = 5;
        private const int posValidType = 6;
        private const int posValidUnits = 7;
        /// <summary>
        /// These are the validity type codes that the switch in FormatMessage matches. An empty
        /// type field gives 0, which means one time use. Any other number leaves %%=VALIDITY=%% in
        /// the text.
        /// </summary>
        private const int VALIDITY_ONETIME = 0;
        private const int VALIDITY_SESSION = 1;
        private const int VALIDITY_TIME = 2;
        private const int VALIDITY_DAYS = 3;
        /// <summary>
        /// This is the template text that holds the %%=DATE=%%, %%=TIME=%%, %%=CIPHER=%% and
        /// %%=VALIDITY=%% placeholders.
        /// </summary>
        public override String MessageFormatter
        {
            get
            {
                return messageFormatter;
            }
            set
            {
                messageFormatter = value;
            }
        }
        /// <summary>
        /// Stores both the incoming and the parsed message in the base class fields before
        /// returning the parsed one.
        /// </summary>
        public override eBuzzMessage ProcessMessage(Message oMessage)
        {
            rawMessage = oMessage;
            enrichedMessage = ParseMessage(oMessage);
            return enrichedMessage;
        }

        private eBuzzMessage ParseMessage(Message oMessage)
        {
            string[] splitMessage = null; 
            string subject = String.Empty,  reqTime = String.Empty;
            string date = String.Empty;
            List<int> lstChannels = new List<int>();
            UserInfoKey userInfoKey;
            UserInfo userInfo;
            eBuzzMessage msg = new eBuzzMessage();
            try
            {
                string messageBody = (string)oMessage.Body;
                Crypto crypto = new TDESCrypto();
                // The body must be a string, and it is decrypted with the configured API key
                // before splitting.
                messageBody = crypto.Decrypt( messageBody, GenericConfigManager.EBUZZ_API_KEY);
                splitMessage = messageBody.Split( '|' );
                if( splitMessage[ posChannelIds ].Trim().Length > 0 )
                {
                    // Channel ids are separated by '$'. For example, "3$ 7$x" yields 3 and 7, if
                    // both are allowed, and skips "x" as non-numeric.
                    string[] channelIds = splitMessage[ posChannelIds ].Trim().Split( '$' );
                    // A channel is allowed when it is outbound, active and not named "BROADCAST".
                    // The query is deferred, so each Contains call runs it again over the current
                    // ChannelInfoList.
                    IEnumerable<int> allowedChannelIds = ( from element in ChannelManager.ChannelInfoList.Values where !element.IsInBound && element.IsActive && ( element.ChannelName != "BROADCAST" ) select element.ChannelId );
                    for( int i = 0 ; i < channelIds.Length ; i++ )
                    {
                        channelIds[ i ] = channelIds[ i ].Trim();
                        if( ( channelIds[ i ].Trim().Length > 0 ) && CommonMethods.IsNumeric( channelIds[ i ] ) )
                        {
                            if( allowedChannelIds.Contains( Convert.ToInt32( channelIds[ i ] ) ) )
                            {
                                lstChannels.Add( Convert.ToInt32( channelIds[ i ] ) );
                            }
                        }
                    }
                }
                // Subject, date and time stay String.Empty when their field is blank.
                if( splitMessage[ posSubject ].Trim().Length > 0 )
                {
                    subject = splitMessage[ posSubject ].Trim();
                }
                if( splitMessage[ posReqDate ].Trim().Length > 0 )
                {
                    date = splitMessage[ posReqDate ].Trim();
                }
                if( splitMessage[ posReqTime ].Trim().Length > 0 )
                {
                    reqTime = splitMessage[ posReqTime ].Trim();
                }                
                if( splitMessage[ posValidType ].Trim().Length > 0 )
                {
                    Convert.ToInt32( splitMessage[ posValidType ].Trim() );
                }
                if( splitMessage[ posValidUnits ].Trim().Length > 0 )
                {
                    splitMessage[ posValidUnits ].Trim();
                }
                // The log line rebuilds the fields but writes the literal "Ecipher Code" in place
                // of field 4, so the cipher code itself does not reach the info log.
                LogWriter.WriteInfoLog( "Ecipher message.cs", "Details: " + splitMessage[ 0 ] + "|" + splitMessage[ 1 ] + "|" + splitMessage[ 2 ] + "|" + splitMessage[ 3 ] + "|Ecipher Code|" + splitMessage[ 5 ] + "|" + splitMessage[ 6 ] + "|" + splitMessage[ 7 ] );
                // The unique id has the form "user$group". Without a '$', reading index 1 throws,
                // and the catch below handles it.
                string[] userAndGroupIds = splitMessage[ posUniqueId ].Trim().Split( new char[] { '$' } );
                userInfoKey.UserId = userAndGroupIds[ 0 ];
                userInfoKey.GroupId = userAndGroupIds[ 1 ];
                // Only a user found under this key in the "MSGCAT_ALL" list gets a filled message.
                // Otherwise msg keeps its default values.
                if( SubscriptionLists[ "MSGCAT_ALL" ].TryGetValue( userInfoKey, out userInfo ) )
                {
                    msg.RecDataTime = DateTime.Now;
                    msg.MessageCatCode = oMessage.Label;
                    msg.Subject = subject;
                    // FormatMessage receives the whole split array and reads its fields by fixed
                    // index.
                    msg.MessageContent = FormatMessage( splitMessage );
                    msg.MessageCatCode = messageCatCode;
                    msg.SubscribedUsers = new UserInfo[] { userInfo };
                    msg.PreferredGatewayIds = null;
                    msg.PreferredChannelTemplateIds = null;
                    msg.MessageCategories = null;
                    msg.PreferredUserCategories = null;
                    // Only the filtered channel ids are set, which gives an empty array when none
                    // passed the filter.
                    msg.PreferredChannelIds = lstChannels.ToArray();
                    // messageCatCode must be a key in msgCatInfoList, or the lookup throws and the
                    // catch logs it.
                    msg.PreferredSMSVendor = msgCatInfoList[ messageCatCode ].SMSVenderId;
                    msg.HideMsg = true;
                    // The alternate text carries only the request date and time, never the cipher
                    // code.
                    msg.AlternateMsg = "Your 2FA Password for Secure Online Trading generated on " + date + " at " + reqTime;
                }
                else
                {
                    LogWriter.WriteInfoLog( "Ecipher message.cs", "subscription / user details failed for user " + userInfoKey.UserId + "," + userInfoKey.GroupId );
                }
            }
            catch( Exception ex )
            {
                LogWriter.WriteErrorLog( "ECipherMessage.cs", "ECipher", "ProcessMessage", ex.ToString() );
            }
            return msg;
        }
        public override string FormatMessage(string[] inputMessage)
        {
            string messageToBeFormatted = messageFormatter;
            int validityType = 0;
            string validityUnits = string.Empty;
            // Replace substitutes every occurrence of each placeholder in the template.
            messageToBeFormatted = messageToBeFormatted.Replace("%%=DATE=%%", inputMessage[1]);
            messageToBeFormatted = messageToBeFormatted.Replace("%%=TIME=%%", inputMessage[2]);
            messageToBeFormatted = messageToBeFormatted.Replace("%%=CIPHER=%%", inputMessage[4]);
            // A non-numeric type field throws FormatException here, which reaches the caller's
            // catch.
            if (inputMessage[6].Trim().Length > 0)
            {
                validityType = Convert.ToInt32(inputMessage[6].Trim());
            }
            if (inputMessage[7].Trim().Length > 0)
            {
                validityUnits = inputMessage[7].Trim();
            }
            switch (validityType)
            {
                case VALIDITY_ONETIME:
                        messageToBeFormatted = messageToBeFormatted.Replace("%%=VALIDITY=%%", "one time use");
                        break;
                case VALIDITY_SESSION:
                        messageToBeFormatted = messageToBeFormatted.Replace("%%=VALIDITY=%%", "one session");
                        break;
                case VALIDITY_TIME:
                        // Units have the form "hours:minutes". "2:30" gives "2 hrs 30 mins" and
                        // "1:1" gives "1 hr 1 min". "0:45" gives " 45 mins" with a leading space,
                        // and "0:00" gives an empty string.
                        string[] strTimeSplit = validityUnits.Split(':');
                        int noOfHours = Convert.ToInt32(strTimeSplit[0]);
                        string strValidity = string.Empty;
                        if (noOfHours != 0)
                        {
                            if (noOfHours == 1)
                            {
                                strValidity += "1 hr";
                            }
                            else
                            {
                                strValidity += noOfHours + " hrs";
                            }
                        }
                        // A units value without a ':' leaves no index 1 here, which throws.
                        int noOfMins = Convert.ToInt32(strTimeSplit[1]);
                        if (noOfMins != 0)
                        {
                            strValidity += " ";
                            if (noOfMins == 1)
                            {
                                strValidity += "1 min";
                            }
                            else
                            {
                                strValidity += noOfMins + " mins";
                            }
                        }
                        messageToBeFormatted = messageToBeFormatted.Replace("%%=VALIDITY=%%", strValidity);
                        break;
                case VALIDITY_DAYS:
                        string plural = " days";
                        // Units must be a whole number of days. "1" gives "1 day" and "5" gives "5
                        // days".
                        if (Convert.ToInt32(validityUnits) == 1)
                        {
                            plural = " day";
                        }
                        messageToBeFormatted = messageToBeFormatted.Replace("%%=VALIDITY=%%", validityUnits + plural);
                        break;
            }
            // Returns the template with whichever placeholders matched replaced.
            return messageToBeFormatted;
        }
    }
}
