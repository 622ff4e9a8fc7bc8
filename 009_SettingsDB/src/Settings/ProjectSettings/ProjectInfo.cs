/*
 * Stores a project's name, description, approval flag, update-question choice and three thumbnail
 * sizes, mapped to the ProjectInfo table. The thumbnails live as Base64 strings, which are the
 * mapped columns. The matching Bitmap properties decode those strings on first read and encode
 * them on write, so the strings stay the stored form. The row constructor fills every DataName
 * property by reflection. The other constructor sets values directly and goes through the bitmap
 * setters, so the strings are produced at once.
 */
using System;
using SettingsDB.Attributes;
using SettingsDB.Enums;
using System.Data;
using SettingsDB.Helpers;
using System.Reflection;
using System.Linq;
using System.Drawing;

namespace SettingsDB.Settings.ProjectSettings
{
    [TableName("ProjectInfo")]
    public class ProjectInfo : BaseSettings
    {
        [DataName("ProjectName")]
        public string ProjectName { get; private set; }

        [DataName("Thumbnail56")]
        public string Thumbnail56 { get; private set; }

        public Bitmap ThumbnailBitmap56
        {
            // Decodes once and caches; the bitmap read back matches the bitmap stored.
            get
            {
                // A null string returns null and caches nothing.
                if (Thumbnail56 != null && _ThumbnailBitmap56 == null)
                {
                    _ThumbnailBitmap56 = BitmapHelper.Base64ToBitmap(Thumbnail56);
                }
                return _ThumbnailBitmap56;
            }
            set
            {
                // Assigning null clears only the cached bitmap. Thumbnail56 keeps its old string,
                // so the next read decodes that string again.
                _ThumbnailBitmap56 = value;
                if (_ThumbnailBitmap56 != null)
                {
                    Thumbnail56 = BitmapHelper.BitmapToBase64(_ThumbnailBitmap56);
                }

            }
        }
        private Bitmap _ThumbnailBitmap56;

        [DataName("Thumbnail80")]
        public string Thumbnail80 { get; private set; }

        public Bitmap ThumbnailBitmap80
        {
            // Same lazy decode as the 56 size.
            get
            {
                if (Thumbnail80 != null && _ThumbnailBitmap80 == null)
                {
                    _ThumbnailBitmap80 = BitmapHelper.Base64ToBitmap(Thumbnail80);
                }
                return _ThumbnailBitmap80;
            }
            set
            {
                // As with the 56 size, assigning null leaves Thumbnail80 unchanged.
                _ThumbnailBitmap80 = value;
                if (_ThumbnailBitmap80 != null)
                {
                    Thumbnail80 = BitmapHelper.BitmapToBase64(_ThumbnailBitmap80);
                }

            }
        }
        private Bitmap _ThumbnailBitmap80;

        [DataName("Thumbnail256")]
        public string Thumbnail256 { get; private set; }

        public Bitmap ThumbnailBitmap256
        {
            // Same lazy decode as the 56 size.
            get
            {
                if (Thumbnail256 != null && _ThumbnailBitmap256 == null)
                {
                    _ThumbnailBitmap256 = BitmapHelper.Base64ToBitmap(Thumbnail256);
                }
                return _ThumbnailBitmap256;
            }
            set
            {
                // As with the 56 size, assigning null leaves Thumbnail256 unchanged.
                _ThumbnailBitmap256 = value;
                if (_ThumbnailBitmap256 != null)
                {
                    Thumbnail256 = BitmapHelper.BitmapToBase64(_ThumbnailBitmap256);
                }

            }
        }
        private Bitmap _ThumbnailBitmap256;

        [DataName("Description")]
        public string Description { get; private set; }

        [DataName("IsBelmetoApproved")]
        public bool IsBelmetoApproved { get; private set; }

        [DataName("UpdateSettingFromNewAP")]
        public RepeatQuestion UpdateSettingFromNewAP { get; private set; }

        /// <summary>
        /// Lets outside code change this value, because the property's setter is private.
        /// </summary>
        public void SetUpdateSettingFromNewAP(RepeatQuestion repeatQuestion)
        {
            UpdateSettingFromNewAP = repeatQuestion;
        }

        /// <summary>
        /// Does not hand the row to the base class. It fills each public property marked with
        /// DataName itself.
        /// </summary>
        public ProjectInfo(DataRow row)
        {
            var props = GetType().GetProperties().Where(x => x.GetCustomAttributes(typeof(DataNameAttribute), true).Any()).ToList();
            foreach (var prop in props)
            {
                var dataName = ((DataNameAttribute)prop.GetCustomAttribute(typeof(DataNameAttribute)))?.Value;
                // This is the fallback when the row lacks the column. Value types get their
                // default, so a missing IsBelmetoApproved column gives false; reference types such
                // as strings get null.
                object value = prop.PropertyType.IsValueType ? Activator.CreateInstance(prop.PropertyType) : null;

                if (row.Table.Columns.Contains(dataName))
                {
                    value = row[dataName];
                }
                // Either the row value or the fallback above goes to the helper, which assigns it
                // to the property.
                PropertyParserHelper.SetValue(prop, this, value, null);
            }
        }


        /// <summary>
        /// Each non-null bitmap is Base64-encoded right away by its setter, and a null one leaves
        /// its string null. IsBelmetoApproved is not set here and stays false.
        /// </summary>
        public ProjectInfo(Guid Guid,
                           Bitmap thumbnail56, Bitmap thumbnail80, Bitmap thumbnail256,
                           string projectName,
                           string description, RepeatQuestion updateSettingFromNewAP)
        {
            GUID = Guid;
            ThumbnailBitmap56 = thumbnail56;
            ProjectName = projectName;
            ThumbnailBitmap80 = thumbnail80;
            UpdateSettingFromNewAP = updateSettingFromNewAP;
            Description = description;
            ThumbnailBitmap256 = thumbnail256;
        }

    }
}
