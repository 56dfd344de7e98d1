/*
 * Wraps a data property's value in a PropertyObject by checking it against six typed property
 * interfaces in order.
 */
using VALNEVIK.Huxley.API.Core;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.API {
	public static class DataPropertyExtensions {
		public static PropertyObject ToPropertyObject( this IDataPropertyBase dp ) {
			if( dp is IDataProperty<int> p ) {
				return new PropertyObject( p.Value );
			} else if( dp is IDataProperty<string> p1 ) {
				return new PropertyObject( p1.Value );
			} else if( dp is IDataProperty<bool> p2 ) {
				return new PropertyObject( p2.Value );
			} else if( dp is IDataProperty<DateTime> p3 ) {
				return new PropertyObject( p3.Value );
			} else if( dp is IDataProperty<double> p4 ) {
				return new PropertyObject( p4.Value );
			} else if( dp is IDataProperty<long> p5 ) {
				return new PropertyObject( p5.Value );
			} else {
				// Any other value type, or a null property since no type pattern matches null,
				// yields null here.
				return null;
			}
		}
	}
}
