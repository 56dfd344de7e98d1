/*
 * Holds a Number and Branch string pair that is compared and hashed by those two values, and
 * raises a property-change notification only when a setter changes the value.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using System;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.ValueObjects
{
  [Serializable]
  public class ABNVO: ValueObjectBase<ABNVO>, ICloneable<ISAPIABN>, ICloneable<ABNVO>, ISAPIABN
  {
    public ABNVO()
    { }

    /// <summary>
    /// Copies the backing fields directly, so the new instance raises no change notifications; a
    /// null other throws NullReferenceException.
    /// </summary>
    public ABNVO(ABNVO other)
    {
      _number = other.Number;
      _branch = other.Branch;
    }

    public string Number
    {
      get { return _number; }
      set
      {
        if (_number != value)
        {
          _number = value;
          SendObjectPropertyChanged("Number");
        }
      }
    }

    public string Branch
    {
      get { return _branch; }
      set
      {
        if (_branch != value)
        {
          _branch = value;
          SendObjectPropertyChanged("Branch");
        }
      }
    }

    private string _number;
    private string _branch;
    
    /// <summary>
    /// The explicit interface implementation forwards to the typed Clone.
    /// </summary>
    ISAPIABN ICloneable<ISAPIABN>.Clone()
    {
      return Clone();
    }

    public new ABNVO Clone()
    {
      return new ABNVO(this);
    }

    /// <summary>
    /// Uses string equality, so two nulls count as equal and comparison is case-sensitive.
    /// </summary>
    protected override bool ValueEquals(ABNVO other)
    {
      return
       Number == other.Number &&
       Branch == other.Branch;
    }

    protected override int HashCode()
    {
#pragma warning disable 1061
      var hash = new HashGenerator();
#pragma warning restore 1061

      // Hashes exactly the fields that ValueEquals compares, so equal objects get equal hashes.
      hash.Include(Number)
          .Include(Branch);

      return hash.GetHashCode();
    }
  }
}
