using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    /// <summary>
    /// Non-generic delete, insert and update contract for business object lines, where each call
    /// reports its outcome as a bool.
    /// </summary>
    public interface IBusinessObjectLineManagerBase
    {
        bool Delete(IBusinessObjectLine line);
        bool InsertItem(IBusinessObjectLine line);
        bool UpdateItem(IBusinessObjectLine line);
    }
}
