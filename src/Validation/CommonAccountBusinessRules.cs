/*
 * Business rule that passes only when the account's type equals the type given as the rule's
 * parameter. On a mismatch it sets a result code for the Heading and Memo cases.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Validation
{
	using System.Linq;
	using Huxley.API;
	using Huxley.API.Entities;
	using ValidationFramework;

	public class CommonAccountBusinessRules
	{
		#region Public Methods

        public static bool ValidationAccountType(IAccount account, BusinessRuleArgs e)
		{
			// Get the rule parameter passed in (account type)
			int accountType = 0;
			// With zero or several parameters, or a value that is not an integer, accountType
			// stays 0, because TryParse also writes 0 when it fails.
			if (e.Rule.Parameters.Count() == 1)
            {
                int.TryParse(e.Rule.Parameters.ElementAt(0).Value, out accountType);
			}

			AccountType toCheck = (AccountType)accountType;

			// Validate the account type
            if (account.AccountType != toCheck)
			{
                // For any other expected type the rule still returns false but leaves Result.Code
                // unchanged.
                switch (toCheck)
				{
					case AccountType.Heading:
                        e.Result.Code = ValidationCodes.CannotLinkToHeading;
						break;
					case AccountType.Memo:
                        e.Result.Code = ValidationCodes.AccountIsNotMemoLink;
						break;
				}

				return false;
			}
			return true;
		}
		#endregion
	}
}
