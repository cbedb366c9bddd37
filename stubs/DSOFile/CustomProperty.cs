// Stand-in for the DSOFile COM component (Dsofile.dll): one custom (user-defined) document property.
using System;

namespace DSOFile
{
    public class CustomProperty
    {
        internal CustomProperty(String p_Name, Object p_Value)
        {
            Name = p_Name;
            Value = p_Value;
        }

        public String Name { get; private set; }

        public Object Value { get; private set; }

        /// <summary>
        /// The type follows the value; any value that is no text, integer, floating-point number,
        /// boolean or date is undefined.
        /// </summary>
        public dsoFilePropertyType Type
        {
            get
            {
                if (Value is String)
                    return dsoFilePropertyType.dsoPropTypeString;
                if (Value is short || Value is int || Value is long)
                    return dsoFilePropertyType.dsoPropTypeLong;
                if (Value is float || Value is double)
                    return dsoFilePropertyType.dsoPropTypeDouble;
                if (Value is bool)
                    return dsoFilePropertyType.dsoPropTypeBool;
                if (Value is DateTime)
                    return dsoFilePropertyType.dsoPropTypeDate;
                return dsoFilePropertyType.dsoPropTypeUndefined;
            }
        }
    }
}
