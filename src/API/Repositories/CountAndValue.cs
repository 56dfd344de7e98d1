namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories {
	/// <summary>
	/// Represents a row result containing a count and value fields.
	/// </summary>
	public struct CountAndValue {

		/// <summary>
		/// The count of events.
		/// </summary>
		public readonly double Count;

		/// <summary>
		/// The value of the events.
		/// </summary>
		public readonly decimal Value;


		/// <summary>
		/// Creates a new instance of <see cref="CountAndValue"/>.
		/// </summary>
		/// <param name="count">The count.</param>
		/// <param name="value">The value.</param>
		public CountAndValue( double count, decimal value ) {
			// Count is a double, so callers may receive fractional or very large counts rather
			// than whole integers.
			Count = count;
			Value = value;
		}
	}
}
