/*
 * Builds Unity rich-text markup by wrapping an object's text in b, i, size or color tags, with
 * named helpers for fixed "#rrggbbaa" colors. Every helper goes through Tag, which wraps each line
 * separately. Token holds the tag names, and OpenTags and CloseTags hold the matching delimiters
 * as strings.
 */
using System;
using System.Text;
using UnityEngine;

namespace Velvero {

    public class RichText {
        public class Token { 
			public const string Bold = "b";
	        public const string Italic = "i";
	        public const string Size = "size";
	        public const string Color = "color";
        }
        /// <summary>
        /// Size and Color openers end at "=", leaving the value and the closing "&gt;" to the
        /// caller.
        /// </summary>
        public class OpenTags {
			public static string Bold = string.Format("<{0}>",Token.Bold);
			public static string Italic = string.Format("<{0}>",Token.Italic);
			public static string Size = string.Format("<{0}=",Token.Size);
			public static string Color = string.Format("<{0}=",Token.Color);
        }
        public class CloseTags {
			/// <summary>
			/// Closing tags never carry the attribute, for example "&lt;/size&gt;" and
			/// "&lt;/color&gt;".
			/// </summary>
			public static string Bold = string.Format("</{0}>",Token.Bold);
			public static string Italic = string.Format("</{0}>",Token.Italic);
			public static string Size = string.Format("</{0}>",Token.Size);
			public static string Color = string.Format("</{0}>",Token.Color);
        }

        public static string Bold(object obj) {
            return Tag(obj, Token.Bold);
        }

		public static string Italic(object obj) {
            return Tag(obj, Token.Italic);
        }

        /// <summary>
        /// The size is appended as text, so Size("x", 14) gives "&lt;size=14&gt;x&lt;/size&gt;".
        /// </summary>
        public static string Size(object obj, int size) {
            return Tag(obj, Token.Size, size);
        }

        /// <summary>
        /// The color string is inserted as given; a null color falls into Tag's no-attribute branch
        /// and yields "&lt;color&gt;x&lt;/color&gt;".
        /// </summary>
        public static string Color(object obj, string color) {
			return Tag(obj, Token.Color, color);
        }

        /// <summary>
        /// Aqua and Cyan produce the same color value.
        /// </summary>
        public static string Aqua(object obj) {
            return Tag(obj, Token.Color, "#00ffffff");
        }

        public static string Black(object obj) {
			return Tag(obj, Token.Color, "#000000ff");
        }

        public static string Blue(object obj) {
			return Tag(obj, Token.Color, "#0000ffff");
        }

        public static string Brown(object obj) {
			return Tag(obj, Token.Color, "#a52a2aff");
        }

        public static string Cyan(object obj) {
			return Tag(obj, Token.Color, "#00ffffff");
        }

        public static string DarkBlue(object obj) {
			return Tag(obj, Token.Color, "#0000a0ff");
        }

        public static string Green(object obj) {
			return Tag(obj, Token.Color, "#008000ff");
        }

        public static string Grey(object obj) {
			return Tag(obj, Token.Color, "#808080ff");
        }

        public static string LightBlue(object obj) {
			return Tag(obj, Token.Color, "#add8e6ff");
        }

        public static string Lime(object obj) {
			return Tag(obj, Token.Color, "#00ff00ff");
        }

        public static string Magenta(object obj) {
			return Tag(obj, Token.Color, "#ff00ffff");
        }

        public static string Maroon(object obj) {
			return Tag(obj, Token.Color, "#800000ff");
        }

        public static string Navy(object obj) {
			return Tag(obj, Token.Color, "#000080ff");
        }

        public static string Olive(object obj) {
			return Tag(obj, Token.Color, "#808000ff");
        }

        public static string Orange(object obj) {
			return Tag(obj, Token.Color, "#ffa500ff");
        }

        public static string Purple(object obj) {
			return Tag(obj, Token.Color, "#800080ff");
        }

        public static string Red(object obj) {
			return Tag(obj, Token.Color, "#ff0000ff");
        }

        public static string Silver(object obj) {
			return Tag(obj, Token.Color, "#c0c0c0ff");
        }

        public static string Teal(object obj) {
			return Tag(obj, Token.Color, "#008080ff");
        }

        public static string White(object obj) {
			return Tag(obj, Token.Color, "#ffffffff");
        }

        public static string Yellow(object obj) {
			return Tag(obj, Token.Color, "#ffff00ff");
        }

        /// <summary>
        /// Splits on '\n' and wraps each piece in its own open and close pair, so no tag spans a
        /// line break: Bold("a\nb") gives "&lt;b&gt;a&lt;/b&gt;\n&lt;b&gt;b&lt;/b&gt;".
        /// </summary>
        private static string Tag(object obj, string token, object attribute = null) {
            StringBuilder strBuild = new StringBuilder();
            // A null object yields an empty string; an empty string still yields a tag pair such
            // as "<b></b>".
            if (obj != null) {
                string str = obj.ToString();
                // A trailing newline yields an empty last piece, which still gets its own empty
                // tag pair.
                string[] splits = str.Split('\n');
                if (attribute == null) 
				{
                    strBuild.Append("<").Append(token).Append(">").Append(splits[0]).Append("</").Append(token).Append(">");
                    for (var i = 1; i < splits.Length; i++) {
                        strBuild.Append("\n<").Append(token).Append(">").Append(splits[i]).Append("</").Append(token).Append(">");
                    }
                } 
				else 
				{
                    // The attribute's ToString text follows "=", so the value is not quoted.
                    strBuild.Append("<").Append(token).Append("=").Append(attribute).Append(">").Append(splits[0]).Append("</").Append(token).Append(">");
                    for (var i = 1; i < splits.Length; i++) {
                        strBuild.Append("\n<").Append(token).Append("=").Append(attribute).Append(">").Append(splits[i]).Append("</").Append(token).Append(">");
                    }
                }
            }
            return strBuild.ToString();
        }
    }
}
