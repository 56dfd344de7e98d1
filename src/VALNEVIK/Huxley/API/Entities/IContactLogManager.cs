/*
 * Declares contact log lookups for one card, either in full or limited to the range between
 * fromDate and toDate.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IContactLogManager : IBusinessObjectManager<ISAPIContactLog>
    {
        IEnumerable<ISAPIContactLog> GetContactLogByCard(int cardId);
        IEnumerable<ISAPIContactLog> GetContactLogByCardAndDate(int cardId, DateTime fromDate, DateTime toDate);
    }
}
