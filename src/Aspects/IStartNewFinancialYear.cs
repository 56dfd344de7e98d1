/*
 * Declares an aspect that starts a new financial year at the given start date.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Aspects
{
    public interface IStartNewFinancialYear : IAspect
    {
        void StartNewFinancialYear(IUnitOfWork unitOfWork, DateTime startOfNewFinancialYear);
    }
}
