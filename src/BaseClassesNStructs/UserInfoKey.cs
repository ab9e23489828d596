namespace brideVo.BaseClassesNStructs
{
    /// <summary>
    /// Key of a subscribed user: user id and group id
    /// </summary>
    public struct UserInfoKey
    {
        public string UserId;
        public string GroupId;
    }
}
