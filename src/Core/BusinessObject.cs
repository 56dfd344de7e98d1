using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.Utilities.Context;
using Newtonsoft.Json;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
	[Serializable]
	public abstract class BusinessObject : DomainObjectBase, IBusinessObject, ILoadExecutor, IPersistable
	{
		/// <summary>
		/// Both load flags are left out of serialization, so after deserializing, OnLoaded is
		/// allowed again and not yet marked as invoked.
		/// </summary>
		[NonSerialized]
		private bool _onLoadSupported = true;
		[NonSerialized]
		private bool _onLoadInvoked;

		[OnDeserializing]
		private void ResetLoadFlagsOnDeserializing(StreamingContext context)
		{
			_onLoadSupported = true;
			_onLoadInvoked = false;
		}

		protected BusinessObject() { }

		#region IRowVersion Members

		byte[] IRowVersion.ChangeCtr { get; set; }

		public abstract int Id { get; }

		public virtual bool IsNew
		{
			get { return Id.IsNew(); }
		}

		#endregion

		/// <summary>
		/// 	Defines the state of the entity in the context of tracking and picking up operation (insert/update/delete). 
		/// </summary>
		public ObjectState ObjectState { get; set; }

		/// <summary>
		/// 	Only used when the object is deserialized from SKI. Since the OnLoaded method will be invoked via Linq, this method is only called once and so it 
		/// deliberately does not implement the MANUAL approach of the ILoadable interface. For other cases, this method should not be invoked directly, instead
		/// call <see cref="InvokeOnLoaded" />.
		/// </summary>
		public void SuppressOnLoaded()
		{
			_onLoadSupported = false;
		}

		/// <summary>
		/// 	Only used when the object is deserialized from SKI. Invokes OnLoaded if the Invoke OnLoad has not been invoked before and is supported
		/// by the chosen object. Notably this method deliberately does not implement the MANUAL approach of the ILoadable interface.
		/// </summary>
		public void InvokeOnLoadedIfNecessary()
		{
			// Once SuppressOnLoaded has run, OnLoaded is never called on this path.
			if ( ! _onLoadSupported ) return;
			if ( _onLoadInvoked ) return; //No need to invoke twice...
			// The flag is set before the call, so if OnLoaded throws, it is not retried on a later
			// call.
			_onLoadInvoked = true;
			((ILoadable) this).OnLoaded();
		}

		/// <summary>
		/// This has no guard and does not set the flag, so it can run OnLoaded more than once and
		/// still lets InvokeOnLoadedIfNecessary run it again.
		/// </summary>
		public void InvokeOnLoaded()
		{
			((ILoadable) this).OnLoaded();
		}

		#region Equality Support Methods

		protected sealed override bool ObjectEquals(DomainObjectBase other)
		{
			return EntityEquals((BusinessObject) other);
		}

		protected virtual bool EntityEquals(BusinessObject other)
		{
			// Two unsaved objects never count as equal even if their Ids match, since unsaved Ids
			// do not identify a row.
			if (IsNew && other.IsNew)
				return false;

			return Id == other.Id;
		}

		protected override int HashCode()
		{
			// The hash comes from Id alone, so changing Id after an object goes into a hashed
			// collection makes it impossible to find there.
			return Id.GetHashCode();
		}

		public virtual void PrepareForInsert() { }

		public virtual void PrepareForUpdate() { }

		public virtual void PrepareForDelete() { }

		/// <summary>
		/// The defaults give an insert of this object alone, an empty update, and a delete of this
		/// object alone.
		/// </summary>
		public virtual IChangeList<IPersistable> GetChangeListForInsert() { return new ChangeList<IPersistable>(new[] { this }, null); }

		public virtual IChangeList<IPersistable> GetChangeListForUpdate() { return new ChangeList<IPersistable>(); }

		public virtual IChangeList<IPersistable> GetChangeListForDelete() { return new ChangeList<IPersistable>(null, new[] { this }); }

		/// <summary>
		/// Defines the list of entities that should be included in a call to UpsertOnContext. This can return more than one entity 
		/// to handle cases where objects encapsulate data objects and data objects hold a reference to the object, creating a circular reference.
		/// </summary>
		/// <returns></returns>
		public virtual IEnumerable<IPersistable> GetListForAttach() { return new[] { this }; }

		#endregion
	}
}
