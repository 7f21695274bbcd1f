/*
 * Finds every concrete subclass of T in the assembly that defines T, creates one instance of each,
 * and returns them sorted by T's CompareTo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BraroNex.Helpers
{

	public static class ReflectiveEnumerator
	{
		static ReflectiveEnumerator() { }

		public static IEnumerable<T> GetEnumerableOfType<T>(params object[] constructorArgs) where T : class, IComparable<T>
		{
			List<T> objects = new List<T>();
			foreach (Type type in
				Assembly.GetAssembly(typeof(T)).GetTypes()
				.Where(myType => myType.IsClass && !myType.IsAbstract && myType.IsSubclassOf(typeof(T))))
			{
				// Each subclass needs a public parameterless constructor for this call.
				objects.Add((T)Activator.CreateInstance(type));
			}
			objects.Sort();
			return objects;
		}
	}
}
