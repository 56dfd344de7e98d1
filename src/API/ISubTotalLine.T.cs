/*
 * Extends ISubTotalLine so a caller can hand it a typed list of lines.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API
{
    using System.Collections.Generic;

    public interface ISubTotalLine<TLine> : ISubTotalLine
    {
        void SetLines(IList<TLine> collection);
    }
}
