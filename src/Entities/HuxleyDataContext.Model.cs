/*
 * Builds the Entity Framework Core model for the company-file context and adapts saving to SQLite.
 * OnModelCreating runs its steps in a fixed order: type hierarchies and relationships first, then
 * the ignore pass over every named entity type and the non-public Mapped scalars, then SQLite
 * column types, field mappings and seeded column orders. Members are opt-in: any property without
 * Mapped is ignored, and a name that is both Mapped and unmapped within a class chain stops model
 * building. Row versions connect the model and saving: RegisterSqliteColumnTypes gives them an
 * insert default, SaveChanges refreshes them for modified rows, and WithNewRowVersion does the
 * same for hand-written update statements. Each context instance also holds its own entry cache,
 * Dapper cache, memoizer and insert-order map.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Utilities.Caching;
using VALNEVIK.Huxley.Utilities.Context;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public partial class HuxleyDataContext : DbContext,
		IUnitOfWork,
		IDataContext,
		ISubmittableContext,
		IDataSession,
		ICacheableContext,
		ICacheableBusinessObjectContext,
		IDynamicQueryContext,
		IInnerDbContext,
		IContextDisposedState,
		IEntityEntryState,
		IForceDetectChanges,
		ITrackInsertOrdering
	{
		#region Instance Variables

		#region DbSets
		/// <summary>
		/// The sets are private, yet each still names its type as an entity of the model, which is
		/// what lets that type pass the filter in OnModelCreating; sets typed by a base class such
		/// as a LineBase bring in that base, whose derived classes RegisterTableHierarchies then
		/// adds.
		/// </summary>
		private DbSet<Action> Action { get; set; }
		private DbSet<EmployeePaymentEventTimeAllocation> EmployeePaymentEventTimeAllocation { get; set; }
		private DbSet<EmployeePaymentSummary> EmployeePaymentSummary { get; set; }
		private DbSet<EmployeePaymentTemplate> EmployeePaymentTemplate { get; set; }
		private DbSet<EmployeePaymentTemplateAllocation> EmployeePaymentTemplateAllocation { get; set; }
		private DbSet<EmployeePaymentTemplateLineBase> EmployeePaymentTemplateLine { get; set; }
		private DbSet<EmployeePaymentTemplateLineJobAllocation> EmployeePaymentTemplateLineJobAllocation { get; set; }
		private DbSet<EmployeePaymentTemplateTimeAllocation> EmployeePaymentTemplateTimeAllocation { get; set; }
		private DbSet<EmployeePayrollCategoryRegister> EmployeePayrollCategoryRegister { get; set; }
		private DbSet<EmployeePayrollCategoryRegisters> EmployeePayrollCategoryRegisters { get; set; }
		private DbSet<EmployeePayrollDetails> EmployeePayrollDetails { get; set; }
		private DbSet<EmployeePayrollDetailsEntitlementAccrual> EmployeePayrollDetailsEntitlementAccrual { get; set; }
		private DbSet<EmployeePayrollDetailsLineBase> EmployeePayrollDetailsLine { get; set; }
		private DbSet<EmployeePayrollHistory> EmployeePayrollHistory { get; set; }
		private DbSet<EmployeePayrollHistoryPayrollCategory> EmployeePayrollHistoryPayrollCategory { get; set; }
		private DbSet<EmployeeTerminationDetails> EmployeeTerminationDetails { get; set; }
		private DbSet<EmployerExpenseCategory> EmployerExpenseCategory { get; set; }
		private DbSet<EmploymentClassification> EmploymentClassification { get; set; }
		private DbSet<EtpDetails> EtpDetails { get; set; }
		private DbSet<EventLog> EventLog { get; set; }
		private DbSet<EventProperty> EventProperty { get; set; }
		private DbSet<EventTemplateProperty> EventTemplateProperty { get; set; }
		private DbSet<ExemptPayrollCategoryMap> ExemptPayrollCategoryMap { get; set; }
		private DbSet<FileData> FileData { get; set; }
		private DbSet<FormPaymentSettings> FormPaymentSettings { get; set; }
		private DbSet<FormTemplateSettings> FormTemplateSettings { get; set; }
		private DbSet<GroupPayrollCategoryMap> GroupPayrollCategoryMap { get; set; }
		private DbSet<IBoxSuperannuationFund> IBoxSuperannuationFund { get; set; }
		private DbSet<Identifier> Identifier { get; set; }
		private DbSet<IdentifierSequence> IdentifierSequence { get; set; }
		private DbSet<InventoriedItem> InventoriedItem { get; set; }
		private DbSet<InventoryCustomListValue> InventoryCustomListValue { get; set; }
		private DbSet<InventoryPool> InventoryPool { get; set; }
		private DbSet<InventoryTransaction> InventoryTransaction { get; set; }
		private DbSet<InvoicePaymentSchedule> InvoicePaymentSchedule { get; set; }
		private DbSet<Item> Item { get; set; }
		private DbSet<ItemActivity> ItemActivity { get; set; }
		private DbSet<ItemAutoBuild> ItemAutoBuild { get; set; }
		private DbSet<ItemAutoBuildLine> ItemAutoBuildLine { get; set; }
		private DbSet<ItemCustomFieldValue> ItemCustomFieldValue { get; set; }
		private DbSet<ItemHistoryLine> ItemHistoryLine { get; set; }
		private DbSet<ItemImage> ItemImage { get; set; }
		private DbSet<ItemRegister> ItemRegister { get; set; }
		private DbSet<Job> Job { get; set; }
		private DbSet<JobBalance> JobBalance { get; set; }
		private DbSet<JobBudget> JobBudget { get; set; }
		private DbSet<JobCache> JobCache { get; set; }
		private DbSet<JobRegister> JobRegister { get; set; }
		private DbSet<JournalLine> JournalLine { get; set; }
		private DbSet<JournalTransaction> JournalTransaction { get; set; }
		private DbSet<Licence> Licence { get; set; }
		private DbSet<LinkedDocument> LinkedDocument { get; set; }
		private DbSet<LinkedPayrollCategoryMap> LinkedPayrollCategoryMap { get; set; }
		private DbSet<LiveCardRegistration> LiveCardRegistration { get; set; }
		private DbSet<Location> Location { get; set; }
		private DbSet<LoginSession> LoginSession { get; set; }
		private DbSet<NZGSTReturnOptions> NZGSTReturnOptions { get; set; }
		private DbSet<NonFinancialInventoryEvent> NonFinancialInventoryEvent { get; set; }
		private DbSet<NonFinancialInventoryEventLine> NonFinancialInventoryEventLine { get; set; }
		private DbSet<OscBankAccount> OscBankAccount { get; set; }
		private DbSet<OscBankStatement> OscBankStatement { get; set; }
		private DbSet<OscBankStatementLine> OscBankStatementLine { get; set; }
		private DbSet<OscConfigSetting> OscConfigSetting { get; set; }
		private DbSet<OscConnectionLog> OscConnectionLog { get; set; }
		private DbSet<OscKeyStore> OscKeyStore { get; set; }
		private DbSet<OscMessage> OscMessage { get; set; }
		private DbSet<OscProperty> OscProperty { get; set; }
		private DbSet<OscSignatory> OscSignatory { get; set; }
		private DbSet<OscSingleUserControl> OscSingleUserControl { get; set; }
		private DbSet<PayLiabilityDetails> PayLiabilityDetails { get; set; }
		private DbSet<PayRun> PayRun { get; set; }
		private DbSet<PayRunCustomListValue> PayRunCustomListValue { get; set; }
		private DbSet<PayRunDocument> PayRunDocument { get; set; }
		private DbSet<PayRunEmployeeClassification> PayRunEmployeeClassification { get; set; }
		private DbSet<PayRunTimesheetSelection> PayRunTimesheetSelection { get; set; }
		private DbSet<PaymentDetails> PaymentDetails { get; set; }
		private DbSet<PaymentMethod> PaymentMethod { get; set; }
		private DbSet<PaymentSummaryCompanyContactDetails> PaymentSummaryCompanyContactDetails { get; set; }
		private DbSet<PaymentSummaryCompanyDetails> PaymentSummaryCompanyDetails { get; set; }
		private DbSet<PaymentSummaryProviderContactDetails> PaymentSummaryProviderContactDetails { get; set; }
		private DbSet<PaymentSummaryProviderDetails> PaymentSummaryProviderDetails { get; set; }
		private DbSet<PaymentSummarySession> PaymentSummarySession { get; set; }
		private DbSet<PayrollCategoryBase> PayrollCategory { get; set; }
		private DbSet<PayrollHistory> PayrollHistory { get; set; }
		private DbSet<PayrollLeave> PayrollLeave { get; set; }
		private DbSet<PayrollSettings> PayrollSettings { get; set; }
		private DbSet<PayrollTax> PayrollTax { get; set; }
		private DbSet<PeriodicActivityHistory> PeriodicActivityHistory { get; set; }
		private DbSet<PriceLevel> PriceLevel { get; set; }
		private DbSet<ProcessPayrollEmployeeFilter> ProcessPayrollEmployeeFilter { get; set; }
		private DbSet<ProfitSplit> ProfitSplit { get; set; }
		private DbSet<ProfitSplitAllocation> ProfitSplitAllocation { get; set; }
		private DbSet<PurchaseOrder> PurchaseOrder { get; set; }
		private DbSet<PurchaseOrderLineBase> PurchaseOrderLine { get; set; }
		private DbSet<PurchaseOrderLineTemplateBase> PurchaseOrderLineTemplate { get; set; }
		private DbSet<PurchaseOrderProperty> PurchaseOrderProperty { get; set; }
		private DbSet<PurchaseOrderTemplate> PurchaseOrderTemplate { get; set; }
		private DbSet<PurchaseQuote> PurchaseQuote { get; set; }
		private DbSet<PurchaseQuoteLineBase> PurchaseQuoteLine { get; set; }
		private DbSet<PurchaseQuoteLineTemplateBase> PurchaseQuoteLineTemplate { get; set; }
		private DbSet<PurchaseQuoteProperty> PurchaseQuoteProperty { get; set; }
		private DbSet<PurchaseQuoteTemplate> PurchaseQuoteTemplate { get; set; }
		private DbSet<PurchasedItem> PurchasedItem { get; set; }
		private DbSet<ReferralSource> ReferralSource { get; set; }
		private DbSet<ReportBatch> ReportBatch { get; set; }
		private DbSet<ReportBatchLine> ReportBatchLine { get; set; }
		private DbSet<ReportableEmployeePaymentSummaryField> ReportableEmployeePaymentSummaryField { get; set; }
		private DbSet<ReportablePaymentSummaryField> ReportablePaymentSummaryField { get; set; }
		private DbSet<ReportablePaymentSummaryFieldPayrollCategoryMap> ReportablePaymentSummaryFieldPayrollCategoryMap { get; set; }
		private DbSet<Role> Role { get; set; }
		private DbSet<RoleEntitlement> RoleEntitlement { get; set; }
		private DbSet<SaleOrder> SaleOrder { get; set; }
		private DbSet<SaleOrderLineBase> SaleOrderLine { get; set; }
		private DbSet<SaleOrderLineTemplateBase> SaleOrderLineTemplate { get; set; }
		private DbSet<SaleOrderProperty> SaleOrderProperty { get; set; }
		private DbSet<SaleOrderTemplate> SaleOrderTemplate { get; set; }
		private DbSet<SaleQuote> SaleQuote { get; set; }
		private DbSet<SaleQuoteLineBase> SaleQuoteLine { get; set; }
		private DbSet<SaleQuoteLineTemplateBase> SaleQuoteLineTemplate { get; set; }
		private DbSet<SaleQuoteProperty> SaleQuoteProperty { get; set; }
		private DbSet<SaleQuoteTemplate> SaleQuoteTemplate { get; set; }
		private DbSet<SavedSelectedItem> SavedSelectedItem { get; set; }
		private DbSet<Schedule> Schedule { get; set; }
		private DbSet<ScheduleAction> ScheduleAction { get; set; }
		private DbSet<SequenceNumber> SequenceNumber { get; set; }
		private DbSet<Session> Session { get; set; }
		private DbSet<ShippingMethod> ShippingMethod { get; set; }
		private DbSet<SoldItem> SoldItem { get; set; }
		private DbSet<SoldItemPriceMatrixLine> SoldItemPriceMatrixLine { get; set; }
		private DbSet<StatePayrollTax> StatePayrollTax { get; set; }
		private DbSet<StatePayrollTaxPayrollCategory> StatePayrollTaxPayrollCategory { get; set; }
		private DbSet<SuperPortalEventInfo> SuperPortalEventInfo { get; set; }
		private DbSet<SuperPortalEventLineInfo> SuperPortalEventLineInfo { get; set; }
		private DbSet<SuperannuationFund> SuperannuationFund { get; set; }
		private DbSet<SupplierBuyingDetails> SupplierBuyingDetails { get; set; }
		private DbSet<SupplierPaymentDetails> SupplierPaymentDetails { get; set; }
		private DbSet<SyncInformation> SyncInformation { get; set; }
		private DbSet<Tag> Tag { get; set; }
		private DbSet<TaxCode> TaxCode { get; set; }
		private DbSet<TaxCodeCollectedAccount> TaxCodeCollectedAccount { get; set; }
		private DbSet<TaxCodePaidAccount> TaxCodePaidAccount { get; set; }
		private DbSet<TaxTable> TaxTable { get; set; }
		private DbSet<TaxTableData> TaxTableData { get; set; }
		private DbSet<TaxTableLine> TaxTableLine { get; set; }
		private DbSet<TaxTransaction> TaxTransaction { get; set; }
		private DbSet<TaxTransactionComponent> TaxTransactionComponent { get; set; }
		private DbSet<Term> Term { get; set; }
		private DbSet<TimeBillingTaskRegister> TimeBillingTaskRegister { get; set; }
		private DbSet<TimeBillingTaskRegisters> TimeBillingTaskRegisters { get; set; }
		private DbSet<TimeSheetEntryTransaction> TimeSheetEntryTransaction { get; set; }
		private DbSet<TimeSheetEntryTransactionLine> TimeSheetEntryTransactionLine { get; set; }
		private DbSet<Timesheet> Timesheet { get; set; }
		private DbSet<TimesheetEntry> TimesheetEntry { get; set; }
		private DbSet<UnitOfMeasure> UnitOfMeasure { get; set; }
		private DbSet<User> User { get; set; }
		private DbSet<UserAudit> UserAudit { get; set; }
		private DbSet<UserData> UserData { get; set; }
		private DbSet<UserPreferences> UserPreferences { get; set; }
		private DbSet<UserPrintFormsUsed> UserPrintFormsUsed { get; set; }
		private DbSet<UserProperty> UserProperty { get; set; }
		private DbSet<UserRole> UserRole { get; set; }
		private DbSet<YearlyActivityHistory> YearlyActivityHistory { get; set; }
		
		#endregion

		private string contextName = "unknown";
		/// <summary>
		/// Keyed by the entity object itself, so lookups go through the entity's Equals and
		/// GetHashCode.
		/// </summary>
		private Dictionary<object, int> _entityInsertOrderMap = new Dictionary<object, int>();
		private List<HuxleyDataContext> _innerDbContexts = new List<HuxleyDataContext>();
		#endregion

		#region Caching

		/// <summary>
		/// A plain Dictionary, unlike the Dapper cache below, so it is meant for use from one
		/// thread at a time; it is keyed by entity object like the insert-order map.
		/// </summary>
		private readonly Dictionary<object, EntityEntry> _entityEntriesCache = new Dictionary<object, EntityEntry>();

		/// <summary>
		/// Concurrent, so readers and writers on several threads may share it without a lock.
		/// </summary>
		private readonly ConcurrentDictionary<DapperCacheKey, IBusinessObject> _dapperCache =
			new ConcurrentDictionary<DapperCacheKey, IBusinessObject>();

		#endregion

		#region Memoizer

		/// <summary>
		/// Lazy with its default mode builds the Memoizer once, on the first read of Memoizer, even
		/// if several threads read it at once; a context that never asks for it never creates one.
		/// </summary>
		private readonly Lazy<Memoizer> _memoizer = new Lazy<Memoizer>(() => new Memoizer());

		public Memoizer Memoizer => _memoizer.Value;

		#endregion

		public HuxleyDataContext(DbContextOptions dbContextOptions) : base(dbContextOptions)
		{
			// OnCreated runs after the base constructor has taken the options, so the context is
			// already configured when it runs.
			OnCreated();
		}

		/// <summary>
		/// Builds the model from the entities' attributes plus what they cannot say themselves: the
		/// classes that share their base's table through its Type column, the opt-in mapping of
		/// Mapped members (private ones included), the relationships and the column types the
		/// SQLite company file needs. Backing fields are mapped last, over the whole model.
		/// </summary>
		protected override void OnModelCreating(ModelBuilder modelBuilder)
		{
			base.OnModelCreating(modelBuilder);

			// Hierarchies come first so derived classes are named entity types before the filter
			// below; a derived class found only by convention would otherwise be dropped with the
			// members that led to it.
			RegisterTableHierarchies(modelBuilder);
			RegisterRelationships(modelBuilder);

			// Only the entity types named so far (sets, hierarchies, relationships): the types EF Core
			// found by itself through members that are not Mapped drop out with those members. A
			// table's class also answers for the members of the classes it derives from (such as
			// BusinessObject); a class stored in its base's table answers for its own only.
			var registerUnmappedProperties = typeof(HuxleyDataContext).GetMethod(nameof(RegisterUnmappedProperties), BindingFlags.Instance | BindingFlags.NonPublic);
			// The cast to the convention interface is needed to read how each type entered the
			// model. ToList takes a snapshot, because the Ignore calls in the loop can remove
			// convention-found types from the model while it is being walked.
			var entityTypes = modelBuilder.Model.GetEntityTypes()
				.Where(e => ((IConventionEntityType)e).GetConfigurationSource() != ConfigurationSource.Convention)
				.ToList();
			foreach (var entityType in entityTypes)
			{
				// RegisterUnmappedProperties is generic because it calls Entity<T>(), so it is
				// reached by reflection for each CLR type. A root type (no base entity) ignores
				// unmapped members of its whole class chain; a derived type ignores only its own.
				registerUnmappedProperties.MakeGenericMethod(entityType.ClrType).Invoke(this, new object[] { modelBuilder, entityType.BaseType == null });
				// Runs after the ignore pass for the same type, so non-public Mapped scalars are
				// added back as properties once everything else unmapped has gone.
				RegisterNonPublicMappedProperties(modelBuilder, entityType.ClrType);
			}

			// After the ignore pass, so only properties still in the model receive column types
			// and defaults.
			RegisterSqliteColumnTypes(modelBuilder);
			RegisterPropertyFieldMappings(modelBuilder);
			// Last, so the order is computed over the final set of properties and their column
			// names.
			RegisterSeededColumnOrders(modelBuilder);
		}

		/// <summary>
		/// The tables SQLCompactCompanyFileManager seeds by column position keep the layout its
		/// writers count on: the key, the row version and UID, the foreign keys, then the other
		/// columns, each group by name.
		/// </summary>
		private static void RegisterSeededColumnOrders(ModelBuilder modelBuilder)
		{
			var seededTables = new[] { "Account", "TaxCode", "CompanySendEmailProfile", "CompanySettings", "CompanyPreferences" };
			foreach (var entityType in modelBuilder.Model.GetEntityTypes().Where(e => seededTables.Contains(e.GetTableName())))
			{
				// The counter restarts for each table, so every seeded table's columns run from 0.
				var order = 0;
				// Groups: key 0, row version or UID 1, foreign key 2, rest 3, each group by
				// ordinal name. For example key Id, UID, RowVersion, ParentID (foreign key), Name
				// and Amount come out Id 0, RowVersion 1, UID 2, ParentID 3, Amount 4, Name 5. A
				// key that is also a foreign key stays in group 0, because the key test is made
				// first.
				foreach (var property in entityType.GetProperties()
					.OrderBy(p => p.IsPrimaryKey() ? 0 : IsRowVersion(p) || p.Name == "UID" ? 1 : p.IsForeignKey() ? 2 : 3)
					.ThenBy(p => p.GetColumnName(), StringComparer.Ordinal))
				{
					property.SetColumnOrder(order++);
				}
			}
		}

		/// <summary>
		/// A class of this namespace that derives from a class carrying TableAttribute is stored in
		/// that table, told apart by the base's Type column. Each class's value is the one its
		/// constructor gives Type, which the Type setter then refuses to change.
		/// </summary>
		private static void RegisterTableHierarchies(ModelBuilder modelBuilder)
		{
			// Only classes in exactly this namespace count; sub-namespaces do not match the string
			// comparison.
			var entityClasses = typeof(HuxleyDataContext).Assembly.GetTypes()
				.Where(t => t.IsClass && !t.IsGenericTypeDefinition && t.Namespace == typeof(HuxleyDataContext).Namespace)
				.ToList();

			// TableAttribute is looked for on the class itself only (inherit false). ToList is
			// needed because the loop body adds entity types to the model it is reading.
			foreach (var root in modelBuilder.Model.GetEntityTypes().Select(e => e.ClrType).Where(t => t.IsDefined(typeof(TableAttribute), false)).ToList())
			{
				// IsAssignableFrom also takes indirect descendants, so every class below the root,
				// however deep, goes into the root's table.
				var derived = entityClasses.Where(t => t != root && root.IsAssignableFrom(t)).ToList();
				// Found by name, public or not, anywhere in the root's class chain.
				var typeProperty = root.GetProperty("Type", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// A table with no derived classes, or whose class has no Type property, stays a
				// plain single-class entity with no discriminator.
				if (!derived.Any() || typeProperty == null)
					continue;

				// The existing Type property becomes the discriminator column, with its own CLR
				// type rather than EF Core's default string.
				var discriminator = modelBuilder.Entity(root).HasDiscriminator(typeProperty.Name, typeProperty.PropertyType);
				// The root is included so that, if concrete, it gets a discriminator value of its
				// own too.
				foreach (var type in derived.Prepend(root))
				{
					modelBuilder.Entity(type);
					// Abstract classes cannot be created and get no value. For the others the
					// value comes from a throwaway instance, so each concrete class needs a
					// parameterless constructor, of any access, that sets Type.
					if (!type.IsAbstract)
						discriminator.HasValue(type, typeProperty.GetValue(Activator.CreateInstance(type, true)));
				}
			}
		}

		/// <summary>
		/// EF Core maps only public properties by itself. A non-public scalar marked Mapped is added
		/// here; non-public navigations are added by RegisterRelationships.
		/// </summary>
		private static void RegisterNonPublicMappedProperties(ModelBuilder modelBuilder, Type type)
		{
			// DeclaredOnly means each class adds only the properties it declares, so a non-public
			// Mapped property declared on a class that is not itself in the model is not added
			// here.
			var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.Where(p => Attribute.IsDefined(p, typeof(MappedAttribute)))
				.Where(p => p.PropertyType.IsValueType || p.PropertyType == typeof(string) || p.PropertyType == typeof(byte[]));

			foreach (var property in properties)
			{
				// Added by name and CLR type, because EF Core does not discover non-public
				// properties itself.
				modelBuilder.Entity(type).Property(property.PropertyType, property.Name);
			}
		}

		/// <summary>
		/// SQLite stands in for SQL Server. A decimal column with no type of its own is declared
		/// NUMERIC, so the SQL texts compare and add its values as numbers (EF Core's default is
		/// TEXT). SQLite has no rowversion: a row version column gets a fresh 8-byte value from the
		/// database when the row is inserted, and from SaveChanges when it is updated.
		/// </summary>
		private static void RegisterSqliteColumnTypes(ModelBuilder modelBuilder)
		{
			// Declared properties only, so a property shared through a hierarchy is visited once,
			// on the type that declares it.
			foreach (var property in modelBuilder.Model.GetEntityTypes().SelectMany(e => e.GetDeclaredProperties()))
			{
				// A column type already set, for example through an attribute, is kept.
				if ((property.ClrType == typeof(decimal) || property.ClrType == typeof(decimal?)) && property.GetColumnType() == null)
					property.SetColumnType("NUMERIC");

				// As in the SQL Server tables, a required amount defaults to 0 and LastModified to
				// the current time, so a set-based insert (ExecuteInsert into AccountRegister or
				// AccountBudget) may name only the key columns. Tables shared by a type hierarchy
				// are left alone: their columns are shared by properties of different types.
				var entityType = property.DeclaringType as IMutableEntityType;
				if (entityType != null && entityType.BaseType == null && !entityType.GetDerivedTypes().Any() && !property.IsKey())
				{
					// Only non-nullable decimals get 0; a nullable decimal keeps NULL as its
					// default.
					if (property.ClrType == typeof(decimal))
						property.SetDefaultValueSql("0");
					if (property.ClrType == typeof(DateTime) && property.Name == "LastModified")
						property.SetDefaultValueSql("CURRENT_TIMESTAMP");
					// The default serves only such inserts; EF Core still sends every value itself.
					if (property.GetDefaultValueSql() != null)
						property.ValueGenerated = ValueGenerated.Never;
				}

				// The default-value block above runs before the row version gets its default, so
				// the row version keeps OnAddOrUpdate and IsRowVersion still matches it later in
				// SaveChanges.
				if (IsRowVersion(property))
				{
					property.SetDefaultValueSql("randomblob(8)");
					// Without Save, EF Core leaves a column generated on update out of the UPDATE,
					// and the new value set in SaveChanges would never be written.
					property.SetAfterSaveBehavior(PropertySaveBehavior.Save);
				}
			}
		}

		private static bool IsRowVersion(IReadOnlyProperty property)
		{
			// This is the shape EF Core gives a row version: byte[], a concurrency token, and
			// generated on add and update.
			return property.ClrType == typeof(byte[]) && property.IsConcurrencyToken && property.ValueGenerated == ValueGenerated.OnAddOrUpdate;
		}

		/// <summary>
		/// Gives every changed row a new row version, as SQL Server does by itself; the update
		/// still checks the version the row was read with.
		/// </summary>
		public override int SaveChanges(bool acceptAllChangesOnSuccess)
		{
			// Entries() detects changes first by default, so rows changed only through their
			// properties are found too. Added rows are skipped because the column default gives
			// them their first value.
			foreach (var entry in ChangeTracker.Entries().Where(e => e.State == EntityState.Modified))
			{
				foreach (var property in entry.Properties.Where(p => IsRowVersion(p.Metadata)))
					property.CurrentValue = System.Security.Cryptography.RandomNumberGenerator.GetBytes(8);
			}
			return base.SaveChanges(acceptAllChangesOnSuccess);
		}

		/// <summary>
		/// The set operations of a plain SQL update of T's table, plus a new row version for the
		/// rows it changes, as SQL Server gives them by itself.
		/// </summary>
		private string[] WithNewRowVersion<T>(string[] setOperations)
		{
			// Null when T is not an entity type of the model or has no row version; the input is
			// then returned as it is.
			var rowVersion = Model.FindEntityType(typeof(T))?.GetProperties().FirstOrDefault(IsRowVersion);
			// Builds a new array and leaves the caller's unchanged. For example { "\"Balance\" =
			// 0" } on a table with a RowVersion column becomes { "\"Balance\" = 0",
			// "\"RowVersion\" = randomblob(8)" }, with double-quoted SQLite identifiers.
			return rowVersion == null ? setOperations : setOperations.Append($@"""{rowVersion.GetColumnName()}"" = randomblob(8)").ToArray();
		}

		private void RegisterUnmappedProperties<T>(ModelBuilder modelBuilder, bool includeInheritedProps = false)
		where T : class
		{
			var bindingFlagsInstancePropsIncludingBase = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			var bindingFlagsInstancePropsOnlyDeclared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			var bindingFlags = includeInheritedProps ? bindingFlagsInstancePropsIncludingBase : bindingFlagsInstancePropsOnlyDeclared;

			// Used for derived types: it keeps only properties whose getter is not an override, so
			// a derived class does not ignore again a member its base already answers for.
			// Properties marked NotMapped are left out because EF Core already ignores them
			// itself.
			Func<PropertyInfo, bool> findClsProp = p =>
			{
				var getMethodInClass = p.GetGetMethod(true);
				var getMethodInBase = getMethodInClass.GetBaseDefinition();
				return getMethodInClass == getMethodInBase &&
				       !Attribute.IsDefined(p, typeof(MappedAttribute)) &&
				       !Attribute.IsDefined(p, typeof(NotMappedAttribute));
			};

			Func<PropertyInfo, bool> filterUnmappedPropsIncludingBase = p =>
				!Attribute.IsDefined(p, typeof(MappedAttribute)) &&
				!Attribute.IsDefined(p, typeof(NotMappedAttribute));

			Func<PropertyInfo, bool> filterMappedPropsIncludingBase = p =>
				Attribute.IsDefined(p, typeof(MappedAttribute));

			// Walks T and each base class separately, because private properties of a base class
			// appear only when that base's own type is asked. Names are collected, so a property
			// seen at several levels counts once.
			Func<IEnumerable<string>> GetUnMappedPropertiesIncludingBase = () =>
			{
				List<string> list = new List<string>();
				for (Type target = typeof(T); target != null; target = target.BaseType)
				{
					List<PropertyInfo> list2 = target.GetProperties(bindingFlagsInstancePropsIncludingBase)
						.Where(filterUnmappedPropsIncludingBase).ToList();
					list.AddRange(list2.Select(s => s.Name));
				}
				return list.Distinct();
			};

			// Only the properties that reflection on T returns, so a private Mapped property of a
			// base class is not seen here.
			Func<IEnumerable<string>> GetMappedPropertiesIncludingBase = () =>
			{
				List<PropertyInfo> includeProps =
					typeof(T).GetProperties(bindingFlagsInstancePropsIncludingBase).Where(filterMappedPropsIncludingBase).ToList();
				return includeProps.Select(s => s.Name);
			};

			var filterUnmappedProps = includeInheritedProps ? filterUnmappedPropsIncludingBase : findClsProp;

			List<PropertyInfo> ignoreProps =
				typeof(T).GetProperties(bindingFlags).Where(filterUnmappedProps).ToList();

			// Compares by name. For example, a base declaring Amount without Mapped and T
			// redeclaring Amount with Mapped makes Amount both unmapped and Mapped, so model
			// building stops with the exception below.
			var intersectProps = GetUnMappedPropertiesIncludingBase().Intersect(GetMappedPropertiesIncludingBase());

			if (intersectProps.Any())
				throw new InvalidOperationException(
					$"Conflicting Mapped Properties on {typeof(T)} : {string.Join(",", intersectProps)}");

			ignoreProps.ForEach(p =>
			{
				// Ignoring a member by name removes it whether it is a scalar or a navigation; a
				// type reached only through such a navigation then leaves the model.
				modelBuilder.Entity<T>().Ignore(p.Name);
			});
		}
	}
}
