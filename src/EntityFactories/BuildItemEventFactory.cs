/*
 * Creates build item events and their lines, and copies an event together with its lines. The
 * static constructor registers the line and event interfaces against their concrete classes.
 * DuplicateItem lets the base factory copy the event itself, then builds a new line object for
 * each source line and adds it to the copy.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;

using VALNEVIK.Huxley.API.Configuration;

using IBuildItemEvent = VALNEVIK.Huxley.API.Entities.IBuildItemEvent;


namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class BuildItemEventFactory : AggregateFactory<ISAPIBuildItemEvent, BuildItemEvent>,
        IBuildItemEventFactory
    {
        static BuildItemEventFactory()
        {
            RegisterType(typeof(IBuildItemEventLine), typeof(BuildItemEventLine));
            RegisterType(typeof(IBuildItemEvent), typeof(BuildItemEvent));
        }
        public BuildItemEventFactory(IProductProfile profile)
            : base(profile)
        {

        }

        #region IBuildItemEventFactory Members

        public ISAPIBuildItemEventLine GetNewBuildItemEventLine()
        {
            return new BuildItemEventLine();
        }
        #endregion

        /// <summary>
        /// Each source line gets its own new line object, so the duplicate's lines are distinct
        /// objects from the original's; an event with three lines yields three new lines in the
        /// copy.
        /// </summary>
        public override ISAPIBuildItemEvent DuplicateItem(ISAPIBuildItemEvent other)
        {

            var duplicateItem = base.DuplicateItem(other);
            foreach (var buildItemEventLine in other.Lines)
            {
                IBuildItemEventLine duplicateline = GetNewBuildItemEventLine();
                // Field values are copied from the source line onto the fresh line before that
                // line joins the duplicate.
                LinqEntityCopier.CopyValueTypes(duplicateline, buildItemEventLine);
                duplicateItem.Lines.Add(duplicateline);
            }
            return duplicateItem;

        }

    }
}
