/*
 * Supplies the ISAPIComment factory on the generic base. Its static constructor registers IComment
 * against the business-layer Comment entity once, before the class is first used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CommentFactory : AggregateFactory<ISAPIComment, VALNEVIK.Huxley.BusinessLayer.Entities.Comment>, ICommentFactory
	{
		public CommentFactory(IProductProfile profile) : base(profile) {}

		static CommentFactory()
		{
			RegisterType(typeof (IComment), typeof (VALNEVIK.Huxley.BusinessLayer.Entities.Comment));
		}
	}
}
