/*
 * Holds which account is the default for a setting type and raises ObjectPropertyChanged when
 * either value changes. Incoming property-changed notifications are renamed before being
 * re-raised. A name is resolved through the MapPropertyTo attribute on that property, else through
 * any property whose MapPropertyFrom attribute names it, else kept as is. The answer is cached per
 * instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Framework.Attributes;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    [Serializable]
    public class DefaultAccountSetting : IDefaultAccountSetting, INotifyObjectPropertyChanged, IRowVersion
    {
        private int?            _accountId;
        private DefaultAccountSettingType _settingType;

        /// <summary>
        /// Keeps subscribers out of the serialized object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler ObjectPropertyChanged;

        [MapMemberAttribute("AccountIndex")]
        public DefaultAccountSettingType SettingType
        {
            get
            {
                return _settingType;
            }

            set
            {
                // The event fires whenever the incoming value differs from the current one; a
                // value outside the enum's defined members is stored as the enum's default
                // instead.
                if (_settingType != value)
                {
                    _settingType = Enum.IsDefined(typeof(DefaultAccountSettingType), value) ?
                                value : default(DefaultAccountSettingType);
                    ObjectPropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SettingType"));
                }
            }
        }

        [MapMemberAttribute("AccountRecordId")]
        public int? AccountId
        {
            get
            {
                return _accountId;
            }

            set
            {
                if (_accountId != value)
                {
                    _accountId = value;
                    ObjectPropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AccountId"));
                }
            }
        }

        [MapMemberAttribute("ChangeCtr")]
        public byte[] ChangeCtr { get; set; }

        public ulong RowVersion => ChangeCtr.ToUlong();

        protected void OnPropertyChangedEvent(object sender, PropertyChangedEventArgs args)
        {
            // Re-raises with this object as sender under the mapped name, not the original sender
            // or name.
            string propertyName = GetMappedPropertyName(args.PropertyName);
            ObjectPropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private readonly Dictionary<string, string> _mappedPropertyNames = new Dictionary<string, string>();

        /// <summary>
        /// Checks the cache first. On a miss it stores the resolved name, or the original when no
        /// attribute maps it, so reflection runs once per name per instance.
        /// </summary>
        private string GetMappedPropertyName(string name)
        {
            var result = GetPropertyMapping(name);

            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            result = GetMappedNameFromAttribute(name);

            if (string.IsNullOrEmpty(result))
            {
                result = name;
            }

            AddPropertyMapping(name, result);

            return result;
        }

        private string GetMappedNameFromAttribute(string name)
        {
            string mappedPropertyName = GetMapPropertyToAttribute(name);
            if (!string.IsNullOrEmpty(mappedPropertyName))
            {
                return mappedPropertyName;
            }

            mappedPropertyName = GetMapPropertyFromAttribute(name);
            return mappedPropertyName;
        }

        private string GetMapPropertyToAttribute(string name)
        {
            PropertyInfo propertyInfo = GetType().GetProperty(name);
            if (propertyInfo == null)
            {
                // A name that isn't a public property of the runtime type fails here, before the
                // MapPropertyFrom search is tried.
                throw new HuxleyApplicationException(ExceptionCodes.ParameterNotFound, "Property doesn't exist.", name);
            }

            // Matches the attribute type exactly, so attributes derived from
            // MapPropertyToAttribute are not picked up.
            if (propertyInfo.GetCustomAttributes(false)
                .Where(a => a.GetType() == typeof(MapPropertyToAttribute))
                .Select(a => a as MapPropertyToAttribute)
                .FirstOrDefault() is MapPropertyToAttribute propertyToAttribute)
            {
                return propertyToAttribute.PropertyName;
            }

            return null;
        }

        private string GetMapPropertyFromAttribute(string name)
        {
            // Searches the other way: the first property whose MapPropertyFrom attribute names the
            // given property supplies the result.
            PropertyInfo propertyInfo = GetType()
                .GetAllProperties()
                .Where(p => p.GetCustomAttributes(typeof(MapPropertyFromAttribute), false)
                    .Where(a => ((MapPropertyFromAttribute)a).PropertyName == name)
                    .Any())
                .FirstOrDefault();

            if (propertyInfo != null)
            {
                return GetPropertyShortName(propertyInfo.Name);
            }

            return null;
        }

        private static string GetPropertyShortName(string propertyName)
        {
            var name = propertyName;
            var index = name.LastIndexOf(".");   // if there's an object path, take the last component
            // Index 0 is excluded, so a name starting with a dot comes back unchanged;
            // "Owner.AccountId" becomes "AccountId".
            if (index > 0)
            {
                name = name.Remove(0, index + 1);
            }

            return name;
        }

        protected void AddPropertyMapping(string fromName, string toName)
        {
            // Dictionary.Add throws on a name already present; GetMappedPropertyName only calls
            // this after a cache miss.
            _mappedPropertyNames.Add(fromName, toName);
        }

        protected string GetPropertyMapping(string name)
        {
            // A missing name yields null; a null name throws from the dictionary.
            _mappedPropertyNames.TryGetValue(name, out string result);

            return result;
        }
    }
}
