using System;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// File date and identifier.
    /// </summary>
    /// <since>2017.R1</since>
    public class FileProfile : ISAPIFileProfile
    {
        /// <summary>
        /// The file identifier.
        /// </summary>
        /// 
        public ISAPIFileKeyData FileKeyData { get; set; }

        /// <summary>
        /// The product profile.
        /// </summary>
        public IProductProfile ProductProfile { get; set; }

        /// <summary>
        /// The file feature set mask.
        /// </summary>
        public int FeatureSetMask { get; set; }
    }

    /// <summary>
    /// File date and identifier.
    /// </summary>
    /// <since>2017.R1</since>
    public class FileKeyData : ISAPIFileKeyData
    {
        /// <summary>
        /// Gets or sets the file key identifier.
        /// </summary>
        /// <value>
        /// The file key identifier.
        /// </value>
        public Guid FileKeyId { get; set; }

        /// <summary>
        /// Gets or sets the file key.
        /// </summary>
        /// <value>
        /// The file key.
        /// </value>
        public byte[] FileKey { get; set; }


        /// <summary>
        /// Gets the file key string.
        /// </summary>
        /// <value>
        /// The file key string.
        /// </value>
		public string FileKeyStr => Convert.ToBase64String(FileKey);

        /// <summary>
        /// Gets or sets the file creation date.
        /// </summary>
        /// <value>
        /// The file creation date.
        /// </value>
        public DateTime FileCreationDate { get; set; }
    }
}
