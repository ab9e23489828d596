namespace brideVo.BaseClassesNStructs
{
    /// <summary>
    /// A delivery channel, loaded by the engine
    /// </summary>
    public class ChannelInfo
    {
        public int ChannelId { get; set; }
        public string ChannelName { get; set; }
        public bool IsInBound { get; set; }
        public bool IsActive { get; set; }
    }
}
