/*
 * Plain holder for a parameter's name, value, Persian display name and value type.
 */
using System;

namespace VeldaTor
{
    public class AddParameter
    {
        public AddParameter() { }
        public string Parameter { get; set; }
        public string Value { get; set; }
        public string PersianName { get; set; }
        public string ValueType { get; set; }
    }
}
