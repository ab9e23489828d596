namespace brideVo.BaseClassesNStructs
{
    /// <summary>
    /// A subscribed user, loaded by the engine
    /// </summary>
    public class UserInfo
    {
    }
}
