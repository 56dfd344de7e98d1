
/*
 * Empty abstract base whose only rule is that TIVo must derive from TVo.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public abstract class ValueObjectFacet<TIVo, TVo, TDbEntity> where TIVo : TVo
    {
    }
}
