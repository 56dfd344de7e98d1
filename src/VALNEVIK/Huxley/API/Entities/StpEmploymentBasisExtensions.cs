using System;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Converts between the Single Touch Payroll employment basis and the pair of employment basis
    /// and status that an employee's payroll details store.
    /// </summary>
    public static class StpEmploymentBasisExtensions
    {
        /// <summary>
        /// An individual maps by status; labour hire and other bases map by basis alone.
        /// </summary>
        public static StpEmploymentBasis MapFromEmploymentTypeAndStatus(this EmploymentType employmentType, EmploymentStatus status)
        {
            switch (employmentType)
            {
                case EmploymentType.LabourHire:
                    return StpEmploymentBasis.LabourHire;
                case EmploymentType.Other:
                    return StpEmploymentBasis.NonEmployee;
            }

            switch (status)
            {
                case EmploymentStatus.PartTime:
                    return StpEmploymentBasis.PartTime;
                case EmploymentStatus.Casual:
                    return StpEmploymentBasis.Casual;
                default:
                    return StpEmploymentBasis.FullTime;
            }
        }

        /// <summary>
        /// Labour hire and non-employee bases carry no status, so they are given full time.
        /// </summary>
        public static (EmploymentType, EmploymentStatus) MapFromStpEmploymentBasis(this StpEmploymentBasis basis)
        {
            switch (basis)
            {
                case StpEmploymentBasis.FullTime:
                    return (EmploymentType.Individual, EmploymentStatus.FullTime);
                case StpEmploymentBasis.PartTime:
                    return (EmploymentType.Individual, EmploymentStatus.PartTime);
                case StpEmploymentBasis.Casual:
                    return (EmploymentType.Individual, EmploymentStatus.Casual);
                case StpEmploymentBasis.LabourHire:
                    return (EmploymentType.LabourHire, EmploymentStatus.FullTime);
                case StpEmploymentBasis.NonEmployee:
                    return (EmploymentType.Other, EmploymentStatus.FullTime);
                default:
                    throw new ArgumentOutOfRangeException(nameof(basis), basis, null);
            }
        }
    }
}
