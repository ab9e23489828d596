/*
 * Carries one alert from a message category to the engine: its time, category, subject and texts,
 * recipients, and the channel, gateway, template and vendor preferences, plus an untyped list for
 * extras.
 */
using System;
using System.Collections;

namespace brideVo.BaseClassesNStructs
{
    /// <summary>
    /// The alert that a message category hands to the engine to send
    /// </summary>
    public class brideVoMessage
    {
        public DateTime RecDataTime { get; set; }
        public string MessageCatCode { get; set; }
        public string Subject { get; set; }
        public string MessageContent { get; set; }
        public string AlternateMsg { get; set; }
        public bool HideMsg { get; set; }
        public UserInfo[] SubscribedUsers { get; set; }
        public int[] PreferredGatewayIds { get; set; }
        public int[] PreferredChannelTemplateIds { get; set; }
        public int[] PreferredChannelIds { get; set; }
        public string[] MessageCategories { get; set; }
        public string[] PreferredUserCategories { get; set; }
        public int PreferredSMSVendor { get; set; }
        /// <summary>
        /// Untyped, so readers must cast; the cipher grid alert holds the code dictionary at index
        /// 0 and the grid size as an int at index 1.
        /// </summary>
        public ArrayList AdditionParams { get; set; }
    }
}
