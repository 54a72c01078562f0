/*
 * Pairs a parameter name with an untyped value in a serializable struct, copied on assignment.
 */
using System;

namespace AufgabenLibrary
{
    [Serializable]
    public struct DatenbankParameter
    {
        public string Name;
        public object Value;

        public DatenbankParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }
}
