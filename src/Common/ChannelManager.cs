using System.Collections.Generic;
using brideVo.BaseClassesNStructs;

namespace brideVo.Common
{
    /// <summary>
    /// The delivery channels by channel id, filled by the engine
    /// </summary>
    public static class ChannelManager
    {
        public static Dictionary<int, ChannelInfo> ChannelInfoList = new Dictionary<int, ChannelInfo>();
    }
}
