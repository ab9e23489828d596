namespace brideVo.BaseClassesNStructs
{
    /// <summary>
    /// A message category's settings, loaded by the engine
    /// </summary>
    public class MessageCategoryInfo
    {
        public int SMSVenderId { get; set; }
    }
}
