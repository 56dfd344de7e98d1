/*
 * Maps between the stored Location entity and the ISAPILocation aggregate, keeping the entity's
 * Address row and the location's address value object in step. Reads copy Address fields into the
 * value object through SetUpValueObjects. Insert and Update copy the value object back onto the
 * Address entity, and Delete queues the Address for removal before the location. The remaining
 * queries report whether a location id is referenced by event lines, templates, orders, inventory
 * pools or items, or whether the location can sell.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	internal class LocationRepository : Repository<ISAPILocation>, ILocationRepository
	{
		/// <summary>
		/// The constructor is internal, so instances can only be created inside this assembly.
		/// </summary>
		internal LocationRepository(IProductProfile profile) : base(profile) { }
		
		public ISAPILocation GetLocationByIdentifier(IUnitOfWork uow, string identifier)
		{
			// The manager's result is cast to Location, so a result of any other type throws
			// InvalidCastException. A null result passes through and comes back as null.
			return SetUpValueObjects(((Location) GetLocationManager(uow).GetLocationByIdentifier(identifier)));
		}

		public int GetDefaultLocationId(IUnitOfWork uow)
		{
			// fall back to location 1 when there is no primary location
			var lid = uow.GetTable<Location>().Where(l => l.IsPrimary).Select(l => l.Id).FirstOrDefault();
			// FirstOrDefault gives 0 when no primary row exists, and IsNew decides whether that id
			// is replaced by 1. If several rows are primary, no ordering is applied, so whichever
			// row the query returns first wins.
			return lid.IsNew() ? 1 : lid;
		}

		public ISAPILocation GetDefaultLocation(IUnitOfWork uow)
		{
			Location location = uow.GetTable<Location>().Where(l => l.IsPrimary).FirstOrDefault();
			// Unlike GetDefaultLocationId, this has no fallback and returns null when no primary
			// location exists.
			return location == null ? null : SetUpValueObjects(location);
		}

		public override ISAPILocation GetItemById(IUnitOfWork ds, int id)
		{
			// Overriding the base lookup means every id lookup through this repository fills the
			// address value object before returning.
			return SetUpValueObjects((Location) base.GetItemById(ds, id));						  
		}

		/// <summary>
		/// A Location exposes two addresses: Address is the stored Address entity, and the
		/// ILocation view's Address is the IAddress value object that callers see. This fills the
		/// value object from the entity and returns the same instance. Null in gives null out.
		/// </summary>
		static private ISAPILocation SetUpValueObjects(Location location)
		{
			if (location != null)
				SetUpAddressVO(location.Address, ((ILocation)location).Address);
			return location;
		}

		public void Insert(IUnitOfWork uow, ISAPILocation location)
		{
			// Here location.Address is the ISAPILocation value object. Its fields are copied onto
			// the entity Address before the base insert, so the stored row carries them.
			if (location.Address != null)
				SetUpAddress(((Location) location).Address, location.Address);

			base.Insert(uow, location);
		}

		public void Update(IUnitOfWork uow, ISAPILocation aggregate)
		{
			base.Update(uow, aggregate);

			// After the base update, the address is synchronised on a clone obtained through
			// ICloneable rather than on the aggregate passed in.
			var location = (Location)((ICloneable<ISAPILocation>)aggregate).Clone();
			UpdateAddress(uow, location);
		}

		static private void UpdateAddress(IUnitOfWork uow, Location location)
		{
			if (((ILocation)location).Address != null)
			{
				SetUpAddress(location.Address, ((ILocation)location).Address);
				// After the value-object fields are copied onto the entity, the Address is
				// attached to the unit of work's Address table with the flag set to true.
				uow.GetTable<Address>().Attach(location.Address, true);
			}
		}
		
		public void Delete(IUnitOfWork uow, ISAPILocation aggregate)
		{
			Location location = (Location)aggregate;
			//Delete the Address
			DeleteAddress(uow, location);
			// The Address is queued first, then the location aggregate itself is deleted.
			base.Delete(uow, aggregate);
		}

		private static void DeleteAddress(IUnitOfWork uow, Location location)
		{
			//Delete the address for the Location
			if (location.Address != null)
			{
				// DeleteOnSubmit only marks the row for deletion. It is removed when the unit of
				// work submits.
				uow.GetTable<Address>().DeleteOnSubmit(location.Address);
			}
		}
		
		/// <summary>
		/// This copies all 14 address fields from the entity to the value object. SetUpAddress is
		/// its exact mirror, so any field added to one must also be added to the other.
		/// </summary>
		private static void SetUpAddressVO(Address locationAddress, IAddress locationAddressVO)
		{
			locationAddressVO.City = locationAddress.City;
			locationAddressVO.ContactName = locationAddress.ContactName;
			locationAddressVO.Country = locationAddress.Country;
			locationAddressVO.Email = locationAddress.Email;
			locationAddressVO.CCEmail = locationAddress.CCEmail;
			locationAddressVO.Fax = locationAddress.Fax;
			locationAddressVO.Phone01 = locationAddress.Phone01;
			locationAddressVO.Phone02 = locationAddress.Phone02;
			locationAddressVO.Phone03 = locationAddress.Phone03;
			locationAddressVO.PostalCode = locationAddress.PostalCode;
			locationAddressVO.State = locationAddress.State;
			locationAddressVO.Street = locationAddress.Street;	
			locationAddressVO.Salutation = locationAddress.Salutation;
			locationAddressVO.WebAddress = locationAddress.WebAddress;
		}

		private static void SetUpAddress(Address locationAddress, IAddress locationAddressVO)
		{
			locationAddress.City = locationAddressVO.City;
			locationAddress.ContactName = locationAddressVO.ContactName;
			locationAddress.Country = locationAddressVO.Country;
			locationAddress.Email = locationAddressVO.Email;
			locationAddress.CCEmail = locationAddressVO.CCEmail;
			locationAddress.Fax = locationAddressVO.Fax;
			locationAddress.Phone01 = locationAddressVO.Phone01;
			locationAddress.Phone02 = locationAddressVO.Phone02;
			locationAddress.Phone03 = locationAddressVO.Phone03;
			locationAddress.PostalCode = locationAddressVO.PostalCode;
			locationAddress.State = locationAddressVO.State;
			locationAddress.Street = locationAddressVO.Street;
			locationAddress.Salutation = locationAddressVO.Salutation;
			locationAddress.WebAddress = locationAddressVO.WebAddress;
		}

		private ILocationManager GetLocationManager(IUnitOfWork uow)
		{
			// The base repository's manager is cast here, which throws InvalidCastException if it
			// is not an ILocationManager.
			return (ILocationManager) GetManager(uow);
		}

		public bool HasInventoryAdjustmentEventLineByLocation(IUnitOfWork uow, int locationId)
		{
			// Each of these Has queries returns true once any row of the derived type names this
			// location. OfType narrows the shared base table to that one subtype.
			return uow.GetTable<BusinessEventLine>().OfType<InventoryAdjustmentEventLine>().Any(i => i.LocationId == locationId);
		}

		public bool HasInventoryAdjustmentEventLineTemplateByLocation(IUnitOfWork uow, int locationId)
		{
			return uow.GetTable<BusinessEventLineTemplate>().OfType<InventoryAdjustmentEventLineTemplate>().Any(i => i.LocationId == locationId);
		}

		public bool HasBuildItemEventLineByLocation(IUnitOfWork uow, int locationId)
		{
			return uow.GetTable<BusinessEventLine>().OfType<BuildItemEventLine>().Any(i => i.LocationId == locationId);
		}

		public bool HasBuildItemEventLineTemplateByLocation(IUnitOfWork uow, int locationId)
		{
			return uow.GetTable<BusinessEventLineTemplate>().OfType<BuildItemEventLineTemplate>().Any(i => i.LocationId == locationId);
		}

        public bool HasReceiveItemEventLineByLocation(IUnitOfWork uow, int locationId)
        {
            return uow.GetTable<BusinessEventLine>().OfType<ReceiveItemEventLine>().Any(i => i.LocationId == locationId);
        }

        public bool HasReceiveItemEventLineTemplateByLocation(IUnitOfWork uow, int locationId)
        {
            return uow.GetTable<BusinessEventLineTemplate>().OfType<ReceiveItemEventLineTemplate>().Any(i => i.LocationId == locationId);
        }

		public bool HasSaleTransactionsByLocation(IUnitOfWork uow, int locationId)
		{
			var has = false;

			// This checks sale event lines, sale event templates, sale order lines and sale order
			// templates. The || operator stops at the first source that matches, so the later
			// queries are skipped.
			if (uow.GetTable<BusinessEventLine>().OfType<SaleEventItemLine>().Any(i => i.LocationId == locationId) ||
			    uow.GetTable<BusinessEventLineTemplate>().OfType<SaleEventItemLineTemplate>().Any(i => i.LocationId == locationId) ||
			    uow.GetTable<SaleOrderLineBase>().OfType<SaleOrderItemLine>().Any(i => i.LocationId == locationId) ||
				uow.GetTable<SaleOrderLineTemplateBase>().OfType<SaleOrderItemLineTemplate>().Any(i => i.LocationId == locationId))
			{
				has = true;
			}

			return has;
		}

		public bool HasPurchaseTransactionsByLocation(IUnitOfWork uow, int locationId)
		{
			var has = false;

			// This is the same four-source check as for sales, applied to purchase event lines,
			// purchase event templates, purchase order lines and their templates.
			if (uow.GetTable<BusinessEventLine>().OfType<PurchaseEventItemLine>().Any(i => i.LocationId == locationId) ||
			   uow.GetTable<BusinessEventLineTemplate>().OfType<PurchaseEventItemLineTemplate>().Any(i => i.LocationId == locationId) ||
			   uow.GetTable<PurchaseOrderLineBase>().OfType<PurchaseOrderItemLine>().Any(i => i.LocationId == locationId) ||
			   uow.GetTable<PurchaseOrderLineTemplateBase>().OfType<PurchaseOrderItemLineTemplate>().Any(i => i.LocationId == locationId))
			{
				has = true;
			}

			return has;
		}

		public bool HasInventoryPoolByLocation(IUnitOfWork uow, int locationId)
		{
			return uow.GetTable<InventoryPool>().Any(i => i.LocationId == locationId);
		}

		public bool HasNonFinancialInventoryEventLineByLocation(IUnitOfWork uow, int locationId)
		{
			return uow.GetTable<NonFinancialInventoryEventLine>().Any(i => i.LocationId == locationId);
		}

		public bool HasInventoriedItemByLocation(IUnitOfWork uow, int locationId)
		{
            // An item counts if the location is either its default receive location or its default
            // sell location.
            return uow.GetTable<InventoriedItem>().Any(i => i.DefaultReceiveLocationId == locationId || i.DefaultSellLocationId == locationId);
		}

		public bool? IsSellLocation(IUnitOfWork uow, int locationId)
		{
			// This looks up by RecordID and projects only CanSell. It returns null when no row
			// matches, and SingleOrDefault throws if more than one row matches.
			var location = uow.GetTable<Location>().Where(i => i.RecordID == locationId)
				.Select(i => new { i.CanSell }).SingleOrDefault();
			return location == null ? null : location.CanSell;
		}
	}
}
