namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
	using Huxley.API.Core;
    using System;

	/// <summary>
	/// Base of IAggregateFactory&lt;T&gt; that provides access to the instanciated factory Type object
	/// </summary>
	public interface IAggregateFactoryBase
    {
		/// <summary>
		/// Get an initialized occurrence of TBusObj.
		/// </summary>
		TBusObj GetNewItem<TBusObj>() where TBusObj : class, IDomainObject;

		/// <summary>
		/// Gets the type of the item.
		/// </summary>
		/// <param name="interfaceType">Type of the interface.</param>
		Type GetItemType(Type interfaceType);

		/// <summary>
		/// Gets the type of the item.
		/// </summary>
		/// <param name="interfaceType">Type of the interface.</param>
		/// <param name="throwException">if set to <c>true</c> [throw exception].</param>
		Type GetItemType(Type interfaceType, bool throwException);
    }


	/// <summary>
	/// Finds the factory for a given aggregate root type, so callers need not know concrete factory
	/// types.
	/// </summary>
	public interface IAggregateFactoryFactory
	{
		/// <summary>
		/// Gets the factory that builds aggregates of type T.
		/// </summary>
		IAggregateFactory<T> GetAggregateFactory<T>() where T : IAggregateRoot;

		/// <summary>
		/// Gets all factories.
		/// </summary>
		System.Collections.Generic.IEnumerable<IAggregateFactoryBase> GetAllFactories();
	}


	/// <summary>
	/// Descendant of IAggregateFactoryBase that provides access to the instanciated factory Type object
	/// </summary>
	/// <typeparam name="T">Type implementing <see cref="IAggregateRoot">IAggregateRoot</see></typeparam>
	public interface IAggregateFactory<T> : IAggregateFactoryBase where T : IAggregateRoot
    {
        /// <summary>
        /// Get an initialized occurrence of <see cref="T"/>.
        /// </summary>
        T GetNewItem();

        /// <summary>
        /// Duplicate an initialized occurrence of <see cref="T" />, including 
        /// ALL property values including ID, creation time etc.
        /// </summary>
        /// <param name="original">The original <see cref="T" />.</param>
        /// <returns>Initialized duplicate of current instance <see cref="T" /></returns>
        T DuplicateItem(T original);
    }
}
