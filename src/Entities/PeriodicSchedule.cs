/*
 * Represents a repeating schedule stored through the Schedule base, adding frequency, start, end,
 * last-due and repetition-count columns. Setters use the same skip-if-unchanged, PropertyChanging,
 * store, PropertyChanged, change-detection sequence, and the date setters first pass
 * CheckSqlDateRange. The Repeat overloads switch among count, end-date and open-ended repetition
 * while clearing the fields the chosen mode does not use. Explicit interface members map the
 * stored short and int columns to enum values. Clone and the copy constructor build a fresh
 * instance whose type is set by the default constructor before Copy runs.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.Services.API.Entities;
using System.ComponentModel.DataAnnotations;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class PeriodicSchedule : Schedule, ISAPIPeriodicSchedule
	{
		private short _Frequency;
		private DateTime? _LastDue;
		private DateTime _StartDate;
		private DateTime? _EndDate;
		private int _Recurrence;
		private int? _Times;
		private int? _RemainingTimes;
		private DateTime? _StartDate2;

		public PeriodicSchedule() : base()
		{
			this._Type = (int)ScheduleType.PeriodicSchedule; //Note:Type assigned directly to avoid ForceDetectAction
		}

		public PeriodicSchedule(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		[MappedAttribute]
		[Column("Frequency")]
		public short Frequency
		{
			get { return _Frequency; }
			set
			{
				if (_Frequency != value)
				{
					SendPropertyChanging();
					_Frequency = value;
					SendPropertyChanged("Frequency");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("LastDue", TypeName = "datetime")]
		public DateTime? LastDue
		{
			get { return _LastDue; }
			set
			{
				if (_LastDue != value)
				{
					if (value.HasValue)
					{
						CheckSqlDateRange(value.Value);
					}
					SendPropertyChanging();
					_LastDue = value;
					SendPropertyChanged("LastDue");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("StartDate", TypeName = "datetime")]
		public DateTime StartDate
		{
			get { return _StartDate; }
			set
			{
				if (_StartDate != value)
				{
					// StartDate is not nullable, so every change is checked. The field's initial
					// default is never checked, because setting it to that same value is skipped.
					CheckSqlDateRange(value);
					SendPropertyChanging();
					_StartDate = value;
					SendPropertyChanged("StartDate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("EndDate", TypeName = "datetime")]
		public DateTime? EndDate
		{
			get { return _EndDate; }
			set
			{
				if (_EndDate != value)
				{
					if (value.HasValue)
					{
						CheckSqlDateRange(value.Value);
					}
					SendPropertyChanging();
					_EndDate = value;
					SendPropertyChanged("EndDate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("Recurrence")]
		public int Recurrence
		{
			get { return _Recurrence; }
			set
			{
				if (_Recurrence != value)
				{
					SendPropertyChanging();
					_Recurrence = value;
					SendPropertyChanged("Recurrence");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("Times")]
		public int? Times
		{
			get { return _Times; }
			set
			{
				if (_Times != value)
				{
					SendPropertyChanging();
					_Times = value;
					SendPropertyChanged("Times");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("RemainingTimes")]
		public int? RemainingTimes
		{
			get { return _RemainingTimes; }
			set
			{
				if (_RemainingTimes != value)
				{
					SendPropertyChanging();
					_RemainingTimes = value;
					SendPropertyChanged("RemainingTimes");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("StartDate2", TypeName = "datetime")]
		public DateTime? StartDate2
		{
			get { return _StartDate2; }
			set
			{
				if (_StartDate2 != value)
				{
					if (value.HasValue)
					{
						CheckSqlDateRange(value.Value);
					}
					SendPropertyChanging();
					_StartDate2 = value;
					SendPropertyChanged("StartDate2");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private static void CheckSqlDateRange(DateTime value)
		{
			// The SqlDateTime bounds are narrower than DateTime's, so a value such as
			// default(DateTime) is rejected. A value inside the bounds is stored as given.
			if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
			{
				throw new HuxleyDataException((ExceptionCodes)SystemExceptionCodes.ERR_INSERT, "Invalid Date", new object[] { value });
			}
		}

		#region Base Overrides
        /// <summary>
        /// Setting this moves StartDate along with NextDue, so StartDate also passes the SQL range
        /// check. Reschedule, by contrast, writes NextDue without touching StartDate.
        /// </summary>
        [MapPropertyFrom("NextDue")]
		public override DateTime NextDueDate
		{
			get { return NextDue; }
			set
			{
				if (value != NextDue)
				{
					base.NextDue = value;
					this.StartDate = NextDue;
				}
			}
        }
        /// <summary>
        /// The stored short is cast to and from the enum without validation, so an undefined number
        /// reads back as an unnamed enum value.
        /// </summary>
        ScheduleFrequency IPeriodicSchedule.Frequency
		{
            get { return (ScheduleFrequency)Frequency; }
            set { Frequency = (short)value; }
		}
        /// <summary>
        /// This is an alias of LastDue, so it shares LastDue's range check and change events.
        /// </summary>
        [MapPropertyFrom("LastDue")]
		public DateTime? LastPosted
		{
			get { return LastDue; }
			set
			{
				LastDue = value;
			}
        }
        RepetitionType IPeriodicSchedule.Recurrence
		{
            get { return (RepetitionType)Recurrence; }
            set { Recurrence = (int)value; }
		}
		#endregion

		/// <summary>
		/// Holds both periodic type values: the one the default constructor assigns and the V2
		/// variant.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> PeriodicSchedule_TypeIds = new List<int>()
		{
			(int)ScheduleType.PeriodicSchedule,
			(int)ScheduleType.PeriodicSchedule_V2
		};

		#region APIProperties

		/// <summary>
		/// In count mode, EndDate is cleared and RemainingTimes starts equal to Times; for example,
		/// Repeat(5) gives Times 5 and RemainingTimes 5. Each assignment raises events only if its
		/// value actually changes.
		/// </summary>
		public void Repeat(int times)
		{
			Recurrence = (int)RepetitionType.Times;
			EndDate = default(DateTime?);
			Times = times;
			RemainingTimes = times;
		}

		/// <summary>
		/// Until mode clears both counters, and the end date goes through the SQL range check.
		/// </summary>
		public void Repeat(DateTime endDate)
		{
			Recurrence = (int)RepetitionType.Until;
			EndDate = endDate;
			Times = default(int?);
			RemainingTimes = default(int?);
		}

		/// <summary>
		/// Forever mode clears the end date and both counters, leaving only the Recurrence value to
		/// describe the repetition.
		/// </summary>
		public void Repeat()
		{
			Recurrence = (int)RepetitionType.Forever;
			EndDate = default(DateTime?);
			Times = default(int?);
			RemainingTimes = default(int?);

		}

		public void Reschedule(DateTime nextDue)
		{
			this.NextDue = nextDue;
		}

		/// <summary>
		/// LastDue goes through its range-checked setter, while NextDue is set through the base
		/// member.
		/// </summary>
		public void Reschedule(DateTime nextDue, DateTime lastPosted)
		{
			this.NextDue = nextDue;
			this.LastDue = lastPosted;
        }

        #endregion

        public ISAPIPeriodicSchedule Clone()
        {
            return new PeriodicSchedule(this);
        }

        /// <summary>
        /// this() runs first, so the schedule type is set before Copy fills values from other.
        /// </summary>
        public PeriodicSchedule(PeriodicSchedule other)
            : this()
        {
            Copy(other);
        }
	}
}
