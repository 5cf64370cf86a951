/*
 * Attribute for int properties that stores min, max, a default and a tooltip as read-only
 * metadata. Unlike the float version, there is no constructor that takes only a tooltip.
 */
using UnityEngine;
using System;
using Random = System.Random;

namespace AdvancedNightVision {
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class IntPropertyAttribute : PropertyAttribute {
        public readonly int min;
        public readonly int max;
        public readonly int defaultValue;
        public readonly string tooltip;

        public IntPropertyAttribute(int min, int max, int defaultColor, string tooltip = "") {
            this.min = min;
            this.max = max;
            defaultValue = defaultColor;
            this.tooltip = tooltip;
        }
    }
}
