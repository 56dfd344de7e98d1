using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  /// <summary>
  /// Represents a pairing of two general account for use by the API
  /// as reference points
  /// </summary>
  public class AccountPair : DomainObjectBase, IAccountPair
  {
    private int _primaryAccountId;

    /// <summary>
    /// Gets or sets the primary account id of the pairing
    /// </summary>
    public int PrimaryAccountId
    {
      get { return _primaryAccountId; }
      set
      {
        if (_primaryAccountId != value)
        {
          _primaryAccountId = value;
          SendObjectPropertyChanged(nameof(PrimaryAccountId));
        }
      }
    }

    private int _secondaryAccountId;
    /// <summary>
    /// Gets or sets the secondary account id of the pairing
    /// </summary>
    public int SecondaryAccountId
    {
      get { return _secondaryAccountId; }
      set
      {
        if (_secondaryAccountId != value)
        {
          _secondaryAccountId = value;
          SendObjectPropertyChanged(nameof(SecondaryAccountId));
        }
      }
    }

    /// <summary>
    /// Compares two entities for content based equality
    /// </summary>
    /// <param name="other">Entity to compare against</param>
    /// <returns>True if entities are equal</returns>
    protected override bool ObjectEquals(DomainObjectBase other)
    {
      // The cast throws when other is not an AccountPair, so this relies on the base class only
      // comparing objects of the same type.
      var te = (AccountPair) other;
      // Order matters: a pair of accounts (5, 9) is not equal to the pair (9, 5).
      return PrimaryAccountId == te.PrimaryAccountId && SecondaryAccountId == te.SecondaryAccountId;
    }

    /// <summary>
    /// Returns a content based hash code for the entity
    /// </summary>
    /// <returns>Content hash code</returns>
    protected override int HashCode()
    {
      // The hash covers the same fields as ObjectEquals, so pairs that are equal hash the same;
      // change both methods together.
      HashGenerator hashGenrator = new HashGenerator();
      hashGenrator.Include(PrimaryAccountId);
      hashGenrator.Include(SecondaryAccountId);
      return hashGenrator.GetHashCode();
    }
  }
}
