/*
 * Filters item registers to an inclusive year-and-month range, comparing the month only when the
 * year equals a boundary year.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.ItemRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.ItemRegister
{
    public class ItemRegistersBetweenDateRangeCriterion: InvocationCriterion<Entities.ItemRegister>, IItemRegisterCriterion
    {
        public ItemRegistersBetweenDateRangeCriterion(int yearFrom, int monthFrom, int yearTo, int monthTo)
        {
            // For 2022/11 to 2023/2, row 2022/12 passes (12 ≥ 11) and row 2023/3 fails (3 > 2).
            _expression =
                s => (s.Year > yearFrom || s.Year == yearFrom && s.Month >= monthFrom) &&
                     (s.Year < yearTo || s.Year == yearTo && s.Month <= monthTo);
        }
    } 
}
