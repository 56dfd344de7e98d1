/*
 * Defines the prompt-user variant of the create-cash-payment-from-template action. It inherits its
 * data and behaviour from CreateCashPaymentEventFromTemplateAction and changes only the type code,
 * the template id mapping and cloning. The default constructor stamps the type code after the base
 * constructor has run.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
	public class PromptUserToCreateCashPaymentEventFromTemplateAction : CreateCashPaymentEventFromTemplateAction, ISAPIPromptUserToCreateCashPaymentEventFromTemplateAction
	{
		[NonSerialized]
		public static int PromptUserToCreateCashPaymentEventFromTemplateAction_TypeId = (int)ActionTypes.PromptUserToCreateCashPaymentEventFromTemplateAction;
		public PromptUserToCreateCashPaymentEventFromTemplateAction() : base()
		{
			this._Type = (int)ActionTypes.PromptUserToCreateCashPaymentEventFromTemplateAction;
		}
		/// <summary>
		/// Chains to the default constructor so the type code is set before the loader services are
		/// stored.
		/// </summary>
		public PromptUserToCreateCashPaymentEventFromTemplateAction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			this._LazyLoader    = lazyLoader;
			this._LoadInvoker   = loadInvoker;
		}

		#region Special PSL Code

		/// <summary>
		/// TemplateId is an alias for EventTemplateId, so reading or writing either touches the
		/// same stored value.
		/// </summary>
		public override int TemplateId
		{
			get { return EventTemplateId; }
			set { EventTemplateId = value; }
		}

		protected PromptUserToCreateCashPaymentEventFromTemplateAction(PromptUserToCreateCashPaymentEventFromTemplateAction source) : this()
		{
			this.CopyEntity(source);
		}
		/// <summary>
		/// The new modifier hides the base Clone, so calls through a base-typed reference do not
		/// reach this method; it copies through the protected constructor.
		/// </summary>
		public new ISAPIPromptUserToCreateCashPaymentEventFromTemplateAction Clone()
		{
			return new PromptUserToCreateCashPaymentEventFromTemplateAction(this);
		}


		#endregion

	}
}
