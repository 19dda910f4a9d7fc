// Stand-in for Boo.Lang.dll, the Boo runtime that the scripts turned from UnityScript call; no
// registry serves it. Own code doing the real reflective work, with only the members they call.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Boo.Lang
{
	public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public;

		// A field or a property by name; on a boxed struct the box itself changes.
		public static object GetProperty(object target, string name)
		{
			Type t = target.GetType();
			PropertyInfo p = t.GetProperty(name, Members);
			if (p != null) return p.GetValue(target);
			FieldInfo f = t.GetField(name, Members);
			if (f != null) return f.GetValue(target);
			throw new MissingMemberException(t.FullName, name);
		}

		public static object SetProperty(object target, string name, object value)
		{
			Type t = target.GetType();
			PropertyInfo p = t.GetProperty(name, Members);
			FieldInfo f = t.GetField(name, Members);
			if (p != null) p.SetValue(target, Coerce(value, p.PropertyType));
			else if (f != null) f.SetValue(target, Coerce(value, f.FieldType));
			else throw new MissingMemberException(t.FullName, name);
			return value;
		}

		static bool Fits(object value, Type type) => value == null ? !type.IsValueType : type.IsInstanceOfType(value) || IsNumber(value) && IsNumber(type);

		// The overload is chosen by the arguments.
		public static object Invoke(object target, string name, object[] args)
		{
			MethodInfo m = target.GetType().GetMethods(Members).FirstOrDefault(c => c.Name == name && !c.IsGenericMethodDefinition
				&& c.GetParameters().Length == args.Length && c.GetParameters().Select((p, i) => Fits(args[i], p.ParameterType)).All(x => x));
			if (m == null) throw new MissingMethodException(target.GetType().FullName, name);
			return Call(m, target, args.Select((a, i) => Coerce(a, m.GetParameters()[i].ParameterType)).ToArray());
		}

		static object Call(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static bool IsNumber(object value) => value is IConvertible && IsNumber(value.GetType());
		static bool IsNumber(Type t) => t.IsPrimitive && t != typeof(bool) && t != typeof(char);

		// The common type of two numbers, as the languages promote them.
		static Type Promote(object a, object b)
		{
			foreach (Type t in new[] { typeof(double), typeof(float), typeof(long) })
				if (a.GetType() == t || b.GetType() == t) return t;
			return typeof(int);
		}

		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				double a = Convert.ToDouble(lhs), b = Convert.ToDouble(rhs);
				// Only addition, subtraction and multiplication are done for two numbers in this
				// stub; any other operator on numbers throws ArgumentException, whereas Boo's
				// runtime also handles others such as division.
				double result = operatorName switch
				{
					"op_Addition" => a + b,
					"op_Subtraction" => a - b,
					"op_Multiply" => a * b,
					_ => throw new ArgumentException(operatorName),
				};
				return Convert.ChangeType(result, Promote(lhs, rhs));
			}
			return Operator(operatorName, lhs, rhs);
		}

		public static object InvokeUnaryOperator(string operatorName, object operand)
		{
			if (operatorName == "op_UnaryNegation" && IsNumber(operand)) return Convert.ChangeType(-Convert.ToDouble(operand), operand.GetType());
			return Operator(operatorName, operand);
		}

		// An operator that one of the operands' types defines.
		static object Operator(string operatorName, params object[] operands)
		{
			foreach (object operand in operands)
			{
				MethodInfo m = operand?.GetType().GetMethods(BindingFlags.Static | BindingFlags.Public).FirstOrDefault(c => c.Name == operatorName
					&& c.GetParameters().Length == operands.Length && c.GetParameters().Select((p, i) => Fits(operands[i], p.ParameterType)).All(x => x));
				if (m != null) return Call(m, null, operands.Select((o, i) => Coerce(o, m.GetParameters()[i].ParameterType)).ToArray());
			}
			throw new InvalidOperationException(operatorName + " is not defined for these operands.");
		}

		public static string op_Addition(string lhs, object rhs) => lhs + rhs;

		// A negative index counts from the end.
		public static int NormalizeArrayIndex(Array array, int index) => index < 0 ? array.Length + index : index;

		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool b) return b;
			if (IsNumber(value)) return Convert.ToDouble(value) != 0;
			if (value is string s) return s.Length > 0;
			return !value.Equals(null);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null) return rhs.Equals(null);
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (IsNumber(value) && IsNumber(toType)) return Convert.ChangeType(value, toType);
			throw new InvalidCastException("Cannot cast " + value.GetType() + " to " + toType + ".");
		}
	}
}
