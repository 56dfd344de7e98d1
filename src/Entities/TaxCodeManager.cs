using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Services.API.Entities;

using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Provides access to the Tax Codes in the database and eventually to 
    /// set up all the attached accounts and consolidated tax codes.
    /// </summary>
    public class TaxCodeManager : BusinessObjectManager<ISAPITaxCode, TaxCode>, ITaxCodeManager
    {
        /// <summary>
        /// Initializes a new instance of the TaxCodeManager class.
        /// </summary>
        /// <param name="dc">The Linq database dataContext.</param>
        public TaxCodeManager(IUnitOfWork dc) : base(dc) { }

        /// <summary>
        /// Returns the Tax Code with the given ID number.
        /// </summary>
        /// <param name="id">The ID number of a Tax Code.</param>
        /// <returns>
        /// The Tax Code with the given ID number, or null if no Tax Code
        /// exists with that ID number.
        /// </returns>
        public override ISAPITaxCode GetItemById(int id)
        {
            // SingleOrDefault throws if more than one row shares the ID, and yields null when none
            // does.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        /// <summary>
        /// Returns all Tax Codes in the database.
        /// </summary>
        /// <returns>All Tax Codes in the database.</returns>
        public override IEnumerable<ISAPITaxCode> GetAllItems()
        {
            return this.GetAllItems(true);
        }

        public IEnumerable<ISAPITaxCode> GetTaxCodesByCard(int cardId)
        {
            var taxCodes = GetAllItems();
            // Every tax code is loaded and attached before filtering, so a query for one card
            // costs as much as loading all codes; an unmatched card gives an empty sequence.
            return taxCodes.Where(t => t.LinkedCardId == cardId);
        }

        /// <summary>
        /// Returns all Tax Codes in the database, optionally attaching them to 
        /// the underlying Data Context.
        /// </summary>
        /// <remarks>
        /// All database updates required will be performed when submitting 
        /// the Data Context unless auto-commit mode is being used.
        /// </remarks>
        /// <param name="attachToContext">
        /// True to attach Tax Codes to the Data Context, 
        /// False otherwise.
        /// </param>
        /// <returns>All Tax Codes in the database.</returns>
        public IEnumerable<ISAPITaxCode> 
            GetAllItems(bool attachToContext)
        {
            if (attachToContext)
            {
                return base.GetAllItems();
            }

            var connection = this.UnitOfWork.Connection;

            // When not attaching, both result sets are read in full up front; ConstructObjects
            // enumerates them repeatedly, once per code and once per consolidated entry.
            var taxCodes = connection.Query
                < dynamic 
            >(
                SqlQueries.Init(connection).TaxCode_SelectAllItems
            );

            var consolidatedTaxCodes = connection.Query
                < dynamic
            >(
                SqlQueries.Init(connection).TaxCode_SelectConsolidated
            );

            return this.ConstructObjects(taxCodes, consolidatedTaxCodes, this.UnitOfWork, attachToContext);
        }

        /// <summary>
        /// Constructs tax codes out of a sequence of dynamic data objects.
        /// </summary>
        /// <param name="taxCodes">A sequence of dynamic data objects.</param>
        /// <param name="consolidatedTaxCodes">A sequence of dynamic consolidated tax code data objects.</param>
        /// <param name="context">The Data Context for the constructed tax codes to be attached to.</param>
        /// <param name="attachToContext">True to attach constructed tax codes to the Data Context, false otherwise.</param>
        /// <returns>A sequence of Tax Codes.</returns>
        private IEnumerable<ISAPITaxCode>
            ConstructObjects(IEnumerable<dynamic> taxCodes, IEnumerable<dynamic> consolidatedTaxCodes, IUnitOfWork context, bool attachToContext = true)
        {
            var constructedTaxCodes = new List<ISAPITaxCode>();

            foreach (var tc in taxCodes)
            {
                // Null rows are skipped rather than producing a code.
                if ( tc != null )
                {
                    int id = tc.TaxCodeRecordID;
                    // The change counter arrives as a byte array and is turned into a number so
                    // that a cached copy is reused only when its counter matches the row just
                    // read; any edit to the row yields a new counter and forces a rebuild.
                    ulong changeCtr = ( (byte[] )tc.TaxCodeChangeCtr ).ToUlong();

                    // The context is cast to the cache interface without a check, so this method
                    // expects a unit of work that also provides the cache.
                    TaxCode res = ( context as ICacheableBusinessObjectContext ).GetFromCache< TaxCode >( id, changeCtr );

                    if ( res != null )
                    {
                        constructedTaxCodes.Add( res );
                        continue;
                    }

                    TaxCode taxCode = TaxCode.CreateFromDynamic(tc);
                    LoadAttachedAccounts(taxCode, tc);

                    // Consolidated Tax Codes.
                    LoadConsolidatedTaxCodes(taxCode, consolidatedTaxCodes, taxCodes);

                    if ( attachToContext )
                    {
                        this.TryAttachToContext( taxCode );
                    }

                    // Loaded is raised only after the accounts and consolidated codes are injected
                    // and any attach is done, so the fully populated state is the one treated as
                    // loaded.
                    taxCode.InvokeOnLoaded();

                    constructedTaxCodes.Add(taxCode);

                    // Only attached codes are cached, so a later cache hit always comes from the
                    // tracked context, never from a detached load.
                    if ( attachToContext )
                    {
                        ( context as ICacheableBusinessObjectContext ).InsertIntoCache( taxCode );
                    }
                }
            }
            return constructedTaxCodes;
        }

        private static void LoadAttachedAccounts(TaxCode tc, dynamic dynamicTc)
        {
            var collectedAccount = TaxCodeCollectedAccount.CreateFromDynamic(dynamicTc);

            // Inject the collected account.
            tc.InjectCollectedAccount(collectedAccount);

            var paidAccount = TaxCodePaidAccount.CreateFromDynamic(dynamicTc);

            // Inject the paid account.
            tc.InjectPaidAccount(paidAccount);
        }

        private static void LoadConsolidatedTaxCodes(TaxCode parentTaxCode, IEnumerable<dynamic> dynamicConsolidatedTaxCodes, IEnumerable<dynamic> dynamicTaxCodes)
        {
            // A fresh set replaces any existing members, so rebuilding a code never duplicates its
            // consolidated entries.
            parentTaxCode.ConsoliDatedTaxCode_Owner_TaxCode = new NotifyingHashSet<ConsolidatedTaxCode>();

            // Only iterate through the consolidated tax codes for the current owner tax code
            var filteredConsolidatedTaxCodes = dynamicConsolidatedTaxCodes.Where(
                ctc => ctc.TaxCodeOwnerRecordId == parentTaxCode.RecordID);

            foreach (var ctc in filteredConsolidatedTaxCodes)
            {
                ConsolidatedTaxCode taxCode = ConsolidatedTaxCode.CreateFromDynamic(ctc);

                // Filter down the tax codes for current tax code element
                var taxCodeElement = dynamicTaxCodes.Where(
                    tc => tc.TaxCodeRecordID == taxCode.TaxCodeElementId).FirstOrDefault();


                // A consolidated entry whose element code is not among the loaded rows cannot be
                // built, so the whole load fails here rather than returning a parent with an
                // incomplete member list.
                if (taxCodeElement == null)
                {
                    // If we get here then probably somebody has deleted a tax code that is part of the consolidated tax codes list ( in the edit mode )
                    throw new HuxleyDataException(ExceptionCodes.ConsolidatedTaxCodeNotFound);
                }

                var taxCodeUQ = TaxCode.CreateFromDynamic(taxCodeElement);
                                
                LoadAttachedAccounts(taxCodeUQ, taxCodeElement);

                // The element code gets its own empty member set instead of loading its
                // consolidated codes, so building a parent never recurses into its members.
                taxCodeUQ.ConsoliDatedTaxCode_Owner_TaxCode = new NotifyingHashSet<ConsolidatedTaxCode>();

                // Every single property relevant in this case for Consolidated Tax is initialized here
                // ( especially the Account Reference ), so that we can just Inject it to the
                // parent's list and have it not enter the Dirty state like newly required tax codes do
                ((TaxCode)taxCodeUQ).InvokeOnLoaded();
                taxCode.InjectTaxCode(taxCodeUQ);
                taxCode.TaxCodeOwner = parentTaxCode;

                parentTaxCode.ConsoliDatedTaxCode_Owner_TaxCode.Add(taxCode);
            }
        }
    }
}
