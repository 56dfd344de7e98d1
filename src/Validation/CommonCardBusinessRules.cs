/*
 * Business rule that passes only when the card's type equals the type given as the rule's single
 * parameter, setting a result code on mismatch.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Validation
{
	using System.Linq;
	using Huxley.API;
	using Huxley.API.Entities;
	using ValidationFramework;

	public class CommonCardBusinessRules
	{
		#region Public Methods

        public static bool ValidationCardType(ICard card, BusinessRuleArgs e)
		{
			// Get the rule parameter passed in (card type)
			int cardType = 0;
			// Any parameter count other than one, or text that is not an integer, leaves cardType
			// at 0.
			if (e.Rule.Parameters.Count() == 1)
			{
				int.TryParse(e.Rule.Parameters.ElementAt(0).Value, out cardType);
			}

			CardType toCheck = (CardType)cardType;

			// Validate the card type
			if (card.Type != toCheck)
			{
				// Only the Account case sets a code; other mismatches return false without one.
				switch (toCheck)
				{
					case CardType.Account:
						e.Result.Code = ValidationCodes.CardIsNotAccountType;
						break;
				}

				return false;
			}
			return true;
		}
		#endregion
	}
}
