namespace VALNEVIK.Huxley.IdentityModel
{
    /// <summary>
    /// Names of the fault codes the sign-in services raise; the sub-code of a fault names the
    /// ExceptionCodes member that says why.
    /// </summary>
    public static class FaultCodes
    {
        public const string CompanyFileLoginFailed = "CompanyFileLoginFailed";
    }
}
