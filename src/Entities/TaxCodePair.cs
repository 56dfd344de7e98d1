using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  /// <summary>
  /// Represents a pairing of two tax codes for use by the API
  /// as reference points
  /// </summary>
  public class TaxCodePair : DomainObjectBase, ITaxCodePair
  {
    private int _primaryTaxCodeId;

    /// <summary>
    /// Gets or sets the primary tax code id of the pairing
    /// </summary>
    public int PrimaryTaxCodeId
    {
      get { return _primaryTaxCodeId; }
      set
      {
        if (_primaryTaxCodeId != value)
        {
          _primaryTaxCodeId = value;
          SendObjectPropertyChanged(nameof(PrimaryTaxCodeId));
        }
      }
    }

    private int _secondaryTaxCodeId;

    /// <summary>
    /// Gets or sets the secondary tax code id of the pairing
    /// </summary>
    public int SecondaryTaxCodeId
    {
      get { return _secondaryTaxCodeId; }
      set
      {
        if (_secondaryTaxCodeId != value)
        {
          _secondaryTaxCodeId = value;
          SendObjectPropertyChanged(nameof(SecondaryTaxCodeId));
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
      // The cast throws when other is not a TaxCodePair, so this relies on the base class only
      // comparing objects of the same type.
      var te = (TaxCodePair)other;
      // Order matters: a pair (1, 2) is not equal to the pair (2, 1).
      return PrimaryTaxCodeId == te.PrimaryTaxCodeId && SecondaryTaxCodeId == te.SecondaryTaxCodeId;
    }

    /// <summary>
    /// Returns a content based hash code for the entity
    /// </summary>
    /// <returns>Content hash code</returns>
    protected override int HashCode()
    {
      // The hash covers the same two fields as ObjectEquals, so pairs that are equal always hash
      // the same; keep both methods in step when adding fields.
      var hashGenrator = new HashGenerator();
      hashGenrator.Include(PrimaryTaxCodeId);
      hashGenrator.Include(SecondaryTaxCodeId);
      return hashGenrator.GetHashCode();
    }
  }
}
