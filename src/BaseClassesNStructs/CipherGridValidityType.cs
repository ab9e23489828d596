namespace brideVo.BaseClassesNStructs
{
    /// <summary>
    /// How long a cipher grid stays valid: ValidityUnits is hh:mm for Hours, a count for Days
    /// </summary>
    public enum CipherGridValidityType
    {
        OneTime,
        OneSession,
        Hours,
        Days
    }
}
