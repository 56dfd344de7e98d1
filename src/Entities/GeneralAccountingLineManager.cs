/*
 * Binds the line manager interface to its base class for general accounting event lines.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class GeneralAccountingLineManager : BusinessLineManager<ISAPIGeneralAccountingEventLine, GeneralAccountingEventLine>, IGeneralAccountingLineManager
    {
        public GeneralAccountingLineManager(IUnitOfWork dc)
            : base(dc)
        { }
    }
}
