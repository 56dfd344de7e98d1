/*
 * Reads and writes company default account settings, stored as CompanyDefaultAccount rows keyed by
 * AccountIndex, which holds the integer value of a DefaultAccountSettingType. Values move between
 * these rows and DefaultAccountSetting objects by reflection: each property carrying
 * MapMemberAttribute is copied to or from the row property named by the attribute, or by the same
 * property name when the attribute's Name is empty. UpdateItem and UpdateOrInsertItem change rows
 * held by the unit of work, and a missing row is queued with InsertOnSubmit. None of these methods
 * submits the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Framework.Attributes;
using System.Reflection;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using Action = System.Action;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class DefaultAccountSettingsRepository : IDefaultAccountSettingsRepository
    {
        #region IDefaultAccountSettingsRepository Members

        public IEnumerable<IDefaultAccountSetting> GetDefaultAccounts(IUnitOfWork uow)
        {
            return CopyToCompanyFileDefaultAccountSettings(uow.GetTable<CompanyDefaultAccount>());
        }

        public IDefaultAccountSetting GetDefaultAccount(IUnitOfWork uow, DefaultAccountSettingType defaultAccountSettingType)
        {
            // The enum is turned into its integer value so the query can compare it with
            // AccountIndex.
            int settingTypeInInt = (int) defaultAccountSettingType;

            IEnumerable<CompanyDefaultAccount> result = uow.GetTable<CompanyDefaultAccount>().Where(a => a.AccountIndex == settingTypeInInt);
            // Returns null when no row exists for this type; when several rows share the index,
            // only the first mapped one is returned.
            if (!result.Any()) return null;
            return CopyToCompanyFileDefaultAccountSettings(result).First();
        }

        public bool IsDefaultAccount(IUnitOfWork uow, int accountId)
        {
            // True when any setting, of whatever type, points at this account.
            return uow.GetTable<CompanyDefaultAccount>().Any(a => a.AccountRecordId == accountId);
        }

        public IAccount GetAccount(IUnitOfWork uow, int accountSettingAccountId)
        {
            // Null when no Account has this RecordID.
            return uow.GetTable<Account>().Where(a => a.RecordID == accountSettingAccountId).FirstOrDefault();
        }

        public void UpdateItem(IUnitOfWork uow, IDefaultAccountSetting defaultAccount)
        {
            int settingTypeInInt = (int) defaultAccount.SettingType;

            // An existing row is changed in place; a missing row is left to UpdateOrInsertItem,
            // which creates and queues it.
            CompanyDefaultAccount result = uow.GetTable<CompanyDefaultAccount>().Where(a => a.AccountIndex == settingTypeInInt).FirstOrDefault();
            if (result == null)
            {
                UpdateOrInsertItem(uow, defaultAccount);
                return;
            }
            // The cast gives null for any IDefaultAccountSetting that is not a
            // DefaultAccountSetting, and CopyToDataClasses then throws when it reads SettingType.
            CopyToDataClasses(defaultAccount as DefaultAccountSetting, ref result);
        }

        /// <summary>
        /// Update an account within the default list in current startup data context.  We must
        /// also add the default account to the current data context as this method may be called 
        /// for upgrading databases.
        /// </summary>
        public void UpdateOrInsertItem(IUnitOfWork uow, IDefaultAccountSetting defaultAccount)
        {
            int settingTypeInInt = (int)defaultAccount.SettingType;

            // check to see if the settings has been set (The key may not be there if the company was created with an older version)
            CompanyDefaultAccount result = uow.GetTable<CompanyDefaultAccount>()
                .Where(a => a.AccountIndex == settingTypeInInt).FirstOrDefault();

            if (result == null)
            {
                // The new row is filled before InsertOnSubmit, so it is queued with the mapped
                // values already set.
                result = new CompanyDefaultAccount();
                CopyToDataClasses(defaultAccount as DefaultAccountSetting, ref result);
                uow.GetTable<CompanyDefaultAccount>().InsertOnSubmit(result);
            }
            else
            {
                CopyToDataClasses(defaultAccount as DefaultAccountSetting, ref result);
            }
        }

        #endregion

        public bool HasChanged(IUnitOfWork uow, IDefaultAccountSetting defaultAccount)
        {
            int settingTypeInInt = (int) defaultAccount.SettingType;
            // First throws InvalidOperationException when no row exists for this type, so the
            // setting must already be stored before this is called.
            CompanyDefaultAccount dc = uow.GetTable<CompanyDefaultAccount>().Where(a => a.AccountIndex == settingTypeInInt).First();
            // Returns false only when the stored AccountRecordId equals the setting's AccountId.
            if(dc.AccountIndex == settingTypeInInt && dc.AccountRecordId == defaultAccount.AccountId)
                return false;
            return true;
        }

        private static IEnumerable<IDefaultAccountSetting> CopyToCompanyFileDefaultAccountSettings(IEnumerable<CompanyDefaultAccount> cpp)
        {
            IList<IDefaultAccountSetting> mappedList = new List<IDefaultAccountSetting>();
            foreach (CompanyDefaultAccount dc in cpp)
            {
                IDefaultAccountSetting mapTarget = new DefaultAccountSetting();
                // The property list is read again for each row, since mapTarget is created afresh
                // inside the loop.
                PropertyInfo[] properties = mapTarget.GetType().GetProperties();
                foreach (PropertyInfo info in properties)
                {
                    var attribute = info.GetCustomAttributes(true).Where(obj => obj is MapMemberAttribute).Cast<MapMemberAttribute>().FirstOrDefault();
                    if (attribute != null)
                    {
                        string name = string.IsNullOrEmpty(attribute.Name) ? info.Name : attribute.Name;
                        // GetProperty returns null when the row has no property with the mapped
                        // name, and the following GetValue call then throws.
                        object value = dc.GetType().GetProperty(name).GetValue(dc, null);
                        info.SetValue(mapTarget, value, null);
                    }
                }
                mappedList.Add(mapTarget);
            }
            return mappedList;
        }

        private static void CopyToDataClasses(DefaultAccountSetting cdas, ref CompanyDefaultAccount cda)
        {
            //Can't set default in system accounts
            if (cdas.SettingType == DefaultAccountSettingType.SystemAccounts) return;

            PropertyInfo[] properties = cdas.GetType().GetProperties();
            foreach (PropertyInfo info in properties)
            {
                var attribute = info.GetCustomAttributes(true).Where(obj => obj is MapMemberAttribute).Cast<MapMemberAttribute>().FirstOrDefault();
                // Skips unmapped properties and the one whose attribute names ChangeCtr, so this
                // copy never overwrites the row's ChangeCtr. The test is on attribute.Name, so a
                // property named ChangeCtr whose attribute has an empty Name is still copied.
                if (attribute == null || attribute.Name == "ChangeCtr") continue;

                string name = string.IsNullOrEmpty(attribute.Name) ? info.Name : attribute.Name;
                object value = info.GetValue(cdas, null);
                // The row property is found by the mapped name, the same rule used when reading
                // rows into settings.
                cda.GetType().GetProperty(name).SetValue(cda, value, null);
            }
        }
    }
}
