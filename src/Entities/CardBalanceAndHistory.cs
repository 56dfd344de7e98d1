/*
 * Adds the contract members on top of the generated entity. Id maps to RecordID. Three IAmount
 * wrappers are built lazily over the local balance fields, and a rounded average of days to pay is
 * derived from the two history counters. Clone copies the entity through the base class
 * CopyEntity. Each wrapper gets a delegate that reads its property when invoked. The wrappers are
 * not serialized and are rebuilt after deserialization.
 */
using System;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public partial class CardBalanceAndHistory : BusinessObject, IBusinessEntity
	{
		#region Contract Members

		/// <summary>
		/// Each wrapper field stays null until its property is first read. Because they are
		/// NonSerialized, OnDeserialized rebuilds them after a copy is deserialized.
		/// </summary>
		[NonSerialized]
		private IAmount _currentBalanceAmount;
		[NonSerialized]
		private IAmount _highestBalanceAmount;
		[NonSerialized]
		private IAmount _highestTransactionAmount;

		public override int Id
		{
			get { return RecordID; }
		}

		public IAmount CurrentBalanceValue
		{
			get   { InitialiseCurrentBalance(); 				return _currentBalanceAmount;	}
		}

		private void InitialiseCurrentBalance()
		{
			if( _currentBalanceAmount == null )
			{
				_currentBalanceAmount = new VALNEVIK.Huxley.BusinessLayer.Utilities.Amount( () => { return CurrentBalance; } );
			}
		}

		public IAmount HighestBalance
		{
			get	{	InitialiseHighestBalance(); return _highestBalanceAmount; }
		}

		private void InitialiseHighestBalance()
		{
			if( _highestBalanceAmount == null )
			{
				_highestBalanceAmount = new VALNEVIK.Huxley.BusinessLayer.Utilities.Amount( () => { return HistoryHighestBalance; } );
			}
		}

		public IAmount HighestTransactionAmount
		{
			get	{	InitialiseHighestTransactionAmount(); return _highestTransactionAmount; }
		}

		private void InitialiseHighestTransactionAmount()
		{
			if( _highestTransactionAmount == null )
			{
				_highestTransactionAmount = new VALNEVIK.Huxley.BusinessLayer.Utilities.Amount( () => { return HistoryHighestTransactionAmount; }  );
			}
		}

		/// <summary>
		/// Runs after deserialization and builds all three wrappers at once, so none of them is
		/// left null.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized( StreamingContext streamingContext )
		{
			InitialiseCurrentBalance();
			InitialiseHighestBalance();
			InitialiseHighestTransactionAmount();
		}

		public int AverageDaysToPay
		{
			get
			{
				decimal averageDaysToPay = 0;
				if (HistoryTotalNumberPaid > 0)
				{
					// Integer days are divided by a decimal count and rounded half away from zero:
					// 25 days over 10 payments is 2.5, which gives 3. With no payments the result
					// stays 0 instead of dividing by zero.
					averageDaysToPay = Math.Round((HistoryTotalDaysToPay / (decimal)HistoryTotalNumberPaid), 0, MidpointRounding.AwayFromZero);
				}
				return Convert.ToInt32(averageDaysToPay);
			}
		}

		#endregion
		#region Clone

		protected CardBalanceAndHistory(CardBalanceAndHistory source) : this()
		{
			this.Copy(source);
		}

		protected void Copy(CardBalanceAndHistory other)
		{
			CopyEntity(other);
		}

		/// <summary>
		/// The copy constructor runs this() first, so the new object has its own PropertyChanged
		/// hookup before CopyEntity fills it.
		/// </summary>
		public Huxley.Services.API.Entities.ISAPICardBalanceAndHistory Clone()
		{
			return new CardBalanceAndHistory(this);
		}

		#endregion
	}
}
