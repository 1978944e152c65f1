/*
 * Holds one record pairing a role identifier with a LogonRegularId, plus an enabled flag and
 * creation and update times, as plain properties over private fields with no validation.
 */
using System;

namespace Jalterel.Plugin.LogonRestrict.Common
{
    /// <summary>
    /// Marked serializable so field-based .NET serializers can persist instances; every field is a
    /// string, bool or DateTime.
    /// </summary>
    [Serializable]
    public class RoleLogonRegular
    {
        private string _ID;

        private string _RoleId;

        private string _LogonRegularId;

        private bool _IsEnabled;

        /// <summary>
        /// Created and Updated stay DateTime.MinValue until assigned, since nothing here sets them.
        /// </summary>
        private DateTime _Created;

        private DateTime _Updated;

        public string ID
        {
            get { return this._ID; }
            set { this._ID = value; }
        }

        public string RoleId
        {
            get { return this._RoleId; }
            set { this._RoleId = value; }
        }

        public string LogonRegularId
        {
            get { return this._LogonRegularId; }
            set { this._LogonRegularId = value; }
        }

        public bool IsEnabled
        {
            get { return this._IsEnabled; }
            set { this._IsEnabled = value; }
        }

        public DateTime Created
        {
            get { return this._Created; }
            set { this._Created = value; }
        }

        public DateTime Updated
        {
            get { return this._Updated; }
            set { this._Updated = value; }
        }
    }
}
