/*
 * Attribute for float properties that stores a range, a default and a tooltip for use as property
 * metadata.
 */
using System;
using UnityEngine;
using Random = System.Random;

namespace AdvancedNightVision {
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class FloatPropertyAttribute : PropertyAttribute {
        public readonly float min;
        public readonly float max;
        public readonly float defaultValue;
        public readonly string tooltip;

        /// <summary>
        /// With only a tooltip, min, max and default all stay 0.
        /// </summary>
        public FloatPropertyAttribute(string tooltip = "") {
            min = max = defaultValue = 0;
            this.tooltip = tooltip;
        }

        /// <summary>
        /// The value passed as defaultColor is stored in defaultValue.
        /// </summary>
        public FloatPropertyAttribute(float min, float max, float defaultColor, string tooltip = "") {
            this.min = min;
            this.max = max;
            defaultValue = defaultColor;
            this.tooltip = tooltip;
        }
    }
}
