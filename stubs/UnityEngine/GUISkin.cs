// Stand-in for Unity's GUISkin (not the real engine).
using System;

namespace UnityEngine {
	public class GUISkin : Object {
		public GUIStyle horizontalSlider { get; set; }
		public GUIStyle horizontalSliderThumb { get; set; }
		public GUIStyle[] customStyles { get; set; }

		public GUISkin() {
			horizontalSlider = new GUIStyle { name = "horizontalslider" };
			horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" };
			customStyles = new GUIStyle[0];
		}

		/// <summary>
		/// Only custom styles and the two slider styles are found; Unity also finds its other
		/// built-in styles.
		/// </summary>
		public GUIStyle FindStyle(string styleName) {
			foreach (GUIStyle style in customStyles)
				if (string.Equals(style.name, styleName, StringComparison.OrdinalIgnoreCase))
					return style;
			if (string.Equals(horizontalSlider.name, styleName, StringComparison.OrdinalIgnoreCase))
				return horizontalSlider;
			if (string.Equals(horizontalSliderThumb.name, styleName, StringComparison.OrdinalIgnoreCase))
				return horizontalSliderThumb;
			return null;
		}

		protected internal override Object CloneForInstantiate() {
			GUISkin copy = (GUISkin)base.CloneForInstantiate();
			copy.horizontalSlider = new GUIStyle(horizontalSlider);
			copy.horizontalSliderThumb = new GUIStyle(horizontalSliderThumb);
			copy.customStyles = Array.ConvertAll(customStyles, style => new GUIStyle(style));
			return copy;
		}
	}
}
