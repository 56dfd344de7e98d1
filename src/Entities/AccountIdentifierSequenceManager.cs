/*
 * Manages account identifier sequences by binding ISAPIAccountIdentifierSequence and the
 * AccountIdentifierSequence entity to the IdentifierSequence base record in the hierarchical
 * manager; all behaviour comes from the base class.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Queries;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Schema;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  internal class AccountIdentifierSequenceManager: HierarchicalBusinessObjectManager<ISAPIAccountIdentifierSequence, AccountIdentifierSequence, IdentifierSequence>, IAccountIdentifierSequenceManager
  {
    public AccountIdentifierSequenceManager(IUnitOfWork dc) : base(dc) { }
  }
}
