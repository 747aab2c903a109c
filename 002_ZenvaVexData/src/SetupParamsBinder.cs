using System;
using System.Collections;
using System.Runtime.Serialization;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Lets a saved session name no type but the tier's setup params and the lists they hold, so
	/// that reading a file that was altered or supplied by someone else creates no other object.
	/// </summary>
	public class SetupParamsBinder : SerializationBinder
	{
		private Type mParamsType;

		public SetupParamsBinder(Type paramsType)
		{
			mParamsType = paramsType;
		}

		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == mParamsType.FullName)
				return mParamsType;
			if (typeName == typeof(ArrayList).FullName)
				return typeof(ArrayList);
			throw new SerializationException("The session holds a " + typeName + ", not " + mParamsType.Name);
		}
	}
}
