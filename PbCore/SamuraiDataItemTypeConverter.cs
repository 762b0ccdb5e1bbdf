/*
 * Maps text to SamuraiDataItemType without regard to case: "smile" and "facesmile" become Smile
 * and anything else UnKnown. A null value throws when ToString is called.
 */
using System;
using System.ComponentModel;
using System.Globalization;


namespace PbCore
{
    public class SamuraiDataItemTypeConverter: TypeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            SamuraiDataItemType standardValue = SamuraiDataItemType.UnKnown;
            switch (value.ToString().ToLower())
            {
                case "smile":
                case "facesmile":
                    standardValue = SamuraiDataItemType.Smile;
                    break;
            }
            return standardValue;
        }

    }
}
