namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// Death benefit kind of an employment termination payment, stored as its number.
    /// </summary>
    public enum DeathBenefitType
    {
        NoneSelected
    }
}
