/*
 * Works out what delivery remains after a document action, returning the remaining intended action
 * and a second action value.
 */
using System;
using System.CodeDom.Compiler;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
	public static class DocumentActionHelper
	{
		public static Tuple<DocumentAction, DocumentAction> GetNextActionIntended(DocumentAction actionPerformed, DocumentAction actionIntended, DocumentAction initialDeliveryAction)
		{
			var actionIntendedLocal = actionIntended;

			if (actionPerformed == DocumentAction.None)
			{
				actionIntendedLocal = DocumentAction.None;
			}

			// Each check tests its flag with a bitwise AND, so a performed value with both flags
			// set strips both in turn.
			if ((actionPerformed & DocumentAction.Print) == DocumentAction.Print)
			{
				//If the user selected PrintAndEmail and clicked the Print button then the actionIntend will change to just Email
				actionIntendedLocal = PerformPrintAction(actionIntendedLocal);
			}

			if ((actionPerformed & DocumentAction.Email) == DocumentAction.Email)
			{
				//If the user selected PrintAndEmail and clicked the Email button then the actionIntend will change to just Print
				actionIntendedLocal = PerformEmailAction(actionIntendedLocal);
			}

			// The second value defaults to the action performed and becomes Both only when the
			// original intention was not Both, the initial delivery was exactly Email or Print,
			// and what remains is Email, Print or None; e.g. intended Email, initial Email,
			// performed Email leaves None and returns Both, while intended Both, performed Print
			// leaves Email and returns Print.
			var actionIntendedReturnValue = actionPerformed;
			if (actionIntended != DocumentAction.Both)
			{
				if (initialDeliveryAction == DocumentAction.Email || initialDeliveryAction == DocumentAction.Print)
				{
					if (actionIntendedLocal == DocumentAction.Email || actionIntendedLocal == DocumentAction.Print || actionIntendedLocal == DocumentAction.None)
					{
						actionIntendedReturnValue = DocumentAction.Both;
					}
				}
			}
      
			return new Tuple<DocumentAction, DocumentAction>(actionIntendedLocal, actionIntendedReturnValue);
		}

		private static DocumentAction PerformPrintAction(DocumentAction documentActionIntended)
		{
			if (documentActionIntended == DocumentAction.Both)
			{
				return DocumentAction.Email;
			}
			if (documentActionIntended == DocumentAction.Print)
			{
				return DocumentAction.None;
			}

			return documentActionIntended;
		}

		private static DocumentAction PerformEmailAction(DocumentAction documentActionIntended)
		{
			if (documentActionIntended == DocumentAction.Both)
			{
				return DocumentAction.Print;
			}
			if (documentActionIntended == DocumentAction.Email)
			{
				return DocumentAction.None;
			}

			return documentActionIntended;
		}
	}
}
