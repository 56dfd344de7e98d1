using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	/// <summary>
	/// Repository for user properties, which are named values held per user as int, string, bool,
	/// DateTime or float.
	/// </summary>
	public interface IUserPropertyRepository : IRepository<ISAPIUserProperty>
	{
		/// <summary>
		/// Retrieves a ISAPIUserPropertyString by its name.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		IUserProperty GetPropertyByName(IUnitOfWork uow, string name);

		/// <summary>
		/// Retrieves a ISAPIUserPropertyString by its username and id.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="userId"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		IUserProperty GetPropertyByUserAndName(IUnitOfWork uow, int userId, string name);

		/// <summary>
		/// Retrieves all ISAPIUserPropertyString by its username and id.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="userId"></param>
		/// <returns></returns>
		IEnumerable<IUserProperty> GetAllProperties(IUnitOfWork uow, int userId);

		/// <summary>
		/// Creates a new int property with the given name and value for the user.
		/// </summary>
		IUserPropertyInt GetNewUserPropertyInt(IUnitOfWork uow, string name, int userId, int value);

		/// <summary>
		/// Creates a new string property with the given name and value for the user.
		/// </summary>
		IUserPropertyString GetNewUserPropertyString(IUnitOfWork uow, string name, int userId, string value);

		/// <summary>
		/// Creates a new bool property with the given name and value for the user.
		/// </summary>
		IUserPropertyBool GetNewUserPropertyBool(IUnitOfWork uow, string name, int userId, bool value);

		/// <summary>
		/// Creates a new DateTime property with the given name and value for the user.
		/// </summary>
		IUserPropertyDateTime GetNewUserPropertyDateTime(IUnitOfWork uow, string name, int userId, DateTime value);

		/// <summary>
		/// Creates a new float property with the given name and value for the user.
		/// </summary>
		IUserPropertyFloat GetNewUserPropertyFloat(IUnitOfWork uow, string name, int userId, float value);

		/// <summary>
		/// Delete the properties by the user.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="userId"></param>
		void DeleteByUser(IUnitOfWork uow, int userId);



   }
}
