using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Header template for received items; its type id is that of the receive item event, as the
	/// other event templates take their event's id.
	/// </summary>
	[Serializable]
	public class ReceiveItemEventTemplate : BusinessEventTemplate
	{
		[NonSerialized]
		public static int ReceiveItemEventTemplate_TypeId = 8;
		public ReceiveItemEventTemplate()
		{
			this._Type = ReceiveItemEventTemplate_TypeId;
		}

		public ReceiveItemEventTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}
	}
}
