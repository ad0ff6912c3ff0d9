// Stand-in for NHibernate.Validator (not served): the constraints the fluent rules add, each checking one property value.
using System;
using System.Collections;
using System.Text.RegularExpressions;
using NHibernate.Validator.Engine;

namespace NHibernate.Validator.Constraints
{
    public abstract class ConstraintAttribute : Attribute, IValidator, IRuleArgs
    {
        public string Message { get; set; }

        public abstract bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext);

        internal static bool IsEmptyValue(object value)
        {
            return value == null || (value is string s && s.Length == 0);
        }
    }

    public class NotNullAttribute : ConstraintAttribute
    {
        public NotNullAttribute() { Message = "may not be null"; }
        public override bool IsValid(object value, IConstraintValidatorContext context) { return value != null; }
    }

    public class NotEmptyAttribute : ConstraintAttribute
    {
        public NotEmptyAttribute() { Message = "may not be empty"; }

        public override bool IsValid(object value, IConstraintValidatorContext context)
        {
            if (value == null)
                return true;
            if (value is string s)
                return s.Length > 0;
            if (value is IEnumerable e)
                return e.GetEnumerator().MoveNext();
            return true;
        }
    }

    public class NotNullNotEmptyAttribute : ConstraintAttribute
    {
        public NotNullNotEmptyAttribute() { Message = "may not be null or empty"; }

        public override bool IsValid(object value, IConstraintValidatorContext context)
        {
            return value != null && new NotEmptyAttribute().IsValid(value, context);
        }
    }

    public class LengthAttribute : ConstraintAttribute
    {
        public LengthAttribute() { Max = int.MaxValue; Message = "length is out of range"; }
        public int Min { get; set; }
        public int Max { get; set; }

        public override bool IsValid(object value, IConstraintValidatorContext context)
        {
            if (value == null)
                return true;
            int length = value.ToString().Length;
            return length >= Min && length <= Max;
        }
    }

    public class PatternAttribute : ConstraintAttribute
    {
        public PatternAttribute() { Message = "does not match the pattern"; }
        public string Regex { get; set; }

        public override bool IsValid(object value, IConstraintValidatorContext context)
        {
            if (IsEmptyValue(value))
                return true;
            return System.Text.RegularExpressions.Regex.IsMatch(value.ToString(), Regex);
        }
    }

    public class EmailAttribute : ConstraintAttribute
    {
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public EmailAttribute() { Message = "not a well-formed email address"; }

        public override bool IsValid(object value, IConstraintValidatorContext context)
        {
            return IsEmptyValue(value) || EmailRegex.IsMatch(value.ToString());
        }
    }

    public class RangeAttribute : ConstraintAttribute
    {
        public RangeAttribute() { Min = long.MinValue; Max = long.MaxValue; Message = "value is out of range"; }
        public long Min { get; set; }
        public long Max { get; set; }

        public override bool IsValid(object value, IConstraintValidatorContext context)
        {
            if (IsEmptyValue(value))
                return true;
            decimal number;
            if (!decimal.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out number))
                return false;
            return number >= Min && number <= Max;
        }
    }

    public class MinAttribute : ConstraintAttribute
    {
        public MinAttribute() { Message = "value is too small"; }
        public long Value { get; set; }
        public override bool IsValid(object value, IConstraintValidatorContext context) { return new RangeAttribute { Min = Value }.IsValid(value, context); }
    }

    public class MaxAttribute : ConstraintAttribute
    {
        public MaxAttribute() { Message = "value is too large"; }
        public long Value { get; set; }
        public override bool IsValid(object value, IConstraintValidatorContext context) { return new RangeAttribute { Max = Value }.IsValid(value, context); }
    }

    public class AssertAttribute : ConstraintAttribute
    {
        private readonly Func<object, bool> isValid;

        public AssertAttribute(Func<object, bool> isValid) { this.isValid = isValid; Message = "invalid value"; }
        public override bool IsValid(object value, IConstraintValidatorContext context) { return isValid(value); }
    }
}
