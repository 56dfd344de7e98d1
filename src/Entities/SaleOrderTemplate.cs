/*
 * Adds the business behaviour of the sale order template on top of its persisted fields: line
 * handling, derived totals, credit terms and persistence hooks. Lines are held by a
 * LineCollectionFacet wrapping the SaleOrderLineTemplate collection, and the template's totals are
 * summed from its financial lines and copied into the stored Amount column by PrepareForInsert and
 * PrepareForUpdate. Credit terms are edited through a cached TermVO value object that the same
 * hooks write back into the Term entity. Cloning builds a new instance through the default
 * constructor and then swaps in copies of the source's facet, terms value object and Term.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.SqlTypes;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using Microsoft.EntityFrameworkCore.ChangeTracking;
	using Microsoft.EntityFrameworkCore.Metadata;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Entities.Lines;
	using VALNEVIK.Huxley.API.Enums;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.BusinessLayer.API;
	using VALNEVIK.Huxley.API.ValueObjects;
	using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
	using VALNEVIK.Huxley.Services.API.Templates;
	using VALNEVIK.Huxley.Services.API.Validation;

	public partial class SaleOrderTemplate : ISAPISaleOrderTemplate, ILineCollection<ISaleOrderLineTemplateBase, ISAPISaleOrderLineTemplateBase, SaleOrderLineTemplateBase>
	{
        #region Lifecycle

        /// <summary>
        /// Deserialization does not run constructors, so OnCreated is skipped; the facet's
        /// delegates are re-pointed at this instance and the non-serialized _amount is rebuilt.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(StreamingContext context)
        {
            _lineCollectionFacet.InjectFuncDelegates(() => this.SaleOrderLineTemplate, () => DirtyPropertyNames);

            InitializeAmount();
        }

        #endregion

        #region Fields
        [NonSerialized]
        private IAmount _amount;
        /// <summary>
        /// Cached terms value object; unlike _amount it is serialized with the entity.
        /// </summary>
        private TermVO _termVO;
		#endregion

		#region Properties

		/// <summary>
		/// in effect exposes sum of all lines except Total line
		/// </summary>
		IAmount ISaleOrderTemplate.Amount
		{
			get
			{
				// Built on first use, so instances made by either path get an amount before it is
				// read.
				if (_amount == null)
				{
					InitializeAmount();
				}
				return _amount;
			}
		}

		private void InitializeAmount()
		{
			// The delegate reads Lines each time it is called and sums only lines that implement
			// ISaleOrderFinancialLineTemplate; any other line type is left out.
			_amount = new Amount(() => GetExclusiveAmountTotal(Lines.OfType<ISaleOrderFinancialLineTemplate>()));
		}

		IAmount ITransferEvent.Amount
		{
			get { return ((ISaleOrderTemplate)this).Amount; }
		}
		decimal? ITransferEvent.AmountForeign
		{
			get { return ((ISaleOrderTemplate)this).AmountForeign; }
		}
		/// <summary>
		/// in effect exposes sum of all lines except Total line
		/// </summary>
		decimal? ISaleOrderTemplate.AmountForeign
		{
			// Computed on every read from the current lines, so it always reflects the latest
			// lines and never returns null.
			get { return GetExclusiveAmountForeignTotal(Lines.OfType<ISaleOrderFinancialLineTemplate>()); }
		}

		decimal GetExclusiveAmountTotal(IEnumerable<ISaleOrderFinancialLineTemplate> financeLines)
        {
            // Sums local-currency values; lines of 100 and 50.25 give 150.25, and no financial
            // lines give 0.
            return financeLines.Sum(l => l.Amount.ValueInLocalCurrency);
        }

		decimal GetExclusiveAmountForeignTotal(IEnumerable<ISaleOrderFinancialLineTemplate> financeLines)
		{
			// A line without a foreign amount counts as zero, so foreign amounts of 20, null and 5
			// give 25.
			return financeLines.Sum(l => l.AmountForeign.GetValueOrDefault());
		}

		private TermVO CreditTermsInternal
        {
            get
            {
                // Built once from the Term present at the first read; replacing Term later does
                // not refresh it unless the setter is used.
                if (this._termVO == null)
                {
                    this._termVO = this.Term.CreateValueObject();
                }
                return this._termVO;
            }
            set
            {
                this._termVO = value;
            }
        }

        public ITerm CreditTerms
        {
            get
            {
                return CreditTermsInternal;
            }
        }

        public EntityTrackingCollection<ISaleOrderLineTemplateBase, ISAPISaleOrderLineTemplateBase, SaleOrderLineTemplateBase> TrackingLines
        {
            get
            {
                return _lineCollectionFacet.Lines;
            }
        }
		/// <summary>
		/// Returns the same facet collection as TrackingLines, typed as a plain list.
		/// </summary>
		public IList<ISaleOrderLineTemplateBase> Lines
		{
			get
			{
				return _lineCollectionFacet.Lines;
			}
		}

		int? ISaleOrderTemplate.ShippingMethodId
        {
            get
            {
                return ShippingMethodId;
            }
            set
            {
                ShippingMethodId = value;
            }
        }
        public DocumentAction DocumentActionIntended
        {
            get
            {
                // A null DeliveryIntention reads as default(DocumentAction).
                if (this.DeliveryIntention.HasValue)
                    return (DocumentAction)this.DeliveryIntention.Value;

                else
                    return default(DocumentAction);
            }
            set
            {
                // The enum is stored as a 16-bit value, so an enum value outside the Int16 range
                // makes Convert.ToInt16 throw OverflowException.
                this.DeliveryIntention = Convert.ToInt16(value);
            }
        }
		DocumentAction IShipping.DocumentActionIntended
		{
			get { return ((ISaleOrderTemplate)this).DocumentActionIntended; }
			set { ((ISaleOrderTemplate)this).DocumentActionIntended = value; }
		}

        string ISaleOrderTemplate.Address
        {
            get
            {
                return this.Address;
            }
            set
            {
                this.Address = value;
            }
        }

        /// <summary>
        /// Prepares the template and its lines for insertion, then derives the stored Amount and
        /// writes the credit terms back into the Term entity.
        /// </summary>
        public override void PrepareForInsert()
        {
			var self = this;
			base.PrepareForInsert();
			_lineCollectionFacet.PrepareForInsert();
			// The persisted Amount is the financial-line total; it passes through the Amount
			// setter, so a total beyond precision 19 scale 6 throws HuxleyDataException here.
			self.Amount = ((ISaleOrderTemplate)this).Amount.Value;
			// Reading CreditTermsInternal creates the value object from Term if none exists yet,
			// so the conversion always has a source.
			Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);
		}

		public override IEnumerable<IPersistable> GetListForAttach()
		{
			// Term is handed to the facet as an extra item, so it is attached together with the
			// lines.
			return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach(new IPersistable[] { this.Term }));
		}

		/// <summary>
		/// Here the terms are written back before the lines are prepared, and Amount is recomputed
		/// last from the current lines.
		/// </summary>
		public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            //persist any credit terms changes
            Term.ConvertValueObjectToDataEntity(this.Term, CreditTermsInternal);
            _lineCollectionFacet.PrepareForUpdate();
            Amount = ((ISaleOrderTemplate)this).Amount.Value;
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            // Line changes come first and the template's own changes are merged into them.
            return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());
        }

		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
		}

		#endregion

		#region Internal Fields

		private LineCollectionFacet<ISaleOrderLineTemplateBase, ISAPISaleOrderLineTemplateBase, SaleOrderLineTemplateBase> _lineCollectionFacet;

		#endregion

		#region ISaleOrderTemplate Interface Implementation

		EntityTrackingCollection<ISaleOrderLineTemplateBase, ISAPISaleOrderLineTemplateBase, SaleOrderLineTemplateBase> ILineCollection<ISaleOrderLineTemplateBase, ISAPISaleOrderLineTemplateBase, SaleOrderLineTemplateBase>.Lines
		{
			get
			{
				return _lineCollectionFacet.Lines;
			}
		}

		#endregion

		#region ILineCollection

		IEntityTrackingCollection ILineCollection.Lines
		{
			get
			{
				return ((ILineCollection<ISaleOrderLineTemplateBase, ISAPISaleOrderLineTemplateBase, SaleOrderLineTemplateBase>)this).Lines;
			}
		}

		#endregion ILineCollection

		#region IIdedEntity

		public override int Id
		{
			get { return RecordID; }
		}

		#endregion IIdedEntity

		#region ICloneable
		/// <summary>
		/// Copy constructor: this() first builds a fresh facet, Term and creation date, which Copy
		/// then replaces with copies from the source.
		/// </summary>
		protected SaleOrderTemplate(SaleOrderTemplate source)
			: this()
		{
			Copy(source);
		}

		public ISAPISaleOrderTemplate Clone()
		{
			return new SaleOrderTemplate(this);
		}
		protected void Copy(SaleOrderTemplate other)
		{
			CopyEntity(other);
			// The new facet is built from the source's facet but bound to this instance's
			// collection and dirty-name list.
			_lineCollectionFacet = new LineCollectionFacet<ISaleOrderLineTemplateBase, ISAPISaleOrderLineTemplateBase, SaleOrderLineTemplateBase>(other._lineCollectionFacet, this, () => this.SaleOrderLineTemplate, () => DirtyPropertyNames);
			CreditTermsInternal = other.CreditTermsInternal.Clone();
			// Goes through the Term setter, so this clone leaves the fresh Term made by OnCreated
			// and is registered in the cloned Term's collection.
			this.Term = other.Term.Clone();
		}
		#endregion

	}
}
