// Stand-in for UnityScript.Lang.dll, the UnityScript runtime that the scripts turned from
// UnityScript call; no registry serves it. Own code, with only the members they call.
using System;
using System.Collections;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	// UnityScript's growable array.
	public class Array : IEnumerable
	{
		internal readonly ArrayList items = new ArrayList();

		public Array() { }

		public static implicit operator Array(System.Array values)
		{
			Array array = new Array();
			array.items.AddRange(values);
			return array;
		}

		public int length => items.Count;

		public object this[int index] => items[index];

		public void Push(object value) => items.Add(value);
		public void Add(object value) => items.Add(value);
		public void Clear() => items.Clear();
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}

	public static class Extensions
	{
		public static int get_length(System.Array array) => array.Length;
	}

	public static class UnityRuntimeServices
	{
		// Walks a list and can write a changed value back in place.
		sealed class ListEnumerator : IEnumerator
		{
			readonly IList list;
			int index = -1;

			public ListEnumerator(IList list) { this.list = list; }

			public object Current => list[index];
			public bool MoveNext() => ++index < list.Count;
			public void Reset() => index = -1;
			public void Set(object value) => list[index] = value;
		}

		public static object Invoke(object target, string name, object[] args, Type scriptBaseType) => RuntimeServices.Invoke(target, name, args);

		public static IEnumerator GetEnumerator(object obj) =>
			obj is Array array ? new ListEnumerator(array.items) : ((IEnumerable)obj).GetEnumerator();

		public static void Update(IEnumerator iterator, object newValue)
		{
			if (iterator is ListEnumerator list) list.Set(newValue);
		}

		public abstract class ValueTypeChange
		{
			public object Target, Value;
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			public string Member;

			public MemberValueTypeChange(object target, string member, object value)
			{
				Target = target;
				Member = member;
				Value = value;
			}
		}

		// Writes each changed struct back into its owner's field or property; a reference-type
		// value needs no write-back.
		public static bool PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (MemberValueTypeChange change in changes)
				if (change.Value is ValueType) RuntimeServices.SetProperty(change.Target, change.Member, change.Value);
			return true;
		}
	}
}
