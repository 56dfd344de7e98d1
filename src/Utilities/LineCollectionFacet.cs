/*
 * Extends the line collection facet for collections that hold subtotal lines, keeping each
 * subtotal line pointed at the facet's tracked lines. Subtotal lines already present receive the
 * lines in InitialiseSubTotalLines, added ones receive them as they are added, and removed ones
 * have them reset to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    [System.Serializable]
    public class LineCollectionFacet<TLine, TSAPILine, TLineImplementation, TSubtotalLine> : LineCollectionFacet<TLine, TSAPILine, TLineImplementation>, ICloneable<LineCollectionFacet<TLine, TSAPILine, TLineImplementation, TSubtotalLine>>
        where TLine : IBusinessObject
        where TSAPILine : TLine, ICloneable<TSAPILine>
        where TLineImplementation : class, ILine, TSAPILine
        where TSubtotalLine : class, TLine, ISubTotalLine<TLine>
    {
        /// <summary>
        /// Passes null for the tracked lines, unlike the constructor below, which hands its own
        /// lines to the base.
        /// </summary>
        public LineCollectionFacet(ILineCollection<TLine, TSAPILine, TLineImplementation> parent, Func<ICollection<TLineImplementation>> entitySetAccessor, Func<HashSet<string>> dirtyPropertyNamesAccessor)
            : base(parent, entitySetAccessor, dirtyPropertyNamesAccessor, null)
        {
        }

        public LineCollectionFacet(ILineCollection<TLine, TSAPILine, TLineImplementation> parent, Func<ICollection<TLineImplementation>> entitySetAccessor, Func<HashSet<string>> dirtyPropertyNamesAccessor, EntityTrackingCollection<TLine, TSAPILine, TLineImplementation> lines)
            : base(parent, entitySetAccessor, dirtyPropertyNamesAccessor, lines)
        {
        }

        /// <summary>
        /// The copy shares the parent and both accessors with this facet but receives its own clone
        /// of the tracked lines from _lines.Clone().
        /// </summary>
        public new LineCollectionFacet<TLine, TSAPILine, TLineImplementation, TSubtotalLine> Clone()
        {
            return new LineCollectionFacet<TLine, TSAPILine, TLineImplementation, TSubtotalLine>(_parent, _entitySetAccessor, _dirtyPropertyAccessor, _lines.Clone());
        }

        protected override void InitialiseSubTotalLines()
        {
            // OfType picks only lines whose runtime type is TSubtotalLine; all other lines are
            // skipped.
            foreach (var subTotalLine in Lines.OfType<TSubtotalLine>())
            {
                subTotalLine.SetLines(_lines);
            }
        }

        protected override void LinesChangingInternal(object sender, ListChangeEventArgs<TLine> e)
        {
            // The base handling runs first. After it, an added subtotal line is given the tracked
            // lines and a removed one has them set to null; other change types are ignored.
            base.LinesChangingInternal(sender, e);
            switch (e.ChangeType)
            {
                case ListChangeType.Add:
                    if (e.OriginalItem is TSubtotalLine)
                    {
                        ((TSubtotalLine)e.OriginalItem).SetLines(_lines);
                    }
                    break;
                case ListChangeType.Remove:
                    if (e.OriginalItem is TSubtotalLine)
                    {
                        ((TSubtotalLine)e.OriginalItem).SetLines(null);
                    }
                    break;
            }
        }
    }

}
