/*
 * Employment status numbered explicitly: FullTime 0, PartTime 1, Casual 2.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public enum EmploymentStatus
    {
        FullTime = 0,
        PartTime = 1,
        Casual = 2
    }
}
