using System;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Cryptography;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class FileProfileRepository : IFileProfileRepository
    {
        private const int FILE_KEY_LENGTH = 16;

        /// <summary>
        /// The profile holds the file's key data from its key row; a file without key data gives
        /// null. The product profile is not stored in the file and is left for the caller.
        /// </summary>
        public ISAPIFileProfile GetCompanyFileProfile(IUnitOfWork dc)
        {
            var fileData = dc.GetTable<FileData>().FirstOrDefault();
            if (fileData == null)
            {
                return null;
            }

            return new FileProfile
            {
                FileKeyData = new FileKeyData
                {
                    FileKeyId = fileData.FileId,
                    FileKey = fileData.FileNumber
                }
            };
        }
        
        public void CreateCompanyFileKeyData(IUnitOfWork dc)
        {
            // The key is created only once per file. A second call throws instead of replacing the
            // existing key.
            if (dc.GetTable<FileData>().Any())
            {
                throw new HuxleyDataException(ExceptionCodes.CompanyFileDataExistsException_Message);
            }
            // The file key is 16 random values from the cryptography helper, paired with a fresh
            // Guid as the file id.
            var fileData = new FileData
            {
                FileId = Guid.NewGuid(),
                FileNumber = 
                    CryptographyHelper.GetRandomNumbersArray(FILE_KEY_LENGTH)
            };
            dc.GetTable<FileData>().InsertOnSubmit(fileData);
            // Submitting here commits the new row at once, not with the caller's later changes.
            dc.SubmitChanges();
        }
    }
}
