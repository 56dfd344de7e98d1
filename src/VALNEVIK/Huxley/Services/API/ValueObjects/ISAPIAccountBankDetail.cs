/*
 * Account bank detail value object: IAccountBankDetail plus ICloneable over its own type.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.ValueObjects
{
    public interface ISAPIAccountBankDetail : IAccountBankDetail, ICloneable<ISAPIAccountBankDetail>
    {
    }
}
