namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPISaleOrderProfessionalLineTemplate : ISAPISaleOrderFinancialLineTemplate
    {
    }
}
