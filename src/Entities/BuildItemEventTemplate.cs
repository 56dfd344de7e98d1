/*
 * Marks a build-item event template by setting the matching event type code; everything else comes
 * from BusinessEventTemplate.
 */
#pragma warning restore

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Data.SqlTypes;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq.Expressions;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.ChangeTracking;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using API;
	using Utilities;
	using VALNEVIK.Huxley.Utilities.Context;


	[Serializable()]
	public class BuildItemEventTemplate : BusinessEventTemplate
	{
		public BuildItemEventTemplate()
		{
            
			this._Type = (Byte)Enums.AlphaEventType.BuildItemEventTemplate;
		}

		/// <summary>
		/// Runs the parameterless constructor first so the type code is set before the injected
		/// loader services are stored.
		/// </summary>
		public BuildItemEventTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			:this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;

		}


		/// <summary>
		/// Static copy of the type code, for use without an instance.
		/// </summary>
		[NonSerialized]
		public static int BuildItemEventTemplate_TypeId = (Byte)Enums.AlphaEventType.BuildItemEventTemplate;
	}
}
#pragma warning restore
