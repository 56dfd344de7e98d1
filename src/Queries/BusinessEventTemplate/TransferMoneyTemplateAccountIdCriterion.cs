/*
 * Matches money transfer templates whose own AccountId, or any transfer line's AccountId, equals
 * the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class TransferMoneyTemplateAccountIdCriterion : InvocationCriterion<TransferMoneyEventTemplate>, ITransferMoneyTemplateCriterion
    {
        public TransferMoneyTemplateAccountIdCriterion(int id)
        {
            // Either side of the OR is enough: a header account of 10 with lines on 20 and 30
            // matches 10, 20 or 30, but not 40.
            this._expression = c => c.AccountId == id || c.BusinessEventLineTemplate.OfType<TransferMoneyEventLineTemplate>().Any<TransferMoneyEventLineTemplate>(l => l.AccountId == id);
        }
    }
}
