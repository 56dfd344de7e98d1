/*
 * Defines the single-event kind of schedule and sets the type code inherited from Schedule to 1 in
 * every constructor, the same value the public static field holds.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
	using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Utilities.Context;
    
	[Serializable]
	public class SingleEventSchedule : Schedule, ISAPISingleEventSchedule
	{
        [NonSerialized]
        public static int SingleEventSchedule_TypeId = 1;
        	
        public SingleEventSchedule() : base()
        {
						this._Type = 1;			
        }
        
        public SingleEventSchedule(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : base()
        {
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
			this._Type = 1;			
		}

		public ISAPISingleEventSchedule Clone()
		{
			return new SingleEventSchedule(this);
		}
		
		/// <summary>
		/// The parameterless constructor runs first, so _Type is already 1 before Copy runs with
		/// the source.
		/// </summary>
		public SingleEventSchedule(SingleEventSchedule other) : this()
		{
			Copy(other);
		}
	}
}
