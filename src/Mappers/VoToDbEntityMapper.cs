/*
 * Declares how a value object and its database entity are converted: build either one from the
 * other, or copy a value object's state onto an existing entity.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.Mappers
{
    public abstract class VoToDbEntityMapper<TIVo, TVo, TDbEntity> where TVo : TIVo
    {
        public abstract TIVo CreateValueObject(TDbEntity dataEntity);
        public abstract TDbEntity CreateDataEntity(TIVo valueObject);
        public abstract void TransformValueObjectToDataEntity(TIVo valueObject, TDbEntity dataEntity);
    }
}
