/*
 * General accounting event template adding a get-only list of line templates and a settable
 * IsCollected flag.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPIGeneralAccountingEventTemplate : ISAPIBusinessEventTemplate
    {
        IList<IGeneralAccountingEventLineTemplate> Lines { get; }

        bool IsCollected { get; set; }
    }
}
