/*
 * Marks a property with a CSV header name and a sort position. ShowHeaders is false only when the
 * third constructor is given false. That constructor leaves Name null, which writes an empty
 * header cell and is never matched when reading.
 */
using System;

namespace Bite.Extensions.CSV
{
    public class CSVColumnAttribute : Attribute
    {
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int Sort
        {
            get { return _sort; }
            set { _sort = value; }
        }

        public bool ShowHeaders => _showHeaders;


        private string _name;
        private int _sort;
        private readonly bool _showHeaders = true;

        public CSVColumnAttribute(string name)
        {
            Name = name;
        }

        public CSVColumnAttribute(int sort, string name)
        {
            Sort = sort;
            Name = name;
        }

        public CSVColumnAttribute(int sort, bool showHeaders = true)
        {
            _sort = sort;
            _showHeaders = showHeaders;
        }
    }
}
