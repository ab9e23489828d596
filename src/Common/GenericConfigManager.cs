using System.Configuration;

namespace brideVo.Common
{
    /// <summary>
    /// Settings read from the appSettings of the running program's config
    /// </summary>
    public static class GenericConfigManager
    {
        public static readonly string BRIDEVO_API_KEY = ConfigurationManager.AppSettings["BRIDEVO_API_KEY"];
    }
}
