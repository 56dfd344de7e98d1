/*
 * Holds a pair of card ids. Each setter raises a property-changed notice only when the value
 * really changes. Equality and hashing both use exactly these two ids.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class CardPair : DomainObjectBase, ICardPair
	{
		private int _primaryCardId;
		private int _secondaryCardId;

		public int PrimaryCardId
		{
			get => _primaryCardId;
			set
			{
				if (_primaryCardId != value)
				{
					_primaryCardId = value;
					SendObjectPropertyChanged("PrimaryCardId");
				}
			}
		}

		public int SecondaryCardId
		{
			get => _secondaryCardId;
			set
			{
				if (_secondaryCardId != value)
				{
					_secondaryCardId = value;
					SendObjectPropertyChanged("SecondaryCardId");
				}
			}
		}

		/// <summary>
		/// Pairs are equal only when both ids match position by position, so (1,2) and (2,1)
		/// differ. The cast throws if other is not a CardPair.
		/// </summary>
		protected override bool ObjectEquals(DomainObjectBase other)
		{
			CardPair cardPair = (CardPair)other;
			if (PrimaryCardId == cardPair.PrimaryCardId)
			{
				return SecondaryCardId == cardPair.SecondaryCardId;
			}
			return false;
		}

		protected override int HashCode()
		{
			HashGenerator hashGenerator = new HashGenerator();
			hashGenerator.Include(PrimaryCardId);
			hashGenerator.Include(SecondaryCardId);
			return hashGenerator.GetHashCode();
		}
	}
}
