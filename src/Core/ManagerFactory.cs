/*
 * Maps business-object types to the manager objects that handle them, with each manager built
 * around the caller's IUnitOfWork. Callers ask by generic type, by a System.Type, or by handing
 * over an object whose implemented interfaces are scanned. All three routes end in the
 * type-equality chain of GetManager(Type, IUnitOfWork), which hands off to a small creator method
 * per type. A type the chain does not know yields null rather than an exception. The class has no
 * fields, so there is no cache or shared state, and every manager it returns is newly constructed
 * for the unit of work passed in that call.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Core {
   /// <summary>
   /// Declared without an access modifier, so the class is internal: its public methods are
   /// reachable only from the same assembly. Creator methods with no modifier are private and can
   /// be reached from outside only through the dispatcher. Each call hands the unit of work to a
   /// new manager, so two calls with the same session give two separate manager instances.
   /// </summary>
   static class ManagerFactory {

		#region GetManager
		/// <summary>
		/// Builds the generic manager straight from the two type arguments with no lookup, so it
		/// works for any interface and entity pair that meets the constraints, including pairs the
		/// type chain never mentions. TEntity must derive from BusinessObject, implement TInterface
		/// and have a parameterless constructor, and the compiler enforces all three. It never
		/// returns null and always yields a plain BusinessObjectManager, even when the chain maps
		/// TInterface to a specialised manager class.
		/// </summary>
		public static IBusinessObjectManager<TInterface> GetManager<TInterface,TEntity>(IUnitOfWork dataSession) where TInterface: IBusinessObject where TEntity: BusinessObject,TInterface,new() {
			return new BusinessObjectManager<TInterface,TEntity>(dataSession);
		}

		/// <summary>
		/// Creates an appropriate business object manager for a business object instance.
		/// This method will search through all implemented interfaces of the business object instance
		/// supplied, the first one that an appropriate business object manager can be found for
		/// will be the one chosen.
		/// </summary>
		public static IBusinessObjectManagerBase GetManager(IUnitOfWork dataSession,IBusinessObject businessObject) {

			// Walks every interface the runtime type implements, including inherited ones, and
			// stops at the first one the Type overload recognises. Only interfaces are tried, so
			// branches in the chain that test for concrete entity classes are never reached from
			// here. If an object implements more than one mapped interface, the winner depends on
			// the order GetInterfaces returns them in, which the runtime does not fix. A null
			// businessObject throws NullReferenceException at GetType before any lookup happens.
			foreach(Type type in businessObject.GetType().GetInterfaces()) {
				// A probe that finds no branch constructs nothing and returns null. The first
				// non-null probe ends the loop, so a successful call builds exactly one manager.
				IBusinessObjectManagerBase manager = ManagerFactory.GetManager(type,dataSession);
				if(manager != null) {
					return manager;
				}
			}
			// Reached when none of the object's interfaces has a branch, for example when it
			// implements only general interfaces such as IBusinessObject. Callers must be ready
			// for null here.
			return null;
		}

		/// <summary>
		/// Typed wrapper over the Type overload. T is matched by exact identity, so a base or
		/// derived interface of a mapped type finds nothing and the result is null.
		/// </summary>
		public static IBusinessObjectManager<T> GetManager<T>(IUnitOfWork dataSession) where T: IBusinessObject {
			// A plain reference cast. A null from the lookup passes through as null. A manager
			// that does not implement IBusinessObjectManager<T> for this exact T raises
			// InvalidCastException rather than returning null.
			return (IBusinessObjectManager<T>)GetManager(typeof(T),dataSession);
		}

		/// <summary>
		/// A linear chain of exact Type equality tests in which the first matching branch wins and
		/// the rest are skipped. Type equality compares identity, so inheritance is ignored: an
		/// interface that extends a mapped one gets no manager unless it has its own branch. A new
		/// type is supported by adding a branch here and, usually, a creator method further down. A
		/// null boType compares unequal to every typeof and falls through to the final null.
		/// </summary>
		public static IBusinessObjectManagerBase GetManager(Type boType,IUnitOfWork dataSession) {
            // For a type that appears in only one branch, its position changes only how many
            // comparisons a lookup costs, because matching never depends on assignability. Tags
            // resolve to the public GetTagManager, which returns ITagManager; that value converts
            // implicitly to IBusinessObjectManagerBase.
            if (boType == typeof(ISAPITag)) {
                return GetTagManager(dataSession);
            }
            else if (boType == typeof(ISAPIActivitySlip)) {
				// Activity slips, activities and their two transaction types each map to a public
				// creator. Code that already knows the type can call those creators directly and
				// receive the specific manager interface instead of the base interface.
				return GetActivitySlipManager(dataSession);
			}
			else if(boType == typeof(ISAPIActivity)) {
				return GetActivityManager(dataSession);
			}
			else if(boType == typeof(ISAPIActivitySlipTransaction)) {
				return GetActivitySlipTransactionManager(dataSession);
			}
			else if(boType == typeof(ISAPIActivityTransaction)) {
				return GetActivityTransactionManager(dataSession);
			}
			else if(boType == typeof(ISAPITaxCode)) {
				// Tax codes resolve through the public GetTaxCodeManager. The paid-account,
				// collected-account and consolidated tax code types have separate branches further
				// down, because exact matching would never route them here.
				return GetTaxCodeManager(dataSession);
			}
			else if(boType == typeof(ISAPICalendarEvent)) {
				// The calendar creators are private but declared to return ICalendarEventManager
				// and ICalendarDayManager. Returning them as IBusinessObjectManagerBase compiles
				// only because both interfaces derive from it.
				return GetCalendarEventManager(dataSession);
			}
			else if(boType == typeof(ISAPICalendarDay)) {
				return GetCalendarDayManager(dataSession);
			}
			else if(boType == typeof(ISAPITimeBillingTaskRegisters)) {
				// The time-billing task register creator is private and already typed as the base
				// interface, so this branch is the only way code outside the class can obtain that
				// manager.
				return GetTimeBillingTaskRegistersManager(dataSession);
			}
			else if(boType == typeof(ISAPICard)) {
				// The card record and each of its related record types (tag mappings, custom field
				// values, customer selling details, supplier buying and payment details, contact
				// logs) have their own branch and their own manager class.
				return GetCardManager(dataSession);
			}
			else if (boType == typeof(ISAPICardTagMapping)) {
				return GetCardTagMappingManager(dataSession);
			}
			else if(boType == typeof(ISAPICardCustomFieldValue)) {
				return GetCardCustomFieldValueManager(dataSession);
			}
			else if (boType == typeof(ISAPICustomerSellingDetails)) {
				return GetCustomerSellingDetailsManager(dataSession);
			}
			else if(boType == typeof(ISAPISupplierBuyingDetails)) {
				return GetSupplierBuyingDetailsManager(dataSession);
			}
			else if(boType == typeof(ISAPISupplierPaymentDetails)) {
				return GetSupplierPaymentDetailsManager(dataSession);
			}
            else if(boType == typeof(ISAPIContactLog)) {
                return GetContactLogManager(dataSession);
            }

            else if (boType == typeof(ISAPIAccount)) {
				// Account, account balance, foreign balance and budget types each map one-to-one
				// to a public creator. The business-event lifetime type sits among them but gets
				// its own BusinessEventLifeTimeEventManager.
				return GetAccountManager(dataSession);
			}
			else if(boType == typeof(ISAPIBusinessEventLifeTimeEvent)) {
				return GetBusinessEventLifeTimeEventsManager(dataSession);
			}
			else if(boType == typeof(ISAPIAccountBalance)) {
				return GetAccountBalanceManager(dataSession);
			}
			else if(boType == typeof(ISAPIAccountBalanceForeign)) {
				return GetAccountBalanceForeignManager(dataSession);
			}
		    else if (boType == typeof(ISAPIAccountBudget)) {
		        return GetAccountBudgetManager(dataSession);
		    }
            else if (boType == typeof(ISAPIConsolidatedTaxCode))
            {
                // Consolidated tax codes need their own branch and manager; a type with a matching
                // name stem would not fall back to the tax code branch, because matching is by
                // identity.
                return GetConsolidatedTaxCodeManager(dataSession);
            }
            else if (boType == typeof(ISAPICurrency)) {
				// Currencies, locations, jobs and job budgets each resolve through a public
				// creator. The job budget creator is declared near the end of the class, away from
				// the other job methods.
				return GetCurrencyManager(dataSession);
			}
			else if(boType == typeof(ISAPILocation)) {
				return GetLocationManager(dataSession);
			}
			else if(boType == typeof(ISAPIJob)) {
				return GetJobManager(dataSession);
			}
            else if (boType == typeof(ISAPIJobBudget))
            {
                return GetJobBudgetManager(dataSession);
            }
            else if (boType == typeof(ISAPIComment)) {
				// Comments, units of measure, payment methods, referral sources, shipping methods
				// and categories are looked up simply: each maps to a public creator that passes
				// the session to its manager's constructor.
				return GetCommentManager(dataSession);
			}
			else if(boType == typeof(ISAPIUnitOfMeasure)) {
				return GetUnitOfMeasureManager(dataSession);
			}
			else if(boType == typeof(ISAPIPaymentMethod)) {
				return GetPaymentMethodManager(dataSession);
			}
			else if(boType == typeof(ISAPIReferralSource)) {
				return GetReferralSourceManager(dataSession);
			}
			else if(boType == typeof(ISAPIShippingMethod)) {
				return GetShippingMethodManager(dataSession);
			}
			else if(boType == typeof(ISAPICategory)) {
				return GetCategoryManager(dataSession);
			}
			else if(boType == typeof(ISAPILicence)) {
				// Licences, custom lists, list values and custom fields resolve through public
				// creators. The custom form and custom report creators that follow are private,
				// even though they return specific interfaces.
				return GetLicenceManager(dataSession);
			}
			else if(boType == typeof(ISAPICustomList)) {
				return GetCustomListManager(dataSession);
			}
			else if(boType == typeof(ISAPICustomListValue)) {
				return GetCustomListValueManager(dataSession);
			}
			else if(boType == typeof(ISAPICustomField)) {
				return GetCustomFieldManager(dataSession);
			}
			else if(boType == typeof(ISAPICustomForm)) {
				return GetCustomFormManager(dataSession);
			}
			else if(boType == typeof(ISAPICustomReport)) {
				return GetCustomReportManager(dataSession);
			}
			else if(boType == typeof(ISAPIPriceLevel)) {
				return GetPriceLevelManager(dataSession);
			}
			else if(boType == typeof(ISAPIRole)) {
				// Roles and users use public creators. The user audit creator is explicitly marked
				// private, so its manager is reachable from outside only through this branch.
				return GetRoleManager(dataSession);
			}
			else if(boType == typeof(ISAPIUser)) {
				return GetUserManager(dataSession);
			}
			else if(boType == typeof(ISAPIUserAudit)) {
				return GetUserAuditManager(dataSession);
			}
			else if(boType == typeof(ISAPICompany)) {
				// Companies go through the public GetCompanyManager, while company preferences, on
				// the next branch, have no creator method at all.
				return GetCompanyManager(dataSession);
			}
			else if(boType == typeof(ISAPICompanyPreferences)) {
				// Company preferences have no dedicated manager class. The generic manager is
				// built inline with CompanyPreferences as the entity, which gives the same kind of
				// object as GetManager<ISAPICompanyPreferences, CompanyPreferences>.
				return new BusinessObjectManager<ISAPICompanyPreferences, CompanyPreferences>(dataSession);
			}
			else if(boType == typeof(ISAPIReportBatch)) {
				// Report batches and their lines have separate managers. A report batch line is
				// not served by the batch branch, because matching is by identity.
				return GetReportBatchManager(dataSession);
			}
			else if(boType == typeof(ISAPIReportBatchLine)) {
				return GetReportBatchLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIItem)) {
				// Items, item history lines, item activity, auto-build settings and item images
				// each get a public creator returning their own manager interface.
				return GetItemManager(dataSession);
			}
			else if(boType == typeof(ISAPIItemHistoryLine)) {
				return GetItemHistoryLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIItemActivity)) {
				return GetItemActivityManager(dataSession);
			}
			else if(boType == typeof(ISAPIItemAutoBuild)) {
				return GetItemAutoBuildManager(dataSession);
			}
			else if(boType == typeof(ISAPIItemImage)) {
				return GetItemImageManager(dataSession);
			}
			else if(boType == typeof(ISAPIInventoryPool)) {
				// Inventory pools and inventory transactions come first, followed by the four
				// inventory event kinds (build, adjustment, receive and move), each with its own
				// public creator.
				return GetInventoryPoolManager(dataSession);
			}
			else if(boType == typeof(ISAPIInventoryTransaction)) {
				return GetInventoryTransactionManager(dataSession);
			}
			else if(boType == typeof(ISAPIBuildItemEvent)) {
				return GetBuildItemEventManager(dataSession);
			}
			else if(boType == typeof(ISAPIInventoryAdjustmentEvent)) {
				return GetInventoryAdjustmentEventManager(dataSession);
			}
			else if(boType == typeof(ISAPIReceiveItemEvent)) {
				return GetReceiveItemEventManager(dataSession);
			}
			else if(boType == typeof(ISAPIInventoryMoveEvent)) {
				return GetInventoryMoveEventManager(dataSession);
			}
			else if(boType == typeof(ISAPIJournalLine)) {
				// Journal lines and journal transactions resolve to separate public creators. The
				// journal records that come from bank feeds have their own branches near the end
				// of the chain.
				return GetJournalLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIJournalTransaction)) {
				return GetJournalTransactionManager(dataSession);
			}
            else if(boType == typeof(ISAPIAccountIdentifierSequence)) {
                // Account identifier sequences, general identifier sequences and sequence numbers
                // are three distinct types with three distinct managers. An account sequence is
                // matched here and never reaches the general sequence branch below it.
                return GetAccountIdentifierSequenceManager(dataSession);
            }
            else if(boType == typeof(ISAPIIdentifierSequence)) {
				return GetIdentifierSequenceManager(dataSession);
			}
            else if(boType == typeof(ISAPISequenceNumber)) {
                return GetSequenceNumberManager(dataSession);
            }
            else if(boType == typeof(ISAPIGeneralAccountingEvent)) {
				// General accounting events and their lines map to public creators. The line
				// creator is named GetGeneralAccountingLineManager and returns
				// IGeneralAccountingLineManager.
				return GetGeneralAccountingEventManager(dataSession);
			}
			else if(boType == typeof(ISAPIGeneralAccountingEventLine)) {
				return GetGeneralAccountingLineManager(dataSession);
			}
            else if (boType == typeof(ISAPITaxTransaction))
            {
                // The tax transaction type and its four component types (claimable, expensed,
                // withheld and post-event) map to five separate managers, so each component kind
                // has to be requested by its own interface.
                return GetTaxTransactionManager(dataSession);
            }
			else if(boType == typeof(ISAPIClaimableComponent)) {
				return GetTaxTransactionClaimableComponentManager(dataSession);
			}
			else if(boType == typeof(ISAPIExpensedComponent)) {
				return GetTaxTransactionExpensedComponentManager(dataSession);
			}
			else if(boType == typeof(ISAPIWithheldComponent)) {
				return GetTaxTransactionWithheldComponentManager(dataSession);
			}
			else if(boType == typeof(ISAPIPostEventComponent)) {
				return GetTaxTransactionPostEventComponentManager(dataSession);
			}
			else if(boType == typeof(ISAPICashReceiptEvent)) {
				// Cash receipt and cash payment events, their finance-charge lines and their
				// ordinary lines each have a branch. Asking for a line type never returns the
				// parent event's manager.
				return GetCashReceiptEventManager(dataSession);
			}
			else if(boType == typeof(ISAPICashPaymentEvent)) {
				return GetCashPaymentEventManager(dataSession);
			}
			else if(boType == typeof(ISAPICashReceiptEventFinanceChargeLine)) {
				return GetCashReceiptEventFinanceChargeLineManager(dataSession);
			}
			else if(boType == typeof(ISAPICashReceiptEventLine)) {
				return GetCashReceiptEventLineManager(dataSession);
			}
			else if(boType == typeof(ISAPICashPaymentEventFinanceChargeLine)) {
				return GetCashPaymentEventFinanceChargeLineManager(dataSession);
			}
			else if(boType == typeof(ISAPICashPaymentEventLine)) {
				return GetCashPaymentEventLineManager(dataSession);
			}
			else if(boType == typeof(ISAPITaxCodePaidAccount)) {
				// The paid-account and collected-account records linked to tax codes use their own
				// public creators, separate from the tax code manager above.
				return GetTaxCodePaidAccountManager(dataSession);
			}
			else if(boType == typeof(ISAPITaxCodeCollectedAccount)) {
				return GetTaxCodeCollectedAccountManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleEvent)) {
				// A sale event, its general line type and each specialised line kind (freight,
				// item, time billing, header, subtotal) are matched separately. Asking for the
				// general line interface gives SaleEventLineManager, not one of the specialised
				// managers.
				return GetSaleEventManager(dataSession);
			}
            else if (boType == typeof(ISAPISaleEventLine)) {
                return GetSaleEventLineManager(dataSession);
            }
			else if(boType == typeof(ISAPISaleEventFreightLine)) {
				return GetSaleEventFreightLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleEventItemLine)) {
				return GetSaleEventItemLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleEventTimeBillingLine)) {
				return GetSaleEventTimeBillingLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleEventHeaderLine)) {
				return GetSaleEventHeaderLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleEventSubTotalLine)) {
				return GetSaleEventSubTotalLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEvent)) {
				// Purchase events follow the same layout as sale events: the event, the general
				// line type and the freight, header, subtotal and item line kinds each map to a
				// public creator.
				return GetPurchaseEventManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEventLine)) {
				return GetPurchaseEventLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEventFreightLine)) {
				return GetPurchaseEventFreightLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEventHeaderLine)) {
				return GetPurchaseEventHeaderLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEventSubTotalLine)) {
				return GetPurchaseEventSubTotalLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEventItemLine)) {
				return GetPurchaseEventItemLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEventLine)) {
				return GetPurchaseEventLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIGeneralAccountingEventTemplate)) {
				// Template types for general accounting events and lines, and for cash payment and
				// cash receipt events, resolve to template managers that are separate from the
				// managers for the live events.
				return GetGeneralAccountingEventTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIGeneralAccountingEventLineTemplate)) {
				return GetGeneralAccountingEventLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPICashPaymentEventTemplate)) {
				return GetCashPaymentEventTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPICashReceiptEventTemplate)) {
				return GetCashReceiptEventTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleEventTemplate)) {
				// Sale event templates and each of their line template kinds, including the
				// time-billing line template, map one-to-one to public template creators.
				return GetSaleEventTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleEventLineTemplate)) {
				return GetSaleEventLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleEventFreightLineTemplate)) {
				return GetSaleEventFreightLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleEventHeaderLineTemplate)) {
				return GetSaleEventHeaderLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleEventItemLineTemplate)) {
				return GetSaleEventItemLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleEventSubTotalLineTemplate)) {
				return GetSaleEventSubTotalLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleEventTimeBillingLineTemplate)) {
				return GetSaleEventTimeBillingLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEventTemplate)) {
				// Purchase event templates and their line template kinds map to public creators.
				// The cash payment and cash receipt line templates come right after them in the
				// chain.
				return GetPurchaseEventTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEventLineTemplate)) {
				return GetPurchaseEventLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEventFreightLineTemplate)) {
				return GetPurchaseEventFreightLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEventHeaderLineTemplate)) {
				return GetPurchaseEventHeaderLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEventItemLineTemplate)) {
				return GetPurchaseEventItemLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseEventSubTotalLineTemplate)) {
				return GetPurchaseEventSubTotalLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPICashPaymentEventLineTemplate)) {
				return GetCashPaymentEventLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPICashReceiptEventLineTemplate)) {
				return GetCashReceiptEventLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrder)) {
				return GetSaleOrderManager(dataSession);
			}
            else if (boType == typeof(ISAPISaleOrderLine)) {
                return GetSaleOrderLineManager(dataSession);
            }
			else if(boType == typeof(ISAPISaleOrderTimeBillingLine)) {
				return GetSaleOrderTimeBillingLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrderSubTotalLine)) {
				return GetSaleOrderSubTotalLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrderItemLine)) {
				return GetSaleOrderItemLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrderHeaderLine)) {
				return GetSaleOrderHeaderLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrderFinancialLine)) {
				return GetSaleOrderFinancialLineManager(dataSession);
			}
			else if(boType == typeof(ISaleOrderFreightLineManager)) {
				return GetSaleOrderFreightLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrderTemplate)) {
				// Sale order templates and each of their line template kinds (line, time billing,
				// subtotal, item, header, financial, freight) build real template managers.
				return GetSaleOrderTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrderLineTemplate)) {
				return GetSaleOrderLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrderTimeBillingLineTemplate)) {
				return GetSaleOrderTimeBillingLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrderSubTotalLineTemplate)) {
				return GetSaleOrderSubTotalLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrderItemLineTemplate)) {
				return GetSaleOrderItemLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrderHeaderLineTemplate)) {
				return GetSaleOrderHeaderLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrderFinancialLineTemplate)) {
				return GetSaleOrderFinancialLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleOrderFreightLineTemplate)) {
				return GetSaleOrderFreightLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderTemplate)) {
				return GetPurchaseOrderTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderLineTemplate)) {
				return GetPurchaseOrderLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderSubTotalLineTemplate)) {
				return GetPurchaseOrderSubTotalLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderItemLineTemplate)) {
				return GetPurchaseOrderItemLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderHeaderLineTemplate)) {
				return GetPurchaseOrderHeaderLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderFinancialLineTemplate)) {
				return GetPurchaseOrderFinancialLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderFreightLineTemplate)) {
				return GetPurchaseOrderFreightLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuote)) {
				// Sale quotes build a SaleQuoteManager through the public GetSaleQuoteManager.
				return GetSaleQuoteManager(dataSession);
			}
            else if (boType == typeof(ISAPISaleQuoteLine)) {
                return GetSaleQuoteLineManager(dataSession);
            }
			else if(boType == typeof(ISAPISaleQuoteTimeBillingLine)) {
				return GetSaleQuoteTimeBillingLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteSubTotalLine)) {
				return GetSaleQuoteSubTotalLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteItemLine)) {
				return GetSaleQuoteItemLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteHeaderLine)) {
				return GetSaleQuoteHeaderLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteFinancialLine)) {
				return GetSaleQuoteFinancialLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteFreightLine)) {
				return GetSaleQuoteFreightLineManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteTemplate)) {
				// Sale quote templates and their line template kinds each construct a template
				// manager bound to the session.
				return GetSaleQuoteTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteLineTemplate)) {
				return GetSaleQuoteLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteTimeBillingLineTemplate)) {
				return GetSaleQuoteTimeBillingLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteSubTotalLineTemplate)) {
				return GetSaleQuoteSubTotalLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteItemLineTemplate)) {
				return GetSaleQuoteItemLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteHeaderLineTemplate)) {
				return GetSaleQuoteHeaderLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteFinancialLineTemplate)) {
				return GetSaleQuoteFinancialLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPISaleQuoteFreightLineTemplate)) {
				return GetSaleQuoteFreightLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuote)) {
				// Purchase quotes build a PurchaseQuoteManager through the public
				// GetPurchaseQuoteManager.
				return GetPurchaseQuoteManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteLine)) {
				return GetPurchaseQuoteLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteSubTotalLine)) {
				return GetPurchaseQuoteSubTotalLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteItemLine)) {
				return GetPurchaseQuoteItemLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteHeaderLine)) {
				return GetPurchaseQuoteHeaderLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteFinancialLine)) {
				return GetPurchaseQuoteFinancialLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteFreightLine)) {
				return GetPurchaseQuoteFreightLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteTemplate)) {
				// Purchase quote templates and their line template kinds each construct a template
				// manager bound to the session.
				return GetPurchaseQuoteTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteLineTemplate)) {
				return GetPurchaseQuoteLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteSubTotalLineTemplate)) {
				return GetPurchaseQuoteSubTotalLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteItemLineTemplate)) {
				return GetPurchaseQuoteItemLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteHeaderLineTemplate)) {
				return GetPurchaseQuoteHeaderLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteFinancialLineTemplate)) {
				return GetPurchaseQuoteFinancialLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseQuoteFreightLineTemplate)) {
				return GetPurchaseQuoteFreightLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrder)) {
				// Purchase orders build a PurchaseOrderManager through the public
				// GetPurchaseOrderManager.
				return GetPurchaseOrderManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderLine)) {
				return GetPurchaseOrderLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderSubTotalLine)) {
				return GetPurchaseOrderSubTotalLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderItemLine)) {
				return GetPurchaseOrderItemLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderHeaderLine)) {
				return GetPurchaseOrderHeaderLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderFinancialLine)) {
				return GetPurchaseOrderFinancialLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderFreightLine)) {
				return GetPurchaseOrderFreightLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderTemplate)) {
				return GetPurchaseOrderTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderLineTemplate)) {
				return GetPurchaseOrderLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderSubTotalLineTemplate)) {
				return GetPurchaseOrderSubTotalLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderItemLineTemplate)) {
				return GetPurchaseOrderItemLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderHeaderLineTemplate)) {
				return GetPurchaseOrderHeaderLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderFinancialLineTemplate)) {
				return GetPurchaseOrderFinancialLineTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPurchaseOrderFreightLineTemplate)) {
				return GetPurchaseOrderFreightLineTemplateManager(dataSession);
			}
			#region Obsolete
			else if(boType == typeof(ReceivePaymentEvent) ||
				boType == typeof(ISAPIReceivePaymentEvent)
				) {
				// Branches in this section also accept the concrete entity classes alongside their
				// interfaces, so typeof(ReceivePaymentEvent) and typeof(ISAPIReceivePaymentEvent)
				// lead to the same manager. The class checks can match only when a Type is passed
				// here directly; the instance overload offers only interfaces and so never hits
				// them.
				return GetReceivePaymentEventManager(dataSession);
			}
			else if(boType == typeof(PayBillEvent) ||
				boType == typeof(ISAPIPayBillEvent)
				) {
				// Pay-bill events accept either the entity class or its interface. Both lead to
				// the same PayBillEventManager built by a private creator.
				return GetPayBillEventManager(dataSession);
			}
			else if(boType == typeof(SettleSaleReturnEvent) || boType == typeof(ISAPISettleSaleReturnEvent)) {
				// Settle-sale-return events accept either the class or the interface, and both
				// resolve to SettleSaleReturnEventManager.
				return GetSettleSaleReturnEventManager(dataSession);
			}
			else if(boType == typeof(SettlePurchaseReturnEvent) || boType == typeof(ISAPISettlePurchaseReturnEvent)) {
				// Settle-purchase-return events accept either the class or the interface, and both
				// resolve to SettlePurchaseReturnEventManager.
				return GetSettlePurchaseReturnEventManager(dataSession);
			}
			#endregion
			else if(boType == typeof(ISAPISchedule)) {
				// The base schedule type uses a generic ScheduleManager closed over ISAPISchedule
				// and Schedule. The single-event, periodic and sub-periodic schedule kinds that
				// follow each use their own dedicated manager class.
				return GetScheduleManager(dataSession);
			}
			else if(boType == typeof(ISAPISingleEventSchedule)) {
				return GetSingleEventScheduleManager(dataSession);
			}
			else if(boType == typeof(ISAPIPeriodicSchedule)) {
				return GetPeriodicScheduleManager(dataSession);
			}
			else if(boType == typeof(ISAPISubPeriodicSchedule)) {
				return GetSubPeriodicScheduleManager(dataSession);
			}
			else if(boType == typeof(ISAPIAction)) {
				// The base action type uses a generic ActionManager. Each specialised action kind
				// below has its own private creator, so these managers are available only through
				// this chain.
				return GetActionManager(dataSession);
			}
			else if(boType == typeof(ISAPICreateFromTemplateAction)) {
				// The general create-from-template action comes first, followed by one branch for
				// each target document kind: cash payment, cash receipt, general accounting,
				// purchase event, purchase order, purchase quote, sale event, sale order, sale
				// quote and transfer money.
				return GetCreateFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPICreateCashPaymentEventFromTemplateAction)) {
				return GetCreateCashPaymentEventFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPICreateCashReceiptEventFromTemplateAction)) {
				return GetCreateCashReceiptEventFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPICreateGeneralAccountingEventFromTemplateAction)) {
				return GetCreateGeneralAccountingEventFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPICreatePurchaseEventFromTemplateAction)) {
				return GetCreatePurchaseEventFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPICreatePurchaseOrderFromTemplateAction)) {
				return GetCreatePurchaseOrderFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPICreatePurchaseQuoteFromTemplateAction)) {
				return GetCreatePurchaseQuoteFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPICreateSaleEventFromTemplateAction)) {
				return GetCreateSaleEventFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPICreateSaleOrderFromTemplateAction)) {
				return GetCreateSaleOrderFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPICreateSaleQuoteFromTemplateAction)) {
				return GetCreateSaleQuoteFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPICreateTransferMoneyFromTemplateAction)) {
				return GetCreateTransferMoneyFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPIPromptUserToCreateCashPaymentEventFromTemplateAction)) {
				// The prompt-user action kinds mirror the create-from-template list, one branch
				// and one private creator for each target document kind.
				return GetPromptUserToCreateCashPaymentEventFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPIPromptUserToCreateCashReceiptEventFromTemplateAction)) {
				return GetPromptUserToCreateCashReceiptEventFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPIPromptUserToCreateGeneralAccountingEventFromTemplateAction)) {
				return GetPromptUserToCreateGeneralAccountingEventFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPIPromptUserToCreatePurchaseEventFromTemplateAction)) {
				return GetPromptUserToCreatePurchaseEventFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPIPromptUserToCreatePurchaseOrderFromTemplateAction)) {
				return GetPromptUserToCreatePurchaseOrderFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPIPromptUserToCreatePurchaseQuoteFromTemplateAction)) {
				return GetPromptUserToCreatePurchaseQuoteFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPIPromptUserToCreateSaleEventFromTemplateAction)) {
				return GetPromptUserToCreateSaleEventFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPIPromptUserToCreateSaleOrderFromTemplateAction)) {
				return GetPromptUserToCreateSaleOrderFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPIPromptUserToCreateSaleQuoteFromTemplateAction)) {
				return GetPromptUserToCreateSaleQuoteFromTemplateActionManager(dataSession);
			}
			else if(boType == typeof(ISAPIPromptUserToCreateTransferMoneyFromTemplateAction)) {
				return GetPromptUserToCreateTransferMoneyFromTemplateActionManager(dataSession);
			}
			else if (boType == typeof(ISAPIEmployeePaymentEvent)) {
				// Payroll types start here. Employee payment events resolve through a private
				// creator that still returns the specific IEmployeePaymentEventManager interface.
				return GetEmployeePaymentEventManager(dataSession);
			}
			else if(boType == typeof(ISAPIWagesPayrollCategory)) {
				// ISAPIWagesPayrollCategory is served by GetHourlyWagesPayrollCategoryManager,
				// which builds a WagesPayrollCategoryManager. The hourly and wages group
				// categories further down use different managers.
				return GetHourlyWagesPayrollCategoryManager(dataSession);
			}
			else if(boType == typeof(ISAPIDeductionPayrollCategory)) {
				return GetDeductionPayrollCategoryManager(dataSession);
			}
			else if(boType == typeof(ISAPIExpensePayrollCategory)) {
				return GetExpensePayrollCategoryManager(dataSession);
			}
			else if(boType == typeof(ISAPIEntitlementPayrollCategory)) {
				return GetEntitlementPayrollCategoryManager(dataSession);
			}
			else if(boType == typeof(ISAPIPayRun)) {
				// Pay runs, employee payroll details, employee payment templates and tax payroll
				// categories each map to a private creator typed as the base interface.
				return GetPayRunManager(dataSession);
			}
			else if(boType == typeof(ISAPIEmployeePayrollDetails)) {
				return GetEmployeePayrollDetailsManager(dataSession);
			}
			else if(boType == typeof(ISAPIEmployeePaymentTemplate)) {
				return GetEmployeePaymentTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPITaxPayrollCategory)) {
				return GetTaxPayrollCategoryManager(dataSession);
			}
			else if(boType == typeof(ISAPITaxTable)) {
				// Tax tables use TaxTableManager, while their data rows, on the next branch, use
				// the generic manager instead.
				return GetTaxTableManager(dataSession);
			}
			else if (boType == typeof(ISAPITaxTableData)) {
				// Tax table data has no dedicated manager class and uses the generic
				// BusinessObjectManager with TaxTableData as its entity, built inline like company
				// preferences.
				return new BusinessObjectManager<ISAPITaxTableData, TaxTableData>(dataSession);
			}
			else if(boType == typeof(ISAPIEmploymentClassification)) {
				return GetEmploymentClassificationManager(dataSession);
			}
			else if(boType == typeof(ISAPIEmployeePayrollHistory)) {
				return GetEmployeePayrollHistoryManager(dataSession);
			}
			else if(boType == typeof(ISAPISuperannuationFund)) {
				// Superannuation funds, state payroll tax, electronic reporting specifications and
				// their data templates, and payment summary sessions each have a private creator
				// returning a specific manager interface.
				return GetSuperannuationFundManager(dataSession);
			}
			else if(boType == typeof(ISAPIStatePayrollTax)) {
				return GetStatePayrollTaxManager(dataSession);
			}
			else if(boType == typeof(ISAPIElectronicReportingSpecification)) {
				return GetElectronicReportingSpecificationManager(dataSession);
			}
			else if(boType == typeof(ISAPIElectronicReportingSpecificationDataTemplate)) {
				return GetElectronicReportingSpecificationDataTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPIPaymentSummarySession)) {
				return GetPaymentSummarySessionManager(dataSession);
			}
			else if(boType == typeof(ISAPISuperannuationDeductionBeforeTaxPayrollCategory)) {
				// The three superannuation payroll category kinds (before-tax deduction, after-tax
				// deduction and expense) are separate types with separate managers, so none of
				// them matches another's branch.
				return GetSuperannuationDeductionBeforeTaxPayrollCategoryManager(dataSession);
			}
			else if(boType == typeof(ISAPISuperannuationDeductionAfterTaxPayrollCategory)) {
				return GetSuperannuationDeductionAfterTaxPayrollCategoryManager(dataSession);
			}
			else if(boType == typeof(ISAPISuperannuationExpensePayrollCategory)) {
				return GetSuperannuationExpensePayrollCategoryManager(dataSession);
			}
			else if(boType == typeof(ISAPIHourlyGroupPayrollCategory)) {
				return GetHourlyGroupPayrollCategoryManager(dataSession);
			}
			else if(boType == typeof(ISAPIWagesGroupPayrollCategory)) {
				return GetWagesGroupPayrollCategoryManager(dataSession);
			}
			else if(boType == typeof(ISAPIEmployeePaymentSummary)) {
				return GetEmployeePaymentSummaryManager(dataSession);
			}
            else if(boType == typeof(ISAPIIBoxSuperannuationFund)) {
				// IBox superannuation funds are a separate type from superannuation funds and get
				// their own manager. Superannuation payment events follow with their own manager.
				return GetIBoxSuperannuationFundManager(dataSession);
			}
            else if(boType == typeof(ISAPIPaySuperannuationEvent)) {
                return GetPaySuperannuationEventManager(dataSession);
            }
            else if(boType == typeof(ISAPITransferMoneyEventTemplate)) {
				// Transfer money templates are handled by TransferMoneyTemplateManager, and the
				// live transfer money events have a separate branch further down.
				return GetTransferMoneyTemplateManager(dataSession);
			}
			else if(boType == typeof(ISAPITimesheetEntry)) {
				// Timesheet entries and timesheet entry transactions use two different managers.
				// Note the different capitalisation in their type names (Timesheet and TimeSheet).
				return GetTimesheetEntryManager(dataSession);
			}
			else if(boType == typeof(ISAPITimeSheetEntryTransaction)) {
				return GetTimeSheetEntryTransactionManager(dataSession);
			}
			else if(boType == typeof(ISAPIPayrollSettings)) {
				return GetPayrollSettingsManager(dataSession);
			}
			else if(boType == typeof(ISAPIEmployeePayrollCategoryRegisters)) {
				// Employee payroll category registers, account registers, job registers, job
				// caches and job balances each resolve to their own private creator.
				return GetEmployeePayrollCategoryRegistersManager(dataSession);
			}
			else if(boType == typeof(ISAPIAccountRegister)) {
				return GetAccountRegistersManager(dataSession);
			}
			else if(boType == typeof(ISAPIJobRegister)) {
				return GetJobRegistersManager(dataSession);
			}
			else if(boType == typeof(ISAPIJobCache)) {
				return GetJobCacheManager(dataSession);
			}
			else if(boType == typeof(ISAPIJobBalance)) {
				return GetJobBalanceManager(dataSession);
			}
			else if(boType == typeof(ISAPICategoryRegister)) {
				// Category registers, caches and balances mirror the job register, cache and
				// balance trio, each with its own manager class.
				return GetCategoryRegisterManager(dataSession);
			}
			else if(boType == typeof(ISAPICategoryCache)) {
				return GetCategoryCacheManager(dataSession);
			}
			else if(boType == typeof(ISAPICategoryBalance)) {
				return GetCategoryBalanceManager(dataSession);
			}
			else if(boType == typeof(ISAPIPayLiabilityEvent)) {
				// Pay liability events, card registers, card balance and history, and foreign card
				// balances each map to a private creator typed as the base interface.
				return GetPayLiabilityEventManager(dataSession);
			}
			else if(boType == typeof(ISAPICardRegister)) {
				return GetCardRegistersManager(dataSession);
			}
			else if(boType == typeof(ISAPICardBalanceAndHistory)) {
				return GetCardBalanceAndHistoryManager(dataSession);
			}
			else if(boType == typeof(ISAPICardBalanceForeign)) {
				return GetCardBalanceForeignManager(dataSession);
			}
			else if(boType == typeof(ISAPITransferMoneyEvent)) {
				// Transfer money events and item registers come next, followed by pay refund and
				// receive refund events, each with a dedicated manager.
				return GetTransferMoneyEventManager(dataSession);
			}
			else if(boType == typeof(ISAPIItemRegister)) {
				return GetItemRegistersManager(dataSession);
			}
			else if(boType == typeof(ISAPIPayRefundEvent)) {
				return GetPayRefundEventManager(dataSession);
			}
			else if(boType == typeof(ISAPIReceiveRefundEvent)) {
				return GetReceiveRefundEventManager(dataSession);
			}
			else if(boType == typeof(ISAPIBankFeedJournalLine)) {
				// Journal lines and transactions that come from bank feeds are distinct types with
				// their own managers, separate from the ordinary journal line and transaction
				// branches above.
				return GetBankFeedJournalLineManager(dataSession);
			}
			else if(boType == typeof(ISAPIBankFeedTransaction)) {
				return GetBankFeedTransactionManager(dataSession);
			}
			else if(boType == typeof(ISAPICompanyImages)) {
				// Company images and the form template and form payment settings use private
				// creators, so code outside this class reaches these managers only through this
				// chain.
				return GetCompanyImagesManager(dataSession);
			}
			else if (boType == typeof(ISAPIFormTemplateSettings))
			{
				return GetFormTemplateSettingsManager(dataSession);
			}
			else if (boType == typeof(ISAPIFormPaymentSettings))
			{
				return GetFormPaymentSettingsManager(dataSession);
			}
			else if(boType == typeof(ISAPIAuditHistory)) {
                // Audit history and draft sale events are the last types checked. Their creators
                // are public and return IAuditHistoryManager and IDraftSaleEventManager.
                return GetAuditHistoryManager(dataSession);
			}
            else if (boType == typeof(ISAPIDraftSaleEvent)) {
                return GetDraftSaleEventManager(dataSession);
            }
            // Fallthrough for any type with no branch, including a null boType and concrete entity
            // classes outside the section that accepts classes. Both the generic and the instance
            // overloads pass this null back to their callers.
            return null;
		}


		/// <summary>
		/// Creators from here down are one-line constructors that pass the unit of work straight to
		/// the manager. None of them check for null, so a null session is handled by the manager's
		/// own constructor.
		/// </summary>
		static IBusinessObjectManagerBase GetCompanyImagesManager(IUnitOfWork dataSession) {
			return new CompanyImagesManager(dataSession);
		}

		/// <summary>
		/// Bank feed transactions and bank feed journal lines each get a new manager per call,
		/// bound to the session passed in.
		/// </summary>
		static IBusinessObjectManagerBase GetBankFeedTransactionManager(IUnitOfWork dataSession) {
			return new BankFeedTransactionManager(dataSession);
		}

		static IBusinessObjectManagerBase GetBankFeedJournalLineManager(IUnitOfWork dataSession) {
			return new BankFeedJournalLineManager(dataSession);
		}

		/// <summary>
		/// Parameters named session or dataSession play the same role: both are the IUnitOfWork the
		/// new manager works through.
		/// </summary>
		static IBusinessObjectManagerBase GetReceiveRefundEventManager(IUnitOfWork session) {
			return new ReceiveRefundEventManager(session);
		}

		/// <summary>
		/// Pay refund events use their own manager, separate from receive refunds, even though both
		/// refund kinds are listed next to each other in the chain.
		/// </summary>
		static IBusinessObjectManagerBase GetPayRefundEventManager(IUnitOfWork session) {
			return new PayRefundEventManager(session);
		}

		/// <summary>
		/// The item, account, job, category and card register creators are private and typed as the
		/// base interface, so external code gets them only by passing the interface type to the
		/// dispatcher.
		/// </summary>
		static IBusinessObjectManagerBase GetItemRegistersManager(IUnitOfWork session) {
			return new ItemRegisterManager(session);
		}

		/// <summary>
		/// Transfer money events are created here, while their templates come from
		/// GetTransferMoneyTemplateManager near the end of the class.
		/// </summary>
		static IBusinessObjectManagerBase GetTransferMoneyEventManager(IUnitOfWork session) {
			return new TransferMoneyEventManager(session);
		}

		/// <summary>
		/// This creator serves ISAPIEmployeePayrollCategoryRegisters; the type name is plural, and
		/// so is the manager class name.
		/// </summary>
		static IBusinessObjectManagerBase GetEmployeePayrollCategoryRegistersManager(IUnitOfWork session) {
			return new EmployeePayrollCategoryRegistersManager(session);
		}

		static IBusinessObjectManagerBase GetAccountRegistersManager(IUnitOfWork session) {
			return new AccountRegisterManager(session);
		}

		static IBusinessObjectManagerBase GetJobRegistersManager(IUnitOfWork session) {
			return new JobRegisterManager(session);
		}

		/// <summary>
		/// Job caches and job balances each have their own manager class. Neither is derived from
		/// the job manager by this factory.
		/// </summary>
		static IBusinessObjectManagerBase GetJobCacheManager(IUnitOfWork session) {
			return new JobCacheManager(session);
		}

		static IBusinessObjectManagerBase GetJobBalanceManager(IUnitOfWork session) {
			return new JobBalanceManager(session);
		}

		/// <summary>
		/// Category registers, caches and balances are created exactly like their job counterparts:
		/// one private method each, returning the base interface.
		/// </summary>
		static IBusinessObjectManagerBase GetCategoryRegisterManager(IUnitOfWork session) {
			return new CategoryRegisterManager(session);
		}

		static IBusinessObjectManagerBase GetCategoryCacheManager(IUnitOfWork session) {
			return new CategoryCacheManager(session);
		}

		static IBusinessObjectManagerBase GetCategoryBalanceManager(IUnitOfWork session) {
			return new CategoryBalanceManager(session);
		}

		/// <summary>
		/// Private, yet typed as ICalendarEventManager. The narrower type is lost at the dispatcher
		/// because the dispatcher returns IBusinessObjectManagerBase.
		/// </summary>
		static ICalendarEventManager GetCalendarEventManager(IUnitOfWork session) {
			return new CalendarEventManager(session);
		}

		static ICalendarDayManager GetCalendarDayManager(IUnitOfWork session) {
			return new CalendarDayManager(session);
		}

		/// <summary>
		/// The custom form and custom report creators return their specific interfaces. Inside this
		/// class those interfaces convert implicitly to the dispatcher's base type.
		/// </summary>
		static ICustomFormManager GetCustomFormManager(IUnitOfWork session) {
			return new CustomFormManager(session);
		}

		static ICustomReportManager GetCustomReportManager(IUnitOfWork session) {
			return new CustomReportManager(session);
		}

		/// <summary>
		/// Payroll settings and timesheet managers are private and typed as the base interface, so
		/// they can be obtained only through the chain.
		/// </summary>
		static IBusinessObjectManagerBase GetPayrollSettingsManager(IUnitOfWork session) {
			return new PayrollSettingsManager(session);
		}

		static IBusinessObjectManagerBase GetTimesheetEntryManager(IUnitOfWork session) {
			return new TimesheetEntryManager(session);
		}
		
		static IBusinessObjectManagerBase GetTimeSheetEntryTransactionManager(IUnitOfWork session) {
			return new TimeSheetEntryTransactionManager(session);
		}

		/// <summary>
		/// The payroll creators from here to the tax table creator return specific manager
		/// interfaces even though they are private. Only this class can use that narrower type.
		/// </summary>
		static IEmployeePaymentSummaryManager GetEmployeePaymentSummaryManager(IUnitOfWork session) {
			return new EmployeePaymentSummaryManager(session);
		}

		static IHourlyGroupPayrollCategoryManager GetHourlyGroupPayrollCategoryManager(IUnitOfWork session) {
			return new HourlyGroupPayrollCategoryManager(session);
		}

		static IWagesGroupPayrollCategoryManager GetWagesGroupPayrollCategoryManager(IUnitOfWork session) {
			return new WagesGroupPayrollCategoryManager(session);
		}

		/// <summary>
		/// The before-tax and after-tax superannuation deduction creators are separate methods
		/// building separate classes, matching the separate branches in the chain.
		/// </summary>
		static ISuperannuationDeductionBeforeTaxPayrollCategoryManager GetSuperannuationDeductionBeforeTaxPayrollCategoryManager(IUnitOfWork session) {
			return new SuperannuationDeductionBeforeTaxPayrollCategoryManager(session);
		}

		static ISuperannuationDeductionAfterTaxPayrollCategoryManager GetSuperannuationDeductionAfterTaxPayrollCategoryManager(IUnitOfWork session) {
			return new SuperannuationDeductionAfterTaxPayrollCategoryManager(session);
		}

		static ISuperannuationExpensePayrollCategoryManager GetSuperannuationExpensePayrollCategoryManager(IUnitOfWork session) {
			return new SuperannuationExpensePayrollCategoryManager(session);
		}

		/// <summary>
		/// Payment summary sessions and the two electronic reporting creators that follow build
		/// managers that are reached through their own interface branches.
		/// </summary>
		static IPaymentSummarySessionManager GetPaymentSummarySessionManager(IUnitOfWork session) {
			return new PaymentSummarySessionManager(session);
		}

		static IElectronicReportingSpecificationDataTemplateManager GetElectronicReportingSpecificationDataTemplateManager(IUnitOfWork session) {
			return new ElectronicReportingSpecificationDataTemplateManager(session);
		}

		static IElectronicReportingSpecificationManager GetElectronicReportingSpecificationManager(IUnitOfWork session) {
			return new ElectronicReportingSpecificationManager(session);
		}

		static IStatePayrollTaxManager GetStatePayrollTaxManager(IUnitOfWork session) {
			return new StatePayrollTaxManager(session);
		}

		static ISuperannuationFundManager GetSuperannuationFundManager(IUnitOfWork session) {
			return new SuperannuationFundManager(session);
		}

		static IEmployeePayrollHistoryManager GetEmployeePayrollHistoryManager(IUnitOfWork session) {
			return new EmployeePayrollHistoryManager(session);
		}
		
		static IEmploymentClassificationManager GetEmploymentClassificationManager(IUnitOfWork session) {
			return new EmploymentClassificationManager(session);
		}

		/// <summary>
		/// Tax tables use this dedicated manager, while tax table data rows use the generic manager
		/// built inline in the chain.
		/// </summary>
		static ITaxTableManager GetTaxTableManager(IUnitOfWork session) {
			return new TaxTableManager(session);
		}

		/// <summary>
		/// Employee payment events are the first payroll branch in the chain and are created here
		/// with the session passed in.
		/// </summary>
		static IEmployeePaymentEventManager GetEmployeePaymentEventManager(IUnitOfWork session) {
			return new EmployeePaymentEventManager(session);
		}

		/// <summary>
		/// Employee payroll details, payment templates, entitlement categories and pay runs use
		/// private creators typed as the base interface.
		/// </summary>
		static IBusinessObjectManagerBase GetEmployeePayrollDetailsManager(IUnitOfWork session) {
			return new EmployeePayrollDetailsManager(session);
		}

		static IBusinessObjectManagerBase GetEmployeePaymentTemplateManager(IUnitOfWork session) {
			return new EmployeePaymentTemplateManager(session);
		}

		static IBusinessObjectManagerBase GetEntitlementPayrollCategoryManager(IUnitOfWork session) {
			return new EntitlementPayrollCategoryManager(session);
		}

		static IBusinessObjectManagerBase GetPayRunManager(IUnitOfWork session) {
			return new PayRunManager(session);
		}

		/// <summary>
		/// Builds WagesPayrollCategoryManager despite the method's name. The chain reaches it from
		/// the ISAPIWagesPayrollCategory branch.
		/// </summary>
		static IBusinessObjectManagerBase GetHourlyWagesPayrollCategoryManager(IUnitOfWork session) {
			return new WagesPayrollCategoryManager(session);
		}

		/// <summary>
		/// Deduction and expense payroll categories each get a dedicated manager, separate from the
		/// superannuation deduction and expense kinds.
		/// </summary>
		static IBusinessObjectManagerBase GetDeductionPayrollCategoryManager(IUnitOfWork session) {
			return new DeductionPayrollCategoryManager(session);
		}

		static IBusinessObjectManagerBase GetExpensePayrollCategoryManager(IUnitOfWork session) {
			return new ExpensePayrollCategoryManager(session);
		}


		/// <summary>
		/// Creators for the types in the section that accepts concrete classes. This one is typed
		/// as IReceivePaymentEventManager; the other three return the base interface.
		/// </summary>
		static IReceivePaymentEventManager GetReceivePaymentEventManager(IUnitOfWork dataSession) {
			return new ReceivePaymentEventManager(dataSession);
		}

		static IBusinessObjectManagerBase GetPayBillEventManager(IUnitOfWork dataSession) {
			return new PayBillEventManager(dataSession);
		}

		/// <summary>
		/// Settle-sale-return and settle-purchase-return events use two separate manager classes,
		/// each built with the session passed in.
		/// </summary>
		static IBusinessObjectManagerBase GetSettleSaleReturnEventManager(IUnitOfWork dataSession) {
			return new SettleSaleReturnEventManager(dataSession);
		}

		static IBusinessObjectManagerBase GetSettlePurchaseReturnEventManager(IUnitOfWork dataSession) {
			return new SettlePurchaseReturnEventManager(dataSession);
		}

		/// <summary>
		/// Tax payroll categories, IBox superannuation funds, superannuation payment events and pay
		/// liability events use private base-typed creators.
		/// </summary>
		static IBusinessObjectManagerBase GetTaxPayrollCategoryManager(IUnitOfWork session) {
			return new TaxPayrollCategoryManager(session);
		}

		static IBusinessObjectManagerBase GetIBoxSuperannuationFundManager(IUnitOfWork session) {
			return new IBoxSuperannuationFundManager(session);
		}

		static IBusinessObjectManagerBase GetPaySuperannuationEventManager(IUnitOfWork session) {
			return new PaySuperannuationEventManager(session);
		}

        static IBusinessObjectManagerBase GetPayLiabilityEventManager(IUnitOfWork session) {
            return new PayLiabilityEventManager(session);
        }


        /// <summary>
        /// Public creators like this one let code elsewhere in the assembly get a manager already
        /// typed as its specific interface, skipping both the type chain and the cast that
        /// GetManager&lt;T&gt; performs.
        /// </summary>
        public static IAccountManager GetAccountManager(IUnitOfWork dataSession) {
			return new AccountManager(dataSession);
		}

		/// <summary>
		/// The method name is plural (Events), but it serves the single
		/// ISAPIBusinessEventLifeTimeEvent type and builds one BusinessEventLifeTimeEventManager.
		/// </summary>
		public static IBusinessEventLifeTimeEventManager GetBusinessEventLifeTimeEventsManager(IUnitOfWork dataSession) {
			return new BusinessEventLifeTimeEventManager(dataSession);
		}

		/// <summary>
		/// The account balance and foreign account balance creators return different interfaces,
		/// matching the separate branches for the two balance types.
		/// </summary>
		public static IAccountBalanceManager GetAccountBalanceManager(IUnitOfWork dataSession) {
			return new AccountBalanceManager(dataSession);
		}

		public static IAccountBalanceForeignManager GetAccountBalanceForeignManager(IUnitOfWork dataSession) {
			return new AccountBalanceForeignManager(dataSession);
		}

		public static IAccountBudgetManager GetAccountBudgetManager(IUnitOfWork dataSession) {
			return new AccountBudgetManager(dataSession);
		}

		/// <summary>
		/// Categories and cards are public entry points. The card balance, foreign balance and
		/// register creators below are private.
		/// </summary>
		public static ICategoryManager GetCategoryManager(IUnitOfWork dataSession) {
			return new CategoryManager(dataSession);
		}

		public static ICardManager GetCardManager(IUnitOfWork dataSession) {
			return new CardManager(dataSession);
		}

		/// <summary>
		/// Private card-related creators typed as the base interface. They are reached only via the
		/// ISAPICardBalanceAndHistory, ISAPICardBalanceForeign and ISAPICardRegister branches.
		/// </summary>
		static IBusinessObjectManagerBase GetCardBalanceAndHistoryManager(IUnitOfWork session) {
			return new CardBalanceAndHistoryManager(session);
		}

		static IBusinessObjectManagerBase GetCardBalanceForeignManager(IUnitOfWork session) {
			return new CardBalanceForeignManager(session);
		}

		static IBusinessObjectManagerBase GetCardRegistersManager(IUnitOfWork session) {
			return new CardRegisterManager(session);
		}

        /// <summary>
        /// The creators for the card's related records are public and each returns the specific
        /// interface for its record kind.
        /// </summary>
        public static ICardTagMappingManager GetCardTagMappingManager(IUnitOfWork dataSession) {
			return new CardTagMappingManager(dataSession);
		}

		public static ICardCustomFieldValueManager GetCardCustomFieldValueManager(IUnitOfWork dataSession) {
			return new CardCustomFieldValueManager(dataSession);
		}

		public static ICustomerSellingDetailsManager GetCustomerSellingDetailsManager(IUnitOfWork dataSession) {
			return new CustomerSellingDetailsManager(dataSession);
		}
		public static ISupplierBuyingDetailsManager GetSupplierBuyingDetailsManager(IUnitOfWork dataSession) {
			return new SupplierBuyingDetailsManager(dataSession);
		}
		public static ISupplierPaymentDetailsManager GetSupplierPaymentDetailsManager(IUnitOfWork dataSession) {
			return new SupplierPaymentDetailsManager(dataSession);
		}
        public static IContactLogManager GetContactLogManager(IUnitOfWork dataSession) {
            return new ContactLogManager(dataSession);
        }

        /// <summary>
        /// Currency, company, job and location managers are created on demand. Because nothing is
        /// cached, each call gives a separate instance.
        /// </summary>
        public static ICurrencyManager GetCurrencyManager(IUnitOfWork dataSession) {
			return new CurrencyManager(dataSession);
		}

		public static ICompanyManager GetCompanyManager(IUnitOfWork dataSession) {
			return new CompanyManager(dataSession);
		}

		public static IJobManager GetJobManager(IUnitOfWork dataSession) {
			return new JobManager(dataSession);
		}

		public static ILocationManager GetLocationManager(IUnitOfWork dataSession) {
			return new LocationManager(dataSession);
		}

		/// <summary>
		/// The four time-billing activity creators are public; the task register creator after them
		/// is private.
		/// </summary>
		public static IActivitySlipManager GetActivitySlipManager(IUnitOfWork dataSession) {
			return new ActivitySlipManager(dataSession);
		}

		public static IActivityManager GetActivityManager(IUnitOfWork dataSession) {
			return new ActivityManager(dataSession);
		}

		public static IActivitySlipTransactionManager GetActivitySlipTransactionManager(IUnitOfWork dataSession) {
			return new ActivitySlipTransactionManager(dataSession);
		}

		public static IActivityTransactionManager GetActivityTransactionManager(IUnitOfWork dataSession) {
			return new ActivityTransactionManager(dataSession);
		}

		/// <summary>
		/// The only time-billing manager here that is typed as the base interface, and so the only
		/// one of them that must be obtained through the chain.
		/// </summary>
		static IBusinessObjectManagerBase GetTimeBillingTaskRegistersManager(IUnitOfWork dataSession) {
			return new TimeBillingTaskRegistersManager(dataSession);
		}

		/// <summary>
		/// Form template settings and form payment settings are separate managers, both private and
		/// both base-typed.
		/// </summary>
		static IBusinessObjectManagerBase GetFormTemplateSettingsManager(IUnitOfWork dataSession)
		{
			return new FormTemplateSettingsManager(dataSession);
		}

		static IBusinessObjectManagerBase GetFormPaymentSettingsManager(IUnitOfWork dataSession)
		{
			return new FormPaymentSettingsManager(dataSession);
		}

        /// <summary>
        /// Public, and the first type checked by the chain, so a tag lookup costs a single
        /// comparison.
        /// </summary>
        public static ITagManager GetTagManager(IUnitOfWork dataSession)
        {
            return new TagManager(dataSession);
        }

        /// <summary>
        /// The tax code manager is public. The related paid-account and collected-account creators
        /// appear further down, next to the cash event creators.
        /// </summary>
        public static ITaxCodeManager GetTaxCodeManager(IUnitOfWork dataSession) {
			return new TaxCodeManager(dataSession);
		}

		/// <summary>
		/// Report batches and batch lines each have a public creator returning their own interface.
		/// </summary>
		public static IReportBatchManager GetReportBatchManager(IUnitOfWork dataSession) {
			return new ReportBatchManager(dataSession);
		}

		public static IReportBatchLineManager GetReportBatchLineManager(IUnitOfWork dataSession) {
			return new ReportBatchLineManager(dataSession);
		}

		/// <summary>
		/// The item-related creators from here through the inventory move event are all public and
		/// return their specific interfaces.
		/// </summary>
		public static IItemManager GetItemManager(IUnitOfWork dataSession) {
			return new ItemManager(dataSession);
		}

		public static IItemActivityManager GetItemActivityManager(IUnitOfWork dataSession) {
			return new ItemActivityManager(dataSession);
		}

		public static IItemHistoryLineManager GetItemHistoryLineManager(IUnitOfWork dataSession) {
			return new ItemHistoryLineManager(dataSession);
		}

		public static IItemImageManager GetItemImageManager(IUnitOfWork dataSession) {
			return new ItemImageManager(dataSession);
		}

		public static IItemAutoBuildManager GetItemAutoBuildManager(IUnitOfWork dataSession) {
			return new ItemAutoBuildManager(dataSession);
		}

		/// <summary>
		/// Inventory pools and inventory transactions are created separately, and the four
		/// inventory event kinds follow with their own managers.
		/// </summary>
		public static IInventoryPoolManager GetInventoryPoolManager(IUnitOfWork dataSession) {
			return new InventoryPoolManager(dataSession);
		}

		public static IInventoryTransactionManager GetInventoryTransactionManager(IUnitOfWork dataSession) {
			return new InventoryTransactionManager(dataSession);
		}

		public static IBuildItemEventManager GetBuildItemEventManager(IUnitOfWork dataSession) {
			return new BuildItemEventManager(dataSession);
		}

		public static IInventoryAdjustmentEventManager GetInventoryAdjustmentEventManager(IUnitOfWork dataSession) {
			return new InventoryAdjustmentEventManager(dataSession);
		}

		public static IReceiveItemEventManager GetReceiveItemEventManager(IUnitOfWork dataSession) {
			return new ReceiveItemEventManager(dataSession);
		}

		public static IInventoryMoveEventManager GetInventoryMoveEventManager(IUnitOfWork dataSession) {
			return new InventoryMoveEventManager(dataSession);
		}

		/// <summary>
		/// Custom lists, list values and custom fields are public creators. The custom form and
		/// custom report creators sit with the private group above.
		/// </summary>
		public static ICustomListManager GetCustomListManager(IUnitOfWork dataSession) {
			return new CustomListManager(dataSession);
		}

		public static ICustomListValueManager GetCustomListValueManager(IUnitOfWork dataSession) {
			return new CustomListValueManager(dataSession);
		}

		public static ICustomFieldManager GetCustomFieldManager(IUnitOfWork dataSession) {
			return new CustomFieldManager(dataSession);
		}

		/// <summary>
		/// Price levels, roles and users are public entry points, while the user audit creator
		/// directly below is private.
		/// </summary>
		public static IPriceLevelManager GetPriceLevelManager(IUnitOfWork dataSession) {
			return new PriceLevelManager(dataSession);
		}

		public static IRoleManager GetRoleManager(IUnitOfWork dataSession) {
			return new RoleManager(dataSession);
		}

		public static IUserManager GetUserManager(IUnitOfWork dataSession) {
			return new UserManager(dataSession);
		}

		/// <summary>
		/// Explicitly private, so code outside this class reaches the user audit manager only
		/// through the ISAPIUserAudit branch of the chain.
		/// </summary>
		private static IUserAuditManager GetUserAuditManager(IUnitOfWork session) {
			return new UserAuditManager(session);
		}

		/// <summary>
		/// Comments, units of measure, licences, shipping methods, referral sources and payment
		/// methods each have a one-line public creator.
		/// </summary>
		public static ICommentManager GetCommentManager(IUnitOfWork dataSession) {
			return new CommentManager(dataSession);
		}

		public static IUnitOfMeasureManager GetUnitOfMeasureManager(IUnitOfWork dataSession) {
			return new UnitOfMeasureManager(dataSession);
		}

		public static ILicenceManager GetLicenceManager(IUnitOfWork dataSession) {
			return new LicenceManager(dataSession);
		}

		public static IShippingMethodManager GetShippingMethodManager(IUnitOfWork dataSession) {
			return new ShippingMethodManager(dataSession);
		}

		public static IReferralSourceManager GetReferralSourceManager(IUnitOfWork dataSession) {
			return new ReferralSourceManager(dataSession);
		}

		public static IPaymentMethodManager GetPaymentMethodManager(IUnitOfWork dataSession) {
			return new PaymentMethodManager(dataSession);
		}

        /// <summary>
        /// Consolidated tax codes have their own public creator, separate from GetTaxCodeManager.
        /// </summary>
        public static IConsolidatedTaxCodeManager GetConsolidatedTaxCodeManager(IUnitOfWork dataSession) {
			return new ConsolidatedTaxCodeManager(dataSession);
		}

		/// <summary>
		/// Journal line and journal transaction managers are public. The bank feed versions of
		/// these records use the private creators near the top of this list.
		/// </summary>
		public static IJournalLineManager GetJournalLineManager(IUnitOfWork dataSession) {
			return new JournalLineManager(dataSession);
		}

		public static IJournalTransactionManager GetJournalTransactionManager(IUnitOfWork dataSession) {
			return new JournalTransactionManager(dataSession);
		}

        /// <summary>
        /// Three separate sequence creators match the three sequence types in the chain. An account
        /// identifier sequence never gets the general identifier sequence manager.
        /// </summary>
        public static IAccountIdentifierSequenceManager GetAccountIdentifierSequenceManager(IUnitOfWork dataSession) {
            return new AccountIdentifierSequenceManager(dataSession);
        }

        public static IIdentifierSequenceManager GetIdentifierSequenceManager(IUnitOfWork dataSession) {
			return new IdentifierSequenceManager(dataSession);
		}

        public static ISequenceNumberManager GetSequenceNumberManager(IUnitOfWork dataSession) {
            return new SequenceNumberManager(dataSession);
        }

        /// <summary>
        /// The general accounting event creator and the line creator are both public and return
        /// separate interfaces.
        /// </summary>
        public static IGeneralAccountingEventManager GetGeneralAccountingEventManager(IUnitOfWork dataSession) {
			return new GeneralAccountingEventManager(dataSession);
		}

		public static IGeneralAccountingLineManager GetGeneralAccountingLineManager(IUnitOfWork dataSession) {
			return new GeneralAccountingLineManager(dataSession);
		}

		/// <summary>
		/// Each tax transaction component kind has its own public creator. The chain's four
		/// component branches map one-to-one onto these four methods.
		/// </summary>
		public static ITaxTransactionClaimableComponentManager GetTaxTransactionClaimableComponentManager(IUnitOfWork dataSession) {
			return new TaxTransactionClaimableComponentManager(dataSession);
		}

		public static ITaxTransactionExpensedComponentManager GetTaxTransactionExpensedComponentManager(IUnitOfWork dataSession) {
			return new TaxTransactionExpensedComponentManager(dataSession);
		}

		public static ITaxTransactionWithheldComponentManager GetTaxTransactionWithheldComponentManager(IUnitOfWork dataSession) {
			return new TaxTransactionWithheldComponentManager(dataSession);
		}

		public static ITaxTransactionPostEventComponentManager GetTaxTransactionPostEventComponentManager(IUnitOfWork dataSession) {
			return new TaxTransactionPostEventComponentManager(dataSession);
		}

		/// <summary>
		/// The parent tax transaction manager, separate from the component managers above it.
		/// </summary>
		public static ITaxTransactionManager GetTaxTransactionManager(IUnitOfWork dataSession) {
			return new TaxTransactionManager(dataSession);
		}

		/// <summary>
		/// Cash receipt and cash payment event creators are public; their line and finance-charge
		/// line creators follow.
		/// </summary>
		public static ICashReceiptEventManager GetCashReceiptEventManager(IUnitOfWork dataSession) {
			return new CashReceiptEventManager(dataSession);
		}

		public static ICashPaymentEventManager GetCashPaymentEventManager(IUnitOfWork dataSession) {
			return new CashPaymentEventManager(dataSession);
		}

		/// <summary>
		/// The finance-charge line and ordinary line creators for cash payments and cash receipts
		/// each build a distinct manager class.
		/// </summary>
		public static ICashPaymentEventFinanceChargeLineManager GetCashPaymentEventFinanceChargeLineManager(IUnitOfWork dataSession) {
			return new CashPaymentEventFinanceChargeLineManager(dataSession);
		}

		public static ICashPaymentEventLineManager GetCashPaymentEventLineManager(IUnitOfWork dataSession) {
			return new CashPaymentEventLineManager(dataSession);
		}

		public static ICashReceiptEventFinanceChargeLineManager GetCashReceiptEventFinanceChargeLineManager(IUnitOfWork dataSession) {
			return new CashReceiptEventFinanceChargeLineManager(dataSession);
		}

		public static ICashReceiptEventLineManager GetCashReceiptEventLineManager(IUnitOfWork dataSession) {
			return new CashReceiptEventLineManager(dataSession);
		}

		/// <summary>
		/// Tax code paid-account and collected-account managers are created independently of the
		/// tax code manager itself.
		/// </summary>
		public static ITaxCodePaidAccountManager GetTaxCodePaidAccountManager(IUnitOfWork dataSession) {
			return new TaxCodePaidAccountManager(dataSession);
		}

		public static ITaxCodeCollectedAccountManager GetTaxCodeCollectedAccountManager(IUnitOfWork dataSession) {
			return new TaxCodeCollectedAccountManager(dataSession);
		}

		/// <summary>
		/// The purchase event creators are listed alphabetically rather than in chain order. Each
		/// still corresponds to exactly one branch.
		/// </summary>
		public static IPurchaseEventFreightLineManager GetPurchaseEventFreightLineManager(IUnitOfWork dataSession) {
			return new PurchaseEventFreightLineManager(dataSession);
		}

		public static IPurchaseEventHeaderLineManager GetPurchaseEventHeaderLineManager(IUnitOfWork dataSession) {
			return new PurchaseEventHeaderLineManager(dataSession);
		}

		public static IPurchaseEventItemLineManager GetPurchaseEventItemLineManager(IUnitOfWork dataSession) {
			return new PurchaseEventItemLineManager(dataSession);
		}

		public static IPurchaseEventLineManager GetPurchaseEventLineManager(IUnitOfWork dataSession) {
			return new PurchaseEventLineManager(dataSession);
		}

		public static IPurchaseEventManager GetPurchaseEventManager(IUnitOfWork dataSession) {
			return new PurchaseEventManager(dataSession);
		}

		public static IPurchaseEventSubTotalLineManager GetPurchaseEventSubTotalLineManager(IUnitOfWork dataSession) {
			return new PurchaseEventSubTotalLineManager(dataSession);
		}

		/// <summary>
		/// The sale event creators are public, and the time-billing line kind exists only on the
		/// sale side, not on purchases.
		/// </summary>
		public static ISaleEventManager GetSaleEventManager(IUnitOfWork dataSession) {
			return new SaleEventManager(dataSession);
		}

		public static ISaleEventFreightLineManager GetSaleEventFreightLineManager(IUnitOfWork dataSession) {
			return new SaleEventFreightLineManager(dataSession);
		}

		public static ISaleEventHeaderLineManager GetSaleEventHeaderLineManager(IUnitOfWork dataSession) {
			return new SaleEventHeaderLineManager(dataSession);
		}

		public static ISaleEventItemLineManager GetSaleEventItemLineManager(IUnitOfWork dataSession) {
			return new SaleEventItemLineManager(dataSession);
		}

		public static ISaleEventLineManager GetSaleEventLineManager(IUnitOfWork dataSession) {
			return new SaleEventLineManager(dataSession);
		}

		public static ISaleEventSubTotalLineManager GetSaleEventSubTotalLineManager(IUnitOfWork dataSession) {
			return new SaleEventSubTotalLineManager(dataSession);
		}

		public static ISaleEventTimeBillingLineManager GetSaleEventTimeBillingLineManager(IUnitOfWork dataSession) {
			return new SaleEventTimeBillingLineManager(dataSession);
		}

		public static ISaleQuoteFreightLineManager GetSaleQuoteFreightLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static ISaleQuoteHeaderLineManager GetSaleQuoteHeaderLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static ISaleQuoteItemLineManager GetSaleQuoteItemLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static ISaleQuoteLineManager GetSaleQuoteLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		/// <summary>
		/// Sale quotes build a working manager through this public creator.
		/// </summary>
		public static ISaleQuoteManager GetSaleQuoteManager(IUnitOfWork dataSession) {
			return new SaleQuoteManager(dataSession);
		}

		public static ISaleQuoteSubTotalLineManager GetSaleQuoteSubTotalLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static ISaleQuoteTimeBillingLineManager GetSaleQuoteTimeBillingLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static ISaleQuoteFinancialLineManager GetSaleQuoteFinancialLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		/// <summary>
		/// The template creators from here onward are public and each builds a template manager
		/// bound to the session.
		/// </summary>
		public static IGeneralAccountingEventTemplateManager GetGeneralAccountingEventTemplateManager(IUnitOfWork dataSession) {
			return new GeneralAccountingEventTemplateManager(dataSession);
		}

		public static IGeneralAccountingEventLineTemplateManager GetGeneralAccountingEventLineTemplateManager(IUnitOfWork dataSession) {
			return new GeneralAccountingEventLineTemplateManager(dataSession);
		}

		/// <summary>
		/// Cash payment and cash receipt event templates have their own template managers, apart
		/// from their line templates further down.
		/// </summary>
		public static ICashPaymentEventTemplateManager GetCashPaymentEventTemplateManager(IUnitOfWork dataSession) {
			return new CashPaymentEventTemplateManager(dataSession);
		}

		public static ICashReceiptEventTemplateManager GetCashReceiptEventTemplateManager(IUnitOfWork dataSession) {
			return new CashReceiptEventTemplateManager(dataSession);
		}

		/// <summary>
		/// The sale event template creators, one per line template kind, mirror the sale event
		/// creators above.
		/// </summary>
		public static ISaleEventTemplateManager GetSaleEventTemplateManager(IUnitOfWork dataSession) {
			return new SaleEventTemplateManager(dataSession);
		}

		public static ISaleEventFreightLineTemplateManager GetSaleEventFreightLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleEventFreightLineTemplateManager(dataSession);
		}

		public static ISaleEventHeaderLineTemplateManager GetSaleEventHeaderLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleEventHeaderLineTemplateManager(dataSession);
		}

		public static ISaleEventLineTemplateManager GetSaleEventLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleEventLineTemplateManager(dataSession);
		}

		public static ISaleEventItemLineTemplateManager GetSaleEventItemLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleEventItemLineTemplateManager(dataSession);
		}

		public static ISaleEventSubTotalLineTemplateManager GetSaleEventSubTotalLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleEventSubTotalLineTemplateManager(dataSession);
		}

		public static ISaleEventTimeBillingLineTemplateManager GetSaleEventTimeBillingLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleEventTimeBillingLineTemplateManager(dataSession);
		}

		/// <summary>
		/// The sale quote template creators each construct a real manager.
		/// </summary>
		public static ISaleQuoteTemplateManager GetSaleQuoteTemplateManager(IUnitOfWork dataSession) {
			return new SaleQuoteTemplateManager(dataSession);
		}

		public static ISaleQuoteLineTemplateManager GetSaleQuoteLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleQuoteLineTemplateManager(dataSession);
		}

		public static ISaleQuoteTimeBillingLineTemplateManager GetSaleQuoteTimeBillingLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleQuoteTimeBillingLineTemplateManager(dataSession);
		}

		public static ISaleQuoteSubTotalLineTemplateManager GetSaleQuoteSubTotalLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleQuoteSubTotalLineTemplateManager(dataSession);
		}

		public static ISaleQuoteItemLineTemplateManager GetSaleQuoteItemLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleQuoteItemLineTemplateManager(dataSession);
		}

		public static ISaleQuoteHeaderLineTemplateManager GetSaleQuoteHeaderLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleQuoteHeaderLineTemplateManager(dataSession);
		}

		public static ISaleQuoteFinancialLineTemplateManager GetSaleQuoteFinancialLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleQuoteFinancialLineTemplateManager(dataSession);
		}

		public static ISaleQuoteFreightLineTemplateManager GetSaleQuoteFreightLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleQuoteFreightLineTemplateManager(dataSession);
		}

		/// <summary>
		/// The purchase event template creators mirror the purchase event line kinds.
		/// </summary>
		public static IPurchaseEventTemplateManager GetPurchaseEventTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseEventTemplateManager(dataSession);
		}

		public static IPurchaseEventLineTemplateManager GetPurchaseEventLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseEventLineTemplateManager(dataSession);
		}

		public static IPurchaseEventFreightLineTemplateManager GetPurchaseEventFreightLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseEventFreightLineTemplateManager(dataSession);
		}

		public static IPurchaseEventHeaderLineTemplateManager GetPurchaseEventHeaderLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseEventHeaderLineTemplateManager(dataSession);
		}

		public static IPurchaseEventItemLineTemplateManager GetPurchaseEventItemLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseEventItemLineTemplateManager(dataSession);
		}

		public static IPurchaseEventSubTotalLineTemplateManager GetPurchaseEventSubTotalLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseEventSubTotalLineTemplateManager(dataSession);
		}

		/// <summary>
		/// Cash payment line templates are reached from the ISAPICashPaymentEventLineTemplate
		/// branch of the chain.
		/// </summary>
		public static ICashPaymentEventLineTemplateManager GetCashPaymentEventLineTemplateManager(IUnitOfWork dataSession) {
			return new CashPaymentEventLineTemplateManager(dataSession);
		}

		/// <summary>
		/// The type chain has no branch that leads here, so this manager is obtained only by
		/// calling the method directly.
		/// </summary>
		public static ICashPaymentEventFinanceChargeLineTemplateManager GetCashPaymentEventFinanceChargeLineTemplateManager(IUnitOfWork dataSession) {
			return new CashPaymentEventFinanceChargeLineTemplateManager(dataSession);
		}

		/// <summary>
		/// Cash receipt line templates are reached from the ISAPICashReceiptEventLineTemplate
		/// branch of the chain.
		/// </summary>
		public static ICashReceiptEventLineTemplateManager GetCashReceiptEventLineTemplateManager(IUnitOfWork dataSession) {
			return new CashReceiptEventLineTemplateManager(dataSession);
		}

		/// <summary>
		/// Like the cash payment version, no branch of the type chain calls this creator; it is
		/// reachable only through a direct call.
		/// </summary>
		public static ICashReceiptEventFinanceChargeLineTemplateManager GetCashReceiptEventFinanceChargeLineTemplateManager(IUnitOfWork dataSession) {
			return new CashReceiptEventFinanceChargeLineTemplateManager(dataSession);
		}

		/// <summary>
		/// Sale orders build a working SaleOrderManager here.
		/// </summary>
		public static ISaleOrderManager GetSaleOrderManager(IUnitOfWork dataSession) {
			return new SaleOrderManager(dataSession);
		}

		public static ISaleOrderLineManager GetSaleOrderLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static ISaleOrderTimeBillingLineManager GetSaleOrderTimeBillingLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static ISaleOrderSubTotalLineManager GetSaleOrderSubTotalLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static ISaleOrderItemLineManager GetSaleOrderItemLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static ISaleOrderHeaderLineManager GetSaleOrderHeaderLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static ISaleOrderFinancialLineManager GetSaleOrderFinancialLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static ISaleOrderFreightLineManager GetSaleOrderFreightLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		/// <summary>
		/// The sale order template creators each construct a manager for their template kind.
		/// </summary>
		public static ISaleOrderTemplateManager GetSaleOrderTemplateManager(IUnitOfWork dataSession) {
			return new SaleOrderTemplateManager(dataSession);
		}

		public static ISaleOrderLineTemplateManager GetSaleOrderLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleOrderLineTemplateManager(dataSession);
		}

		public static ISaleOrderTimeBillingLineTemplateManager GetSaleOrderTimeBillingLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleOrderTimeBillingLineTemplateManager(dataSession);
		}

		public static ISaleOrderSubTotalLineTemplateManager GetSaleOrderSubTotalLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleOrderSubTotalLineTemplateManager(dataSession);
		}

		public static ISaleOrderItemLineTemplateManager GetSaleOrderItemLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleOrderItemLineTemplateManager(dataSession);
		}

		public static ISaleOrderHeaderLineTemplateManager GetSaleOrderHeaderLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleOrderHeaderLineTemplateManager(dataSession);
		}

		public static ISaleOrderFinancialLineTemplateManager GetSaleOrderFinancialLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleOrderFinancialLineTemplateManager(dataSession);
		}

		public static ISaleOrderFreightLineTemplateManager GetSaleOrderFreightLineTemplateManager(IUnitOfWork dataSession) {
			return new SaleOrderFreightLineTemplateManager(dataSession);
		}

		/// <summary>
		/// Purchase orders build a working PurchaseOrderManager here.
		/// </summary>
		public static IPurchaseOrderManager GetPurchaseOrderManager(IUnitOfWork dataSession) {
			return new PurchaseOrderManager(dataSession);
		}

		public static IPurchaseOrderLineManager GetPurchaseOrderLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static IPurchaseOrderSubTotalLineManager GetPurchaseOrderSubTotalLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static IPurchaseOrderItemLineManager GetPurchaseOrderItemLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static IPurchaseOrderHeaderLineManager GetPurchaseOrderHeaderLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static IPurchaseOrderFinancialLineManager GetPurchaseOrderFinancialLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static IPurchaseOrderFreightLineManager GetPurchaseOrderFreightLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		/// <summary>
		/// The purchase order template creators each construct a manager for their template kind.
		/// </summary>
		public static IPurchaseOrderTemplateManager GetPurchaseOrderTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseOrderTemplateManager(dataSession);
		}

		public static IPurchaseOrderLineTemplateManager GetPurchaseOrderLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseOrderLineTemplateManager(dataSession);
		}

		public static IPurchaseOrderSubTotalLineTemplateManager GetPurchaseOrderSubTotalLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseOrderSubTotalLineTemplateManager(dataSession);
		}

		public static IPurchaseOrderItemLineTemplateManager GetPurchaseOrderItemLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseOrderItemLineTemplateManager(dataSession);
		}

		public static IPurchaseOrderHeaderLineTemplateManager GetPurchaseOrderHeaderLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseOrderHeaderLineTemplateManager(dataSession);
		}

		public static IPurchaseOrderFinancialLineTemplateManager GetPurchaseOrderFinancialLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseOrderFinancialLineTemplateManager(dataSession);
		}

		public static IPurchaseOrderFreightLineTemplateManager GetPurchaseOrderFreightLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseOrderFreightLineTemplateManager(dataSession);
		}

		public static IPurchaseQuoteFreightLineManager GetPurchaseQuoteFreightLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static IPurchaseQuoteHeaderLineManager GetPurchaseQuoteHeaderLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static IPurchaseQuoteItemLineManager GetPurchaseQuoteItemLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static IPurchaseQuoteLineManager GetPurchaseQuoteLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		/// <summary>
		/// Purchase quotes build a working PurchaseQuoteManager here.
		/// </summary>
		public static IPurchaseQuoteManager GetPurchaseQuoteManager(IUnitOfWork dataSession) {
			return new PurchaseQuoteManager(dataSession);
		}

		public static IPurchaseQuoteSubTotalLineManager GetPurchaseQuoteSubTotalLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		public static IPurchaseQuoteFinancialLineManager GetPurchaseQuoteFinancialLineManager(IUnitOfWork dataSession) {
			throw new NotImplementedException("This shouldn't exist any more: delete me.");
		}

		/// <summary>
		/// The purchase quote template creators each construct a manager for their template kind.
		/// </summary>
		public static IPurchaseQuoteFreightLineTemplateManager GetPurchaseQuoteFreightLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseQuoteFreightLineTemplateManager(dataSession);
		}

		public static IPurchaseQuoteHeaderLineTemplateManager GetPurchaseQuoteHeaderLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseQuoteHeaderLineTemplateManager(dataSession);
		}

		public static IPurchaseQuoteItemLineTemplateManager GetPurchaseQuoteItemLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseQuoteItemLineTemplateManager(dataSession);
		}

		public static IPurchaseQuoteLineTemplateManager GetPurchaseQuoteLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseQuoteLineTemplateManager(dataSession);
		}

		public static IPurchaseQuoteTemplateManager GetPurchaseQuoteTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseQuoteTemplateManager(dataSession);
		}

		public static IPurchaseQuoteSubTotalLineTemplateManager GetPurchaseQuoteSubTotalLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseQuoteSubTotalLineTemplateManager(dataSession);
		}

		public static IPurchaseQuoteFinancialLineTemplateManager GetPurchaseQuoteFinancialLineTemplateManager(IUnitOfWork dataSession) {
			return new PurchaseQuoteFinancialLineTemplateManager(dataSession);
		}
        /// <summary>
        /// Action is written with its full namespace because the file also imports System, which
        /// has its own Action type; the short name would be ambiguous and would not compile.
        /// </summary>
        static IBusinessObjectManagerBase GetActionManager(IUnitOfWork session) {
			return new ActionManager<ISAPIAction, VALNEVIK.Huxley.BusinessLayer.Entities.Action>(session);
		}

		/// <summary>
		/// The base schedule manager is a generic class closed over the schedule interface and
		/// entity, like the base action manager above.
		/// </summary>
		static IBusinessObjectManagerBase GetScheduleManager(IUnitOfWork session) {
			return new ScheduleManager<ISAPISchedule, Schedule>(session);
		}

		/// <summary>
		/// The single-event, periodic and sub-periodic schedule kinds each have their own
		/// non-generic manager class.
		/// </summary>
		static IBusinessObjectManagerBase GetSingleEventScheduleManager(IUnitOfWork session) {
			return new SingleEventScheduleManager(session);
		}

		static IBusinessObjectManagerBase GetPeriodicScheduleManager(IUnitOfWork session) {
			return new PeriodicScheduleManager(session);
		}

		static IBusinessObjectManagerBase GetSubPeriodicScheduleManager(IUnitOfWork session) {
			return new SubPeriodicScheduleManager(session);
		}

		/// <summary>
		/// The create-from-template action creators are private and base-typed, so each is
		/// reachable only through its matching branch in the chain.
		/// </summary>
		static IBusinessObjectManagerBase GetCreateFromTemplateActionManager(IUnitOfWork session) {
			return new CreateFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetCreateCashPaymentEventFromTemplateActionManager(IUnitOfWork session) {
			return new CreateCashPaymentEventFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetCreateCashReceiptEventFromTemplateActionManager(IUnitOfWork session) {
			return new CreateCashReceiptEventFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetCreateGeneralAccountingEventFromTemplateActionManager(IUnitOfWork session) {
			return new CreateGeneralAccountingEventFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetCreatePurchaseEventFromTemplateActionManager(IUnitOfWork session) {
			return new CreatePurchaseEventFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetCreatePurchaseOrderFromTemplateActionManager(IUnitOfWork session) {
			return new CreatePurchaseOrderFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetCreatePurchaseQuoteFromTemplateActionManager(IUnitOfWork session) {
			return new CreatePurchaseQuoteFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetCreateSaleEventFromTemplateActionManager(IUnitOfWork session) {
			return new CreateSaleEventFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetCreateSaleOrderFromTemplateActionManager(IUnitOfWork session) {
			return new CreateSaleOrderFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetCreateSaleQuoteFromTemplateActionManager(IUnitOfWork session) {
			return new CreateSaleQuoteFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetCreateTransferMoneyFromTemplateActionManager(IUnitOfWork session) {
			return new CreateTransferMoneyFromTemplateActionManager(session);
		}

		/// <summary>
		/// The prompt-user action creators mirror the create-from-template ones, one private method
		/// per target document kind.
		/// </summary>
		static IBusinessObjectManagerBase GetPromptUserToCreateCashPaymentEventFromTemplateActionManager(IUnitOfWork session) {
			return new PromptUserToCreateCashPaymentEventFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetPromptUserToCreateCashReceiptEventFromTemplateActionManager(IUnitOfWork session) {
			return new PromptUserToCreateCashReceiptEventFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetPromptUserToCreateGeneralAccountingEventFromTemplateActionManager(IUnitOfWork session) {
			return new PromptUserToCreateGeneralAccountingEventFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetPromptUserToCreatePurchaseEventFromTemplateActionManager(IUnitOfWork session) {
			return new PromptUserToCreatePurchaseEventFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetPromptUserToCreatePurchaseOrderFromTemplateActionManager(IUnitOfWork session) {
			return new PromptUserToCreatePurchaseOrderFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetPromptUserToCreatePurchaseQuoteFromTemplateActionManager(IUnitOfWork session) {
			return new PromptUserToCreatePurchaseQuoteFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetPromptUserToCreateSaleEventFromTemplateActionManager(IUnitOfWork session) {
			return new PromptUserToCreateSaleEventFromTemplateActionManager(session);
		}

		static IBusinessObjectManagerBase GetPromptUserToCreateSaleOrderFromTemplateActionManager(IUnitOfWork session) {
			return new PromptUserToCreateSaleOrderFromTemplateActionManager(session);
		}
        
        static IBusinessObjectManagerBase GetPromptUserToCreateSaleQuoteFromTemplateActionManager(IUnitOfWork session) {
			return new PromptUserToCreateSaleQuoteFromTemplateActionManager(session);
		}
        static IBusinessObjectManagerBase GetPromptUserToCreateTransferMoneyFromTemplateActionManager(IUnitOfWork session) {
			return new PromptUserToCreateTransferMoneyFromTemplateActionManager(session);
		}

		/// <summary>
		/// Public creator for job budgets. The chain reaches it from the ISAPIJobBudget branch
		/// placed right after the job branch.
		/// </summary>
		public static IJobBudgetManager GetJobBudgetManager(IUnitOfWork dataSession) {
			return new JobBudgetManager(dataSession);
		}

		/// <summary>
		/// Private creator behind the ISAPITransferMoneyEventTemplate branch. The method name
		/// leaves out the word Event, but the type it serves has it.
		/// </summary>
		static IBusinessObjectManagerBase GetTransferMoneyTemplateManager(IUnitOfWork session) {
			return new TransferMoneyTemplateManager(session);
		}

		/// <summary>
		/// Public creator for audit history, the second-to-last type tested by the chain.
		/// </summary>
		public static IAuditHistoryManager GetAuditHistoryManager(IUnitOfWork dataSession)
		{
			return new AuditHistoryManager(dataSession);
		}

        /// <summary>
        /// Public creator for draft sale events, the last type the chain tests before falling
        /// through to null.
        /// </summary>
        public static IDraftSaleEventManager GetDraftSaleEventManager(IUnitOfWork dataSession)
        {
            return new DraftSaleEventManager(dataSession);
        }

        #endregion
    }
}
