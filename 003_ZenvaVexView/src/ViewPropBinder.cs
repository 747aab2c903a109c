using System;
using System.Runtime.Serialization;

using Sherpa.View.Research;

namespace ZenvaVex.View
{
	/// <summary>
	/// Lets saved view properties name no type but the properties of this add-in's views, so that
	/// reading a file that was altered or supplied by someone else creates no other object.
	/// </summary>
	public class ViewPropBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == typeof(ResearchProp).FullName)
				return typeof(ResearchProp);
			if (typeName == typeof(StdDemoRichTextProp).FullName)
				return typeof(StdDemoRichTextProp);
			throw new SerializationException("The view properties hold a " + typeName);
		}
	}
}
