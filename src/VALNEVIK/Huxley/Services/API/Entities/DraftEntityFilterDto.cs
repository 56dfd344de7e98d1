using System;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    /// <summary>
    /// Filter, sort and page settings for listing draft entities. A null filter value means no
    /// filter on that column; the date range applies only when both ends are set.
    /// </summary>
    public class DraftEntityFilterDto
    {
        public DateTime? DateOccurredFrom { get; set; }

        public DateTime? DateOccurredTo { get; set; }

        public int? CardId { get; set; }

        public short? DraftState { get; set; }

        /// <summary>
        /// "DateOccurred", "CardId" or "Amount", in any case; empty for no sorting.
        /// </summary>
        public string SortBy { get; set; }

        public bool SortDescending { get; set; }

        public int Offset { get; set; }

        public int Limit { get; set; }
    }
}
