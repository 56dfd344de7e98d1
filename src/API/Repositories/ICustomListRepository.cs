/*
 * Manages custom lists addressed by a CustomListType and an index, with single, per-type and
 * all-list reads and a factory.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICustomListRepository : IRepository<ISAPICustomList>
    {
        ISAPICustomList GetCustomListByTypeIndex(IUnitOfWork uow, CustomListType type, int index);
        IEnumerable<ISAPICustomList> GetCustomListByType(IUnitOfWork uow, CustomListType type);
        /// <summary>
        /// Unlike the reads, returns ICustomList rather than ISAPICustomList and needs no unit of
        /// work.
        /// </summary>
        ICustomList GetNewItem(CustomListType type, int index);
        IEnumerable<ISAPICustomList> GetAllCustomLists(IUnitOfWork iUnitOfWork);
    }
}
