/*
 * Tags fields with a yes/no marker and reads it back through reflection, so callers can test any
 * member without handling the unmarked case.
 */
using System;
using System.Reflection;
using System.Linq;

namespace DrukProject.Atrybuty
{
    [AttributeUsage(AttributeTargets.Field)]
    public class IsForFinancialStatementAdditionaInformationAttribute : Attribute
    {
        private bool _yesItIs;

        public bool YesItIs
        {
            get { return _yesItIs; }
            private set { _yesItIs = value; }
        }

        public IsForFinancialStatementAdditionaInformationAttribute(bool yesItIs = true)
        {
            YesItIs = yesItIs;
        }

        public static bool GetValueYesItIs(MemberInfo memberInfo)
        {
            // AllowMultiple defaults to false, so a member holds at most one instance and the
            // first match is the only one.
            var attribute = memberInfo
                .GetCustomAttributes(typeof(IsForFinancialStatementAdditionaInformationAttribute), true)
                .FirstOrDefault() as IsForFinancialStatementAdditionaInformationAttribute;

            // An unmarked member reports false, the same as one marked false.
            return attribute != null ? attribute.YesItIs : false;
        }
    }
}
