/*
 * Validation contract with one settable DocumentActionIntended value of type DocumentAction.
 */
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Services.API.Validation
{
    public interface IShipping
    {
        DocumentAction DocumentActionIntended { get; set; }
    }
}
