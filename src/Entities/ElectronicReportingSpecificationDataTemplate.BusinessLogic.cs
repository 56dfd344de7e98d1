/*
 * Layers business behaviour onto the persisted reporting template. It keeps four in-memory detail
 * value objects (company, company contact, provider, provider contact) beside their persisted
 * entity counterparts, and a tracked list of reportable payment summary field lines. OnLoaded
 * builds the value objects from the loaded entities. PrepareForInsert and PrepareForUpdate push
 * the value objects back into the entities and copy Lines into the ReportablePaymentSummaryField
 * collection. GetChangeListForUpdate, GetChangeListForDelete and GetListForAttach then walk the
 * detail entities and lines, merging what they return with the base class's lists. Clone goes
 * through the copy constructor, which calls Clone on the lines tracker and on each non-null detail
 * object.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.ComponentModel.DataAnnotations.Schema;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.API.ValueObjects;

	/// <summary>
	/// Implements the ElectronicReportingSpecificationDataTemplate business object.
	/// </summary>
	public partial class ElectronicReportingSpecificationDataTemplate
	{
		/// <summary>
		/// Constructor to create the ElectronicReportingSpecificationDataTemplate
		/// </summary>
		protected ElectronicReportingSpecificationDataTemplate(ElectronicReportingSpecificationDataTemplate source): this()
		{
			// Runs after this(), so the line collection and the PropertyChanged hook set up by the
			// parameterless constructor exist before Copy overwrites fields.
			Copy(source);
		}
		
		#region IBusinessObject

		/// <summary>
		/// Return the persistence id of the object.
		/// </summary>
		public override Int32 Id
		{
          get
            {
              // The key column doubles as the business-object id, so Id and RecordID always agree;
              // elsewhere a RecordID below 1 is treated as not yet saved.
              return RecordID;
            }
        }

        #endregion

        #region IElectronicReportingSpecificationDataTemplate

		/// <summary>
		/// Returns the ReportablePaymentSummaryField object that corresponds to the name and generatedDescription provided.
		/// </summary>
		public IReportablePaymentSummaryField GetReportablePaymentSummaryField(System.String name, System.String generatedDescription)
		{
			// Single throws when no line matches or when more than one matches. A null
			// generatedDescription matches by Name alone. For example, with lines ("Gross","A")
			// and ("Gross","B"), a lookup for ("Gross", null) throws, while ("Gross","A") returns
			// the first line.
			return (generatedDescription == null ? Lines.Single(e => e.Name == name) : Lines.Single(e => e.Name == name && e.GeneratedDescription == generatedDescription));
		}

		#endregion

		/// <summary>
		/// Null until TrackingLines is first read. GetChangeListForUpdate reads this field
		/// directly, so Lines or TrackingLines must have been touched first; PrepareForUpdate does
		/// that.
		/// </summary>
		private EntityTrackingCollection<IReportablePaymentSummaryField, ISAPIReportablePaymentSummaryField, ReportablePaymentSummaryField> _lines;

		/// <summary>
		/// Returns the tracking collection of ReportablePaymentSummaryField on this object.
		/// </summary>
		public EntityTrackingCollection<IReportablePaymentSummaryField, ISAPIReportablePaymentSummaryField, ReportablePaymentSummaryField> TrackingLines
		{
			get
			{
				if (_lines == null)
				{
					// Built from the ReportablePaymentSummaryField getter, which runs the lazy
					// loader first, so persisted lines are loaded before they are wrapped.
					_lines = new EntityTrackingCollection<IReportablePaymentSummaryField, ISAPIReportablePaymentSummaryField, ReportablePaymentSummaryField>(ReportablePaymentSummaryField.Cast<IReportablePaymentSummaryField>());
				}
				return _lines;
			}
		}
		
		/// <summary>
		/// Returns the tracking list of ReportablePaymentSummaryField.
		/// </summary>
		public IList<IReportablePaymentSummaryField> Lines
		{
			get
			{
				// Edits made through this list are what PrepareForUpdate and the change-list
				// methods read back later, including the tracker's Removed set.
				return TrackingLines;
			}
		}
		
		
		/// <summary>
		/// Not mapped to a column; it lives only in memory. OnLoaded fills it from
		/// PaymentSummaryCompanyDetails, and the prepare methods copy it back. Setting it to null
		/// lets PrepareForUpdate drop the persisted entity.
		/// </summary>
		private IPaymentSummaryCompanyDetails _companyDetailsVO;
		/// <summary>
		/// CompanyDetails CompanyDescription: Company details used to populate the file spec needed for ATO Reporting.
		/// </summary>
		public IPaymentSummaryCompanyDetails CompanyDetails
		{
			get
			{
				return _companyDetailsVO; 
			}
			set
			{
				_companyDetailsVO = value;
			}
		}
		/// <summary>
		/// In-memory counterpart of PaymentSummaryCompanyContactDetails, kept in step by OnLoaded
		/// and the prepare methods in the same way.
		/// </summary>
		private IPaymentSummaryCompanyContactDetails _contactDetailsVO;
		/// <summary>
		/// ContactDetails CompanyDescription: Company contact details used to populate the file spec needed for ATO Reporting.
		/// </summary>
		public IPaymentSummaryCompanyContactDetails ContactDetails
		{
			get
			{
				return _contactDetailsVO; 
			}
			set
			{
				_contactDetailsVO = value;
			}
		}
		/// <summary>
		/// In-memory counterpart of PaymentSummaryProviderDetails; a null value clears the entity
		/// in PrepareForUpdate whenever ProviderCompanyDetailsId is set.
		/// </summary>
		private IPaymentSummaryProviderDetails _providerDetailsVO;
		/// <summary>
		/// ProviderDetails CompanyDescription: Provider details used to populate the file spec needed for ATO Reporting.
		/// </summary>
		public IPaymentSummaryProviderDetails ProviderDetails
		{
			get
			{
				return _providerDetailsVO; 
			}
			set
			{
				_providerDetailsVO = value;
			}
		}
		/// <summary>
		/// In-memory counterpart of PaymentSummaryProviderContactDetails; a null value clears the
		/// entity in PrepareForUpdate whenever ProviderContactDetailsId is set.
		/// </summary>
		private IPaymentSummaryProviderContactDetails _providerContactDetailsVO;
		/// <summary>
		/// ProviderContactDetails CompanyDescription: Provider details contact used to populate the file spec needed for ATO Reporting.
		/// </summary>
		public IPaymentSummaryProviderContactDetails ProviderContactDetails
		{
			get
			{
				return _providerContactDetailsVO; 
			}
			set
			{
				_providerContactDetailsVO = value;
			}
		}
		public ISAPIElectronicReportingSpecificationDataTemplate Clone()
		{
			// The protected copy constructor calls Copy on the new instance, so the clone gets
			// both the value-object side and the entity side of this template.
			return new ElectronicReportingSpecificationDataTemplate(this);
		}
		
		/// <summary>
		/// Copy the persistent fields and associations of an existing object.
		/// </summary>
		protected void Copy(
			ElectronicReportingSpecificationDataTemplate other)
		{
		
			
			// Base fields are copied first, then the lines and the detail objects.
			CopyEntity(other);
			
			// Reading other.TrackingLines creates the source's tracker if it doesn't exist yet;
			// the clone receives the result of Clone instead of a reference to the source's field.
			_lines = other.TrackingLines.Clone();
			if (other.CompanyDetails != null)
			{
				// The explicit cast throws InvalidCastException if the source's CompanyDetails is
				// some other implementation of the interface.
				CompanyDetails = ((PaymentSummaryCompanyDetailsVO)other.CompanyDetails).Clone();
			}
			if (other.PaymentSummaryCompanyDetails != null)
			{
				// The entity side is copied separately from the value object. When the source has
				// null for either, this object keeps the null it got from the parameterless
				// constructor.
				PaymentSummaryCompanyDetails = other.PaymentSummaryCompanyDetails.Clone();
			}
			if (other.ContactDetails != null)
			{
				ContactDetails = ((PaymentSummaryCompanyContactDetailsVO)other.ContactDetails).Clone();
			}

			if (other.PaymentSummaryCompanyContactDetails != null)
			{
				PaymentSummaryCompanyContactDetails = other.PaymentSummaryCompanyContactDetails.Clone();
			}

			if (other.ProviderDetails != null)
			{
				ProviderDetails = ((PaymentSummaryProviderDetailsVO)other.ProviderDetails).Clone();
			}

			if (other.PaymentSummaryProviderDetails != null)
			{
				PaymentSummaryProviderDetails = other.PaymentSummaryProviderDetails.Clone();
			}

			if (other.ProviderContactDetails != null)
			{
				ProviderContactDetails = ((PaymentSummaryProviderContactDetailsVO)other.ProviderContactDetails).Clone();
			}

			if (other.PaymentSummaryProviderContactDetails != null)
			{
				PaymentSummaryProviderContactDetails = other.PaymentSummaryProviderContactDetails.Clone();
			}

		}

		/// <summary>
		/// Populates the value object properties after the entity is loaded, if value objects are defined for the entity.
		/// </summary>
		public void OnLoaded()
		{
			// Only entities are loaded from the store, so each value object is rebuilt here from
			// its entity. When an entity is absent, the matching value object keeps its current
			// value, which is null on a freshly created object. Reading each property can trigger
			// lazy loading.
			if (this.PaymentSummaryCompanyDetails != null)
			{
				PaymentSummaryCompanyDetailsVO companyDetailsVO = new PaymentSummaryCompanyDetailsVO();
				SetupCompanyDetailsVOFromEntity(companyDetailsVO, this.PaymentSummaryCompanyDetails);
				CompanyDetails = companyDetailsVO;
			}
			if (this.PaymentSummaryCompanyContactDetails != null)
			{
				PaymentSummaryCompanyContactDetailsVO contactDetailsVO = new PaymentSummaryCompanyContactDetailsVO();
				SetupContactDetailsVOFromEntity(contactDetailsVO, this.PaymentSummaryCompanyContactDetails);
				ContactDetails = contactDetailsVO;
			}
			if (this.PaymentSummaryProviderDetails != null)
			{
				PaymentSummaryProviderDetailsVO providerDetailsVO = new PaymentSummaryProviderDetailsVO();
				SetupProviderDetailsVOFromEntity(providerDetailsVO, this.PaymentSummaryProviderDetails);
				ProviderDetails = providerDetailsVO;
			}
			if (this.PaymentSummaryProviderContactDetails != null)
			{
				PaymentSummaryProviderContactDetailsVO providerContactDetailsVO = new PaymentSummaryProviderContactDetailsVO();
				SetupProviderContactDetailsVOFromEntity(providerContactDetailsVO, this.PaymentSummaryProviderContactDetails);
				ProviderContactDetails = providerContactDetailsVO;
			}
		}
		
		
		/// <summary>
		/// Gets a list of objects that we will need to trigger an update for when saving the changes.
		/// </summary>
		public override IEnumerable<IPersistable> GetListForAttach()
		{
			// Existing lines and removed lines are gathered. New lines are left out because they
			// go through the insert change list instead.
			List<IPersistable> allAttach = new List<IPersistable>();
			allAttach.AddRange(Lines.Where(l => !l.IsNew).Cast<IPersistable>());
			allAttach.AddRange(_lines.Removed.Cast<IPersistable>());
			// do the children of the business objects
			List<IPersistable> childAttach = new List<IPersistable>();
			childAttach.Add(this.PaymentSummaryCompanyDetails);
			childAttach.Add(this.PaymentSummaryCompanyContactDetails);
			// Provider entities are optional and are added only when present.
			if (this.PaymentSummaryProviderDetails != null)
			{
				childAttach.Add(this.PaymentSummaryProviderDetails);
			}
			if (this.PaymentSummaryProviderContactDetails != null)
			{
				childAttach.Add(this.PaymentSummaryProviderContactDetails);
			}


			// The lines collected above add only their own attach lists. The returned sequence is
			// the base list followed by the detail entities and those results.
			foreach (IPersistable newChild in allAttach)
			{
				childAttach.AddRange(newChild.GetListForAttach());
			}

			return base.GetListForAttach().Concat(childAttach);
		}
		
		/// <summary>
		/// Gets a change list of objects that we will need to trigger an insert and delete for when deleting the entity.
		/// </summary>		
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			// The template itself heads the delete list, and each persisted line then appends its
			// own inserts and deletes.
			var itemsToInsert = new List<IPersistable>();
			var itemsToDelete = new List<IPersistable> { this };
			// This walks the persisted collection rather than Lines, so lines added to the tracker
			// but not yet copied over by a prepare call are not included.
			foreach (var lines in ReportablePaymentSummaryField)
			{
				var changeListToDelete = lines.GetChangeListForDelete();
				itemsToInsert.AddRange(changeListToDelete.ItemsToInsert);
				itemsToDelete.AddRange(changeListToDelete.ItemsToDelete);
			}
			
			var originalChangelist = new ChangeList<IPersistable>(itemsToInsert, itemsToDelete);
			// The local change list is merged with whatever the base class needs for the delete.
			return originalChangelist.MergeWith(base.GetChangeListForDelete());
		}
		
		/// <summary>
		/// Syncs each value object into its entity. A non-null value object gets an entity, created
		/// if missing, and overwrites its fields. A null value object detaches the entity, and the
		/// navigation setter clears the matching foreign key. This must run before
		/// GetChangeListForUpdate, which depends on the entity references and the tracker set up
		/// here.
		/// </summary>
		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			if (CompanyDetails != null)
			{
				//Create a new instance of Company Details Entity if null
				if (this.PaymentSummaryCompanyDetails == null)
				{
					// A new entity created here is later reported as an insert by
					// GetChangeListForUpdate, once its RecordID is below 1.
					this.PaymentSummaryCompanyDetails = new PaymentSummaryCompanyDetails();
				}
				//Fill it using company details vo
				FillCompanyDetailsEntityFromVO(this.PaymentSummaryCompanyDetails, CompanyDetails);
			}
			else
			{  
				// The company entity is detached only when IsNew() is false for its id. The
				// provider entities below use a plain null check on their ids instead.
				if (CompanyDetailsId.IsNew() == false)
				{ 
					//delete company details
					this.PaymentSummaryCompanyDetails = null;
				}
			}
			if (ContactDetails != null)
			{
				//Create a new instance of Contact Details Entity if null
				if (this.PaymentSummaryCompanyContactDetails == null)
				{
					this.PaymentSummaryCompanyContactDetails = new PaymentSummaryCompanyContactDetails();
				}
				//Fill it using Contact Details vo
				FillContactDetailsEntityFromVO(this.PaymentSummaryCompanyContactDetails, ContactDetails);
			}
			else
			{  
				if (CompanyContactDetailsId.IsNew() == false)
				{ 
					//Delete Contact Details
					this.PaymentSummaryCompanyContactDetails = null;
				}
			}


			if (ProviderDetails != null)
			{
				//Create a new instance of Provider Details Entity if null
				if (this.PaymentSummaryProviderDetails == null)
				{
					this.PaymentSummaryProviderDetails = new PaymentSummaryProviderDetails();
				}
				//Fill it using provider details vo
				FillProviderDetailsEntityFromVO(this.PaymentSummaryProviderDetails, ProviderDetails);
			}
			else
			{  
				if (ProviderCompanyDetailsId != null)
				{ 
					//delete provider details
					this.PaymentSummaryProviderDetails = null;
				}
			}
			if (ProviderContactDetails != null)
			{
				//Create a new instance of Provider Contact Details Entity if null
				if (this.PaymentSummaryProviderContactDetails == null)
				{
					this.PaymentSummaryProviderContactDetails = new PaymentSummaryProviderContactDetails();
				}
				//Fill it using Provider Contact Details vo
				FillProviderContactDetailsEntityFromVO(this.PaymentSummaryProviderContactDetails, ProviderContactDetails);
			}
			else
			{  
				if (ProviderContactDetailsId != null)
				{ 
					//Delete Provider Contact Details
					this.PaymentSummaryProviderContactDetails = null;
				}
			}

			
			// Every tracked line, existing ones included, is added to the persisted collection and
			// then prepared. That collection was built with attach_ReportablePaymentSummaryField
			// as its attach callback.
			foreach (var lines in Lines)
			{
				// The cast throws if a line in the tracker is not the concrete
				// ReportablePaymentSummaryField type.
				ReportablePaymentSummaryField.Add((ReportablePaymentSummaryField)lines);
				(lines as IPersistable).PrepareForUpdate();
			}
			
			foreach (var lines in TrackingLines.Removed)
			{
				// The Contains check means a line that was removed before ever reaching the
				// persisted collection is simply skipped.
				if (ReportablePaymentSummaryField.Contains((ReportablePaymentSummaryField)lines))
				{
					ReportablePaymentSummaryField.Remove((ReportablePaymentSummaryField)lines);
				}
			}
			
		}
		
		
		/// <summary>
		/// Gets a change list of objects that we will need to trigger an insert and delete for when saving the changes.
		/// </summary>
		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			var allInsert = new List<IPersistable>();
			var allDelete = new List<IPersistable>();
			if (this.PaymentSummaryCompanyDetails != null)
			{
				// A RecordID below 1 marks an entity that was never saved. For example, one
				// created in PrepareForUpdate has RecordID 0 and is inserted, while a loaded one
				// with RecordID 42 is not listed here.
				if (this.PaymentSummaryCompanyDetails.RecordID < 1)
				{
					allInsert.Add(this.PaymentSummaryCompanyDetails);
				}
				// The entity is queued for deletion when its value object has been cleared but the
				// entity is still referenced. An unsaved entity in that state lands in both lists.
				if (this.CompanyDetails == null)
				{
					allDelete.Add(this.PaymentSummaryCompanyDetails);
				}
			}
			// Update Contact Details
			if (this.PaymentSummaryCompanyContactDetails != null)
			{
				if (this.PaymentSummaryCompanyContactDetails.RecordID < 1)
				{
					allInsert.Add(this.PaymentSummaryCompanyContactDetails);
				}
				if (this.ContactDetails == null)
				{
					allDelete.Add(this.PaymentSummaryCompanyContactDetails);
				}
			}

			if (this.PaymentSummaryProviderDetails != null)
			{
				if (this.PaymentSummaryProviderDetails.RecordID < 1)
				{
					allInsert.Add(this.PaymentSummaryProviderDetails);
				}
				if (this.ProviderDetails == null)
				{
					allDelete.Add(this.PaymentSummaryProviderDetails);
				}
			}
			// Update Provider Contact Details
			if (this.PaymentSummaryProviderContactDetails != null)
			{
				if (this.PaymentSummaryProviderContactDetails.RecordID < 1)
				{
					allInsert.Add(this.PaymentSummaryProviderContactDetails);
				}
				if (this.ProviderContactDetails == null)
				{
					allDelete.Add(this.PaymentSummaryProviderContactDetails);
				}
			}

			// New lines contribute only inserts; existing lines contribute their update inserts
			// and deletes.
			foreach (var itemCollection in _lines)
			{
				if (itemCollection.IsNew)
				{
					IChangeList<IPersistable> lines = (itemCollection as IPersistable).GetChangeListForInsert();
					allInsert.AddRange(lines.ItemsToInsert);
				}
				else
				{
					IChangeList<IPersistable> lines = (itemCollection as IPersistable).GetChangeListForUpdate();
					allInsert.AddRange(lines.ItemsToInsert);
					allDelete.AddRange(lines.ItemsToDelete);
				}
			}
			// Lines removed through Lines contribute their full delete change lists.
			foreach (var lines in _lines.Removed)
			{
				IChangeList<IPersistable> linesChangeList = (lines as IPersistable).GetChangeListForDelete();
				allInsert.AddRange(linesChangeList.ItemsToInsert);
				allDelete.AddRange(linesChangeList.ItemsToDelete);
			}			
			return new ChangeList<IPersistable>(allInsert, allDelete).MergeWith(base.GetChangeListForUpdate());
		}
		public override void PrepareForInsert()
		{
			// Unlike PrepareForUpdate, this always builds fresh entities from each non-null value
			// object and replaces any existing reference. Null value objects leave the entity
			// reference untouched.
			base.PrepareForInsert();

			if (CompanyDetails != null)
			{
				PaymentSummaryCompanyDetails companyDetailsEntity = new PaymentSummaryCompanyDetails();
				FillCompanyDetailsEntityFromVO(companyDetailsEntity, CompanyDetails);
				this.PaymentSummaryCompanyDetails = companyDetailsEntity;
			}

			if (ContactDetails != null)
			{
				PaymentSummaryCompanyContactDetails contactDetailsEntity = new PaymentSummaryCompanyContactDetails();
				FillContactDetailsEntityFromVO(contactDetailsEntity, ContactDetails);
				this.PaymentSummaryCompanyContactDetails = contactDetailsEntity;
			}

			if (ProviderDetails != null)
			{
				PaymentSummaryProviderDetails providerDetailsEntity = new PaymentSummaryProviderDetails();
				FillProviderDetailsEntityFromVO(providerDetailsEntity, ProviderDetails);
				this.PaymentSummaryProviderDetails = providerDetailsEntity;
			}

			if (ProviderContactDetails != null)
			{
				PaymentSummaryProviderContactDetails providerContactDetailsEntity = new PaymentSummaryProviderContactDetails();
				FillProviderContactDetailsEntityFromVO(providerContactDetailsEntity, ProviderContactDetails);
				this.PaymentSummaryProviderContactDetails = providerContactDetailsEntity;
			}

			// Lines are copied into the persisted collection and prepared for insert together with
			// the template.
			foreach (var lines in Lines)
			{
				ReportablePaymentSummaryField.Add((ReportablePaymentSummaryField)lines);
				((ReportablePaymentSummaryField)lines).PrepareForInsert();
			}
			
		}
		
		/// <summary>
		/// Copies value-object fields into the entity one by one. The entity's Id and RecordID are
		/// not touched, so the entity keeps its identity on update.
		/// </summary>
		private void FillCompanyDetailsEntityFromVO(PaymentSummaryCompanyDetails companyDetailsEntity, IPaymentSummaryCompanyDetails companyDetailsVO)
		{
			companyDetailsEntity.CompanyName = companyDetailsVO.CompanyName;
			companyDetailsEntity.TradingName = companyDetailsVO.TradingName;
			companyDetailsEntity.StreetAddress1 = companyDetailsVO.StreetAddress1;
			companyDetailsEntity.StreetAddress2 = companyDetailsVO.StreetAddress2;
			companyDetailsEntity.State = companyDetailsVO.State;
			companyDetailsEntity.Postcode = companyDetailsVO.Postcode;
			companyDetailsEntity.City = companyDetailsVO.City;
			companyDetailsEntity.Country = companyDetailsVO.Country;
		}

		/// <summary>
		/// The value object's AbnOrWpn maps to the entity's AbnWpn; the other six fields match by
		/// name.
		/// </summary>
		private void FillContactDetailsEntityFromVO(PaymentSummaryCompanyContactDetails contactDetailsEntity, IPaymentSummaryCompanyContactDetails contactDetailsVO)
		{
			contactDetailsEntity.Name = contactDetailsVO.Name;
			contactDetailsEntity.Phone = contactDetailsVO.Phone;
			contactDetailsEntity.Fax = contactDetailsVO.Fax;
			contactDetailsEntity.Email = contactDetailsVO.Email;
			contactDetailsEntity.AbnWpn = contactDetailsVO.AbnOrWpn;
			contactDetailsEntity.AbnBranch = contactDetailsVO.AbnBranch;
			contactDetailsEntity.AuthorizedSignatory = contactDetailsVO.AuthorizedSignatory;
		}



		private void FillProviderDetailsEntityFromVO(PaymentSummaryProviderDetails providerDetailsEntity, IPaymentSummaryProviderDetails providerDetailsVO)
		{
			providerDetailsEntity.CompanyName = providerDetailsVO.CompanyName;
			providerDetailsEntity.StreetAddress1 = providerDetailsVO.StreetAddress1;
			providerDetailsEntity.StreetAddress2 = providerDetailsVO.StreetAddress2;
			providerDetailsEntity.State = providerDetailsVO.State;
			providerDetailsEntity.Postcode = providerDetailsVO.Postcode;
			providerDetailsEntity.City = providerDetailsVO.City;
			providerDetailsEntity.Country = providerDetailsVO.Country;
		}

		/// <summary>
		/// Twelve fields are copied, including FileReference, which the company contact details
		/// don't have; AbnOrWpn maps to AbnWpn.
		/// </summary>
		private void FillProviderContactDetailsEntityFromVO(PaymentSummaryProviderContactDetails providerContactDetailsEntity, IPaymentSummaryProviderContactDetails providerContactDetailsVO)
		{
			providerContactDetailsEntity.AbnWpn = providerContactDetailsVO.AbnOrWpn;
			providerContactDetailsEntity.Address1 = providerContactDetailsVO.Address1;
			providerContactDetailsEntity.Address2 = providerContactDetailsVO.Address2;
			providerContactDetailsEntity.City = providerContactDetailsVO.City;
			providerContactDetailsEntity.Country = providerContactDetailsVO.Country;
			providerContactDetailsEntity.Email = providerContactDetailsVO.Email;
			providerContactDetailsEntity.Fax = providerContactDetailsVO.Fax;
			providerContactDetailsEntity.FileReference = providerContactDetailsVO.FileReference;
			providerContactDetailsEntity.Name = providerContactDetailsVO.Name;
			providerContactDetailsEntity.Phone = providerContactDetailsVO.Phone;
			providerContactDetailsEntity.PostCode = providerContactDetailsVO.PostCode;
			providerContactDetailsEntity.State = providerContactDetailsVO.State;
		}

		/// <summary>
		/// Does the reverse of FillCompanyDetailsEntityFromVO and copies the same eight fields, so
		/// a load followed by a save round-trips them.
		/// </summary>
		private void SetupCompanyDetailsVOFromEntity(IPaymentSummaryCompanyDetails companyDetailsVO, PaymentSummaryCompanyDetails companyDetailsEntity)
		{
			companyDetailsVO.CompanyName = companyDetailsEntity.CompanyName;
			companyDetailsVO.TradingName = companyDetailsEntity.TradingName;
			companyDetailsVO.StreetAddress1 = companyDetailsEntity.StreetAddress1;
			companyDetailsVO.StreetAddress2 = companyDetailsEntity.StreetAddress2;
			companyDetailsVO.City = companyDetailsEntity.City;
			companyDetailsVO.State = companyDetailsEntity.State;
			companyDetailsVO.Country = companyDetailsEntity.Country;
			companyDetailsVO.Postcode = companyDetailsEntity.Postcode;
			
		}

		/// <summary>
		/// Does the reverse of FillContactDetailsEntityFromVO, with AbnWpn read back into AbnOrWpn.
		/// </summary>
		private void SetupContactDetailsVOFromEntity(IPaymentSummaryCompanyContactDetails contactDetailsVO, PaymentSummaryCompanyContactDetails contactDetailsEntity)
		{
			contactDetailsVO.Name = contactDetailsEntity.Name;
			contactDetailsVO.Phone = contactDetailsEntity.Phone;
			contactDetailsVO.AbnOrWpn = contactDetailsEntity.AbnWpn;
			contactDetailsVO.AbnBranch = contactDetailsEntity.AbnBranch;
			contactDetailsVO.AuthorizedSignatory = contactDetailsEntity.AuthorizedSignatory;
			contactDetailsVO.Email = contactDetailsEntity.Email;
			contactDetailsVO.Fax = contactDetailsEntity.Fax;
			
		}

		private void SetupProviderDetailsVOFromEntity(IPaymentSummaryProviderDetails providerDetailsVO, PaymentSummaryProviderDetails providerDetailsEntity)
		{
			providerDetailsVO.CompanyName = providerDetailsEntity.CompanyName;
			providerDetailsVO.StreetAddress1 = providerDetailsEntity.StreetAddress1;
			providerDetailsVO.StreetAddress2 = providerDetailsEntity.StreetAddress2;
			providerDetailsVO.City = providerDetailsEntity.City;
			providerDetailsVO.State = providerDetailsEntity.State;
			providerDetailsVO.Country = providerDetailsEntity.Country;
			providerDetailsVO.Postcode = providerDetailsEntity.Postcode;
			
		}

		/// <summary>
		/// Does the reverse of FillProviderContactDetailsEntityFromVO and covers the same twelve
		/// fields.
		/// </summary>
		private void SetupProviderContactDetailsVOFromEntity(IPaymentSummaryProviderContactDetails providerContactDetailsVO, PaymentSummaryProviderContactDetails providerContactDetailsEntity)
		{
			providerContactDetailsVO.AbnOrWpn = providerContactDetailsEntity.AbnWpn;
			providerContactDetailsVO.Address1 = providerContactDetailsEntity.Address1;
			providerContactDetailsVO.Address2 = providerContactDetailsEntity.Address2;
			providerContactDetailsVO.City = providerContactDetailsEntity.City;
			providerContactDetailsVO.Country = providerContactDetailsEntity.Country;
			providerContactDetailsVO.Email = providerContactDetailsEntity.Email;
			providerContactDetailsVO.Fax = providerContactDetailsEntity.Fax;
			providerContactDetailsVO.FileReference = providerContactDetailsEntity.FileReference;
			providerContactDetailsVO.Name = providerContactDetailsEntity.Name;
			providerContactDetailsVO.Phone = providerContactDetailsEntity.Phone;
			providerContactDetailsVO.PostCode = providerContactDetailsEntity.PostCode;
			providerContactDetailsVO.State = providerContactDetailsEntity.State;
		}
	}
}
