/*
 * Empty marker attribute for properties and fields, inherited by overriding members.
 */
using System;
namespace Jalterel.CMS.WebControls.Core
{
	[AttributeUsage(AttributeTargets.Property|AttributeTargets.Field, Inherited=true) ]
	public class DefaultFieldValueAttribute:Attribute
	{
		public DefaultFieldValueAttribute()
		{
		}
	}
}
