namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// A payroll tax table: a description, a revision date and its lines (ITaxTableLine).
    /// </summary>
    public interface ITaxTable
    {
    }
}
