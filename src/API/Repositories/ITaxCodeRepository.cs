using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{


    /// <summary>
	/// Offers a repository for the SAPI TaxCode.
    /// </summary>
	public interface ITaxCodeRepository : IRepository<ISAPITaxCode>  
	{

		/// <summary>
		/// Gets the tax codes by card.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="cardId">The card id.</param>
		/// <returns></returns>
		IEnumerable<ISAPITaxCode> GetTaxCodesByCard(IUnitOfWork uow, int cardId);

		/// <summary>
		/// Gets the TaxCodeCollectedAccount objects that match the specified AccountId
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="accountId"></param>
		/// <returns></returns>
		IEnumerable<ISAPITaxCodeCollectedAccount> GetTaxCodeCollectedAccountsByAccount(IUnitOfWork uow, int accountId);

		/// <summary>
		/// Gets the TaxCodeCollectedAccount objects that match the specified TaxCodeId
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="taxCodeId"></param>
		/// <returns></returns>
		IEnumerable<ISAPITaxCodeCollectedAccount> GetTaxCodeCollectedAccountsByTaxCode(IUnitOfWork uow, int taxCodeId);

		/// <summary>
		/// Gets the TaxCodePaidAccount objects that match the specified AccountId
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="accountId"></param>
		/// <returns></returns>
		IEnumerable<ISAPITaxCodePaidAccount> GetTaxCodePaidAccountsByAccount(IUnitOfWork uow, int accountId);

		/// <summary>
		/// Gets the TaxCodePaidAccount objects that match the specified TaxCodeId
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="taxCodeId"></param>
		/// <returns></returns>
		IEnumerable<ISAPITaxCodePaidAccount> GetTaxCodePaidAccountsByTaxCode(IUnitOfWork uow, int taxCodeId);

		/// <summary>
		/// Determines if there exists a set of TaxCodeCollectedAccount objects
		/// that match the specified AccountId
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="accountId"></param>
		/// <returns></returns>
		bool HasTaxCodeCollectedAccountsReferencedByAccountId(IUnitOfWork uow, int accountId);

		/// <summary>
		/// Determines if there exists a set of TaxCodePaidAccount objects
		/// that match the specified AccountId
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="accountId"></param>
		/// <returns></returns>
		bool HasTaxCodePaidAccountsReferencedByAccountId(IUnitOfWork uow, int accountId);

		/// <summary>
		/// Determines if a item is used for both On_Cost and Off_Cost of the specified tax code id
		/// and at least one of the consolidated TaxCode entities is referenced in SAPIMoneyEntry, SAPIMoneyEventLine, SAPISale, 
		/// SAPISaleEventLine, SAPIStandardEntry and SAPISaleEvent.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="taxCodeId"></param>
		/// <returns> True: when 'IsTaxCodeUsedOnConsolidatedAndConsolidatedUsedOnTransaction' TaxCodeDB method returns true. </returns>
		bool IsTaxCodeUsedOnConsolidatedAndConsolidatedUsedOnTransaction(IUnitOfWork uow, int taxCodeId);

		/// <summary>
		/// Verifies if On Costs Account is allowed given the Behaviour otherwise throws an error. 
		/// E.g. If Behaviour is "None" then Account has to be null
		/// </summary>
		/// <param name="collectedBehaviour"></param>
		/// <returns></returns>
		bool IsTaxCollectedAccountAllowed(TransactionType collectedBehaviour);

		/// <summary>
		/// Verifies if Off Costs Account is allowed given the Behaviour otherwise throws an error. 
		/// E.g. If Behaviour is "None" then Account has to be null
		/// </summary>
		/// <param name="payedBehaviour"></param>
		/// <returns></returns>
		bool IsTaxPaidAccountAllowed(TransactionType payedBehaviour);

		/// <summary>
		/// Determines if the specified TaxCode Id is used a reference in TaxCode entities with TaxCode.Loading of type 
		/// TaxCodeType.Linked or in a sub total line. Throws an exception if tax code id is not determined.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="taxCodeId"></param>
		/// <returns></returns>
		bool IsTaxCodeUsedOnTransaction(IUnitOfWork uow, int taxCodeId);

		/// <summary>
		/// Returns the TaxCodeType of the tax code with the provided id. (returns value of 'TaxCode.Loading')
		/// </summary>
		/// <param name="uow">uow</param>
		/// <param name="taxCodeId">id of the tax code whose loading is to be determined.</param>
		/// <returns></returns>
		TaxCodeType GetTaxCodeTypeByTaxCodeId(IUnitOfWork uow, int taxCodeId);

		/// <summary>
		/// Returns a set of TaxCode entities referenced by the provided id list, 
		/// including the nulll id. (used by filter ByReferenceTaxCodePairInclusive). 
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="iDs">list of ids to find.</param>
		/// <returns>list of matching, including null item.</returns>
		IEnumerable<ITaxCode> GetItemsById(IUnitOfWork uow, IEnumerable<int> iDs);

		/// <summary>
		/// <see cref="RepositoryBase.GetAllItems(IUnitOfWork,bool)"/>
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="attachToContext"></param>
		/// <returns></returns>
		new IEnumerable<ISAPITaxCode> GetAllItems(IUnitOfWork uow, bool attachToContext);

		/// <summary>
		/// Returns the tax codes with the given ids. Unlike GetItemsById, nothing here says the
		/// null id is included.
		/// </summary>
		IEnumerable<ISAPITaxCode> GetTaxCodesByIds(IUnitOfWork uow, int[] taxCodeIds);

		/// <summary>
		/// Get the default (NTE) Tax Code
		/// </summary>
		/// <param name="uow">IUnitOfWork</param>
		/// <returns></returns>
		ISAPITaxCode GetDefaultTaxCode(IUnitOfWork uow);
	}
}
