// Stands in for Unity's inspector attributes (Header, Space, Range) and the on-screen keyboard.
using System;

namespace UnityEngine {
	/// <summary>
	/// Arguments are dropped here; Unity stores them as fields.
	/// </summary>
	public abstract class PropertyAttribute : Attribute {}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute {
		public HeaderAttribute(string header){}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : PropertyAttribute {
		public SpaceAttribute(float height){}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute {
		public RangeAttribute(float min, float max){}
	}

	public enum TouchScreenKeyboardType { Default }

	// Nothing is shown: Open only hands back a keyboard object.
	public class TouchScreenKeyboard {
		TouchScreenKeyboard(){}
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType){ return new TouchScreenKeyboard(); }
	}
}
