using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    /// <summary>
    /// A bank deposit line tied to a build item event id, with a nullable original event id.
    /// </summary>
    public interface ICashReceiptEventBankDepositFromBuildItemLine : ISAPICashReceiptEventBankDepositLine
    {
        int? OriginalEventId { get; set; }
        int BuildItemEventId { get; set; }
    }
}
