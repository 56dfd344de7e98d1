/*
 * Declares creation of user properties, with one builder per value type. Each builder takes a
 * property name, the owning user's id and the value.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using System;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.Services.API.Entities;
    
    
    public interface IUserPropertyFactory : IAggregateFactory<ISAPIUserProperty>, IAggregateFactoryBase {
        
        /// <summary>
        /// Int, string, bool, DateTime and float values each have their own method and return type,
        /// rather than sharing one untyped builder.
        /// </summary>
        IUserPropertyInt GetNewUserPropertyInt(string name, int userId, int value);
        
        IUserPropertyString GetNewUserPropertyString(string name, int userId, string value);
        
        IUserPropertyBool GetNewUserPropertyBool(string name, int userId, bool value);
        
        IUserPropertyDateTime GetNewUserPropertyDateTime(string name, int userId, DateTime value);
        
        IUserPropertyFloat GetNewUserPropertyFloat(string name, int userId, float value);
    }
}
