/*
 * Stores, checks, changes and removes the password record of the one user given at construction,
 * reading and writing it through the repository inside a caller-supplied unit of work. Every
 * operation except CreatePassword loads the record by the user's Id through GetUserData, which
 * throws when none exists. AuthenticateUser accepts two stored formats: an MD5 hash of a composed
 * text (uppercased password, user Id, Julian date) and a salted SHA256 hash of the raw password. A
 * successful MD5 check rewrites the record as SHA256, so that user's later logins take the SHA256
 * path.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Security.UserSecurity;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Cryptography;

namespace VALNEVIK.Huxley.BusinessLayer.Security.UserSecurity
{
  public class UserSecurityManager : IUserSecurityManager
  {
    private readonly IUserDataRepository _repository;
    private readonly ISAPIUser _user;

    public UserSecurityManager(IUserDataRepository userDataRepository, ISAPIUser user)
    {
      if (userDataRepository == null) { throw new ArgumentNullException("userDataRepository"); }
      if (user == null) { throw new ArgumentNullException("user"); }

      _repository = userDataRepository;
      _user = user;
    }

    public bool AuthenticateUser(IUnitOfWork uow, string password)
    {
      var userData = GetUserData(uow);

      string tempPassword = GetPasswordText(password);

      // Legacy format: the hash is checked against the composed text, and on success the record is
      // rehashed with the raw password and saved in the same unit of work before returning true.
      if (userData.PasswordType == PasswordType.Md5)
      {
        if (!CryptographyHelper.VerifyMd5Hash(tempPassword, userData.PasswordHash)) { return false; }
        userData.PasswordType = PasswordType.SHA256;
        // Hashes the raw password rather than tempPassword, because the SHA256 branch verifies the
        // raw password.
        SetPassword(userData, password);
        _repository.Update(uow, userData);
        return true;
      }

      if (userData.PasswordType == PasswordType.SHA256)
      {
        // Unlike the MD5 branch, the password is not uppercased here, so after migration the check
        // is case-sensitive.
        return CryptographyHelper.VerifySHA256Hash(password, userData.PasswordHash, userData.PasswordSalt);
      }

      // Any PasswordType other than Md5 or SHA256 is reported with the same exception code as a
      // missing record.
      throw new HuxleyDataException(ExceptionCodes.AuthenticationUserMustChangePasswordNoPassword);
    }

    public bool ChangePassword(IUnitOfWork uow, string oldPassword, string newPassword)
    {
      // This is a public method and therefore we need to prove that old password
      // is correct by first authenticating the users identity
      if (!AuthenticateUser(uow, oldPassword)) { return false; }

      // Reloads the record through the overload, so if authentication just migrated an MD5 record,
      // that saved record is hashed again with the new password and a new salt.
      ChangePassword(uow, newPassword);

      return true;
    }

    /// <summary>
    /// Does no check of the old password and sets the type to SHA256 whatever the stored type was.
    /// </summary>
    public void ChangePassword(IUnitOfWork uow, string newPassword)
    {
      var userData = GetUserData(uow);

      SetPassword(userData, newPassword);
      userData.PasswordType = PasswordType.SHA256;

      _repository.Update(uow, userData);
    }

    public void CreatePassword(IUnitOfWork uow, string password)
    {
      // Does not look for an existing record for this user before inserting a new one.
      var userData = _repository.GetNewItem();
      userData.PasswordType = PasswordType.SHA256;
      SetPassword(userData, password);

      // Attach to the user
      if (_user.IsNew)
      {
        ((UserData)userData).User = (User)_user;
      }
      else
      {
        userData.UserId = _user.Id;
      }

      _repository.Insert(uow, userData);
    }

    public void DeletePassword(IUnitOfWork uow)
    {
      var userData = GetUserData(uow);

      _repository.Delete(uow, userData);
    }

    private ISAPIUserData GetUserData(IUnitOfWork uow)
    {
      var userData = _repository.GetByUserId(uow, _user.Id);

      if (userData == null) { throw new HuxleyDataException(ExceptionCodes.AuthenticationUserMustChangePasswordNoPassword); }

      return userData;
    }

    private static void SetPassword(ISAPIUserData userData, string newPassword)
    {
      // A fresh salt of MD5_Hash_Size bytes is drawn on each call, so saving the same password
      // twice gives different stored hashes.
      byte[] hashPartTwo = CryptographyHelper.GetRandomNumbersArray(CryptographyHelper.MD5_Hash_Size);
      userData.PasswordSalt = hashPartTwo;

      userData.PasswordHash = CryptographyHelper.GetSHA256(newPassword, hashPartTwo);
    }

    private string GetPasswordText(string password)
    {
      // The date part is UserSince when set, otherwise today's date, so for a user without
      // UserSince the composed text changes from day to day; for example "abc" with Id 42 gives
      // "ABC42" followed by the Julian date text.
      var currentDate = _user.UserSince.HasValue ? _user.UserSince.Value : DateUtility.TodayForServices();
      string passwordText = (password.ToUpper() +
                           _user.Id.ToString() +
                           (JulianDateConverter.ToJulian(currentDate)));

      return passwordText;
    }
  }
}
