/*
 * Stores one logon rule as a serializable record of plain properties, each reading and writing its
 * own backing field with no validation or defaults beyond the language's. Checks and meaning are
 * left to whatever code fills and reads it.
 */
using System;

namespace Jalterel.Plugin.LogonRestrict.Common
{
    /// <summary>
    /// Serializers that honour this attribute store the private fields, so renaming a field changes
    /// the serialized shape.
    /// </summary>
    [Serializable]
    public class LogonRegular
    {
        string id;
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Defaults to false, and nothing here ties it to IsEnabled, so both flags can hold any
        /// combination.
        /// </summary>
        bool isForbidden;
        public bool IsForbidden
        {
            get { return isForbidden; }
            set { isForbidden = value; }
        }

        string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        string logonRegularValue;
        public string LogonRegularValue
        {
            get { return logonRegularValue; }
            set { logonRegularValue = value; }
        }

        /// <summary>
        /// Kept as raw text: nothing here parses it or checks that FromTime comes before ToTime.
        /// </summary>
        string fromTime;
        public string FromTime
        {
            get { return fromTime; }
            set { fromTime = value; }
        }

        string toTime;
        public string ToTime
        {
            get { return toTime; }
            set { toTime = value; }
        }

        /// <summary>
        /// An unset timestamp stays DateTime.MinValue, because nothing here assigns one.
        /// </summary>
        DateTime created;
        public DateTime Created
        {
            get { return created; }
            set { created = value; }
        }

        DateTime updated;
        public DateTime Updated
        {
            get { return updated; }
            set { updated = value; }
        }

        string regularType;
        public string RegularType
        {
            get { return regularType; }
            set { regularType = value; }
        }

        bool isEnabled;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
    }
}
