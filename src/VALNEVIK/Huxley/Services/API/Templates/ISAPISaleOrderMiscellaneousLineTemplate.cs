namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPISaleOrderMiscellaneousLineTemplate : ISAPISaleOrderFinancialLineTemplate
    {
    }
}
