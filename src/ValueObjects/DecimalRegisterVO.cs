/*
 * Holds a month Id with activity and adjustment decimals, exposed through IDecimalRegister as
 * mutable amount wrappers that read and write the private fields through lambdas. The wrappers are
 * not serialized, so SetupLambdas rebuilds them after every constructor and after deserialization.
 * Equality and hashing use both amounts and the month Id.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.ValueObjects
{
  [Serializable]
  public class DecimalRegisterVO : ValueObjectBase<DecimalRegisterVO>, ICloneable<DecimalRegisterVO>, ISAPIDecimalRegister, IDecimalRegister
  {
    /// <summary>
    /// Copies the raw values and builds new wrappers bound to this instance, so changes to the copy
    /// never reach the source.
    /// </summary>
    public DecimalRegisterVO(DecimalRegisterVO other)
    {
      _monthId = other._monthId;
      _activity = other._activity;
      _adjustment = other._adjustment;
      SetupLambdas();
    }

    /// <summary>
    /// Without a month, the month Id is -1.
    /// </summary>
    public DecimalRegisterVO(decimal activity, decimal adjustment) : this(-1, activity, adjustment)
    {
    }

    public DecimalRegisterVO(int monthId, decimal activity, decimal adjustment)
    {
      _monthId = monthId;
      _activity = activity;
      _adjustment = adjustment;
      SetupLambdas();
    }

    #region OnDeserializing

    /// <summary>
    /// The runtime calls this after restoring the fields; without it both wrapper fields would stay
    /// null after deserialization.
    /// </summary>
    [System.Runtime.Serialization.OnDeserialized]
    private void SetupLambdas(System.Runtime.Serialization.StreamingContext context)
    {
      SetupLambdas();
    }

    private void SetupLambdas()
    {
      // The closures capture this instance, so writes through a wrapper land in the decimal fields
      // that serialization stores.
      _activityAmount =
        MutableAmountFactory.CreateMutableAmount(() => _activity, _v=> _activity=_v);

      _adjustmentAmount =
        MutableAmountFactory.CreateMutableAmount(() => _adjustment, _v => _adjustment = _v);
    }

    #endregion

    protected override int HashCode()
    {
      var hash = new HashGenerator();
      hash.Include(_adjustmentAmount.Value)
        .Include(_activityAmount.Value)
        .Include(_monthId);

      return hash.GetHashCode();
    }

    protected override bool ValueEquals(DecimalRegisterVO other)
    {
      return _activityAmount.Value == other._activityAmount.Value &&
          _adjustmentAmount.Value == other._adjustmentAmount.Value &&
              _monthId == other._monthId;
    }

    public DecimalRegisterVO Clone()
    {
      return new DecimalRegisterVO(this);
    }

    public void AddActivity(decimal amount)
    {
      // Goes through the wrapper into _activity; for example, activity 10 plus AddActivity(2.5)
      // leaves 12.5.
      _activityAmount.Value += amount;
    }

    public int MonthId { get { return _monthId; } }

    [NonSerialized] IMutableAmount _activityAmount;
    IMutableAmount IDecimalRegister.Activity
    {
      get { return _activityAmount; }
    }

    [NonSerialized]
    IMutableAmount _adjustmentAmount;
    IMutableAmount IDecimalRegister.Adjustment
    {
      get { return _adjustmentAmount; }
    }
    decimal _activity;
    decimal _adjustment;
    private readonly int _monthId;

    /// <summary>
    /// Returns a new amount over a local total, for example activity 10 and adjustment -3 give 7;
    /// setting its value changes only that local total and not the register.
    /// </summary>
    IAmount IDecimalRegister.Value
    {
      get
      {
        decimal valueAmount = _activityAmount.Value + _adjustmentAmount.Value;
        return new MutableAmount((() => valueAmount), _v => { valueAmount = _v; });
      }
    }
  }
}
