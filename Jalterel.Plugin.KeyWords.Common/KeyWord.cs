/*
 * Holds a keyword record (ID, identifier, a frequency count, and created and updated timestamps)
 * and orders records by frequency alone, ignoring every other field.
 */
namespace Jalterel.Plugin.KeyWords.Common
{
    using System;
    using System.Collections.Generic;

    public class KeyWord : IComparable<KeyWord>, IComparer<KeyWord>, IComparable
    {
        private string _id;
        private int _frequency;
        private string _identifier;
        private System.DateTime _created;
        private System.DateTime _updated;

        public string ID
        {
            get => this._id;
            set => this._id = value;
        }

        public int Frequency
        {
            get => this._frequency;
            set => this._frequency = value;
        }

        public string Identifier
        {
            get => this._identifier;
            set => this._identifier = value;
        }


        public System.DateTime Created
        {
            get => this._created;
            set => this._created = value;
        }


        public System.DateTime Updated
        {
            get =>  this._updated;
            set =>  this._updated = value;
        }

        /// <summary>
        /// Sorts ascending by frequency: 3 against 5 returns a negative value, so 3 comes first;
        /// equal frequencies compare as 0.
        /// </summary>
        public int CompareTo(KeyWord other) => Frequency.CompareTo(other.Frequency);

        /// <summary>
        /// Ignores this instance's own fields, so any KeyWord can serve as the comparer.
        /// </summary>
        public int Compare(KeyWord x, KeyWord y) => x.Frequency.CompareTo(y.Frequency);

        /// <summary>
        /// The cast throws InvalidCastException when obj is not a KeyWord.
        /// </summary>
        public int CompareTo(object obj) => Frequency.CompareTo(((KeyWord)obj).Frequency);
    }
}
