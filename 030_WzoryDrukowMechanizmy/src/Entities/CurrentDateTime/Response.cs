/*
 * Carries one optional date-time value; Date may be null when unset.
 */
using System;

namespace WzoryDrukowMechanizmy.Entities.CurrentDateTime
{
	public class Response
	{
		public DateTime? Date
		{
			get;
			set;
		}
	}
}
