/*
 * Describes the options a device property can offer. The base option holds a type, text, name,
 * value and unit. A ranged variant adds low and high bounds, and a multiple-choice variant holds a
 * list of sub-options. All setters are private and constructors internal, so values are fixed at
 * construction from within the assembly.
 */
using System.Collections.Generic;

namespace LorraVex.Devices.Properties
{
    public class PropertyOption
    {
        public OptionType OptionType
        {
            get;
            private set;
        }

        public string? Name
        {
            get;
            private set;
        }

        public OptionUnit OptionUnit
        {
            get;
            private set;
        }

        public string? Text
        {
            get;
            private set;
        }

        public string Value
        {
            get;
            private set;
        }

        /// <summary>
        /// Name and value default to empty strings and unit to Nil; a null value is stored as null.
        /// </summary>
        internal PropertyOption(OptionType type, string text, string? name = "", string? value = "", OptionUnit unit = OptionUnit.Nil)
        {
	        OptionType = type;
	        Text = text;
	        Name = name;
	        OptionUnit = unit;
            this.Value = value!;
        }

        /// <summary>
        /// Always builds a plain PropertyOption, so on a range or multiple-choice instance the
        /// bounds or the options list are not carried over.
        /// </summary>
        public PropertyOption Clone()
        {
	        return new PropertyOption(this.OptionType, this.Text!, Name, this.Value, OptionUnit);
        }
    }

    public class RangePropertyOptions : PropertyOption
    {
        public long Low
        {
            get;
            private set;
        }

        public long High
        {
            get;
            private set;
        }

        /// <summary>
        /// Low and High are stored as given.
        /// </summary>
        internal RangePropertyOptions(OptionType type, string text, long low, long high, string? name = "", string? value = "", OptionUnit unit = OptionUnit.Nil)
            : base(type, text, name, value, unit)
        {
            this.Low = low;
            this.High = high;
        }
    }

    public class MultipleChoicePropertyOptions : PropertyOption
    {
        public List<PropertyOption> Options
        {
            get;
            private set;
        }

        /// <summary>
        /// The options list is stored as the reference passed in, so later changes to that list
        /// show through Options.
        /// </summary>
        internal MultipleChoicePropertyOptions(OptionType type, string text, List<PropertyOption> options, string? name = "", string? value = "", OptionUnit unit = OptionUnit.Nil) 
            : base(type, text, name, value, unit)
        {
            this.Options = options;
        }
    }
}
