using System.Messaging;
using System.Collections.Concurrent;

namespace brideVo.BaseClassesNStructs
{
    /// <summary>
    /// Base of every message category: turns a queued request into the alert that the engine sends
    /// </summary>
    public abstract class BaseMessageCategory
    {
        /// <summary>
        /// Subscribed users by message category code, filled by the engine
        /// </summary>
        public static ConcurrentDictionary<string, ConcurrentDictionary<UserInfoKey, UserInfo>> SubscriptionLists =
            new ConcurrentDictionary<string, ConcurrentDictionary<UserInfoKey, UserInfo>>();
        /// <summary>
        /// Message category info by message category code, filled by the engine
        /// </summary>
        public static ConcurrentDictionary<string, MessageCategoryInfo> msgCatInfoList =
            new ConcurrentDictionary<string, MessageCategoryInfo>();
        protected string messageFormatter;
        protected string messageCatCode;
        protected Message rawMessage;
        protected brideVoMessage enrichedMessage;
        public string MessageCatCode
        {
            get { return messageCatCode; }
            set { messageCatCode = value; }
        }
        public abstract string MessageFormatter { get; set; }
        public abstract brideVoMessage ProcessMessage(Message oMessage);
        public abstract string FormatMessage(string[] inputMessage);
    }
}
