/*
 * Lets a property grid show a free list of name/value entries as though they were the properties
 * of one object. Callers build CustomProperty records and Add them. When the grid asks through
 * ICustomTypeDescriptor, GetProperties wraps each visible record in a nested descriptor, and that
 * descriptor reads and writes the record's Value directly. The remaining descriptor members hand
 * off to TypeDescriptor's default handling of this object.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace TORTEZA.FileSystemUIComponent
{
    /// <summary>
    /// Represents the column indexes of the file list grid.
    /// </summary>
    internal enum Column
    {
        Col_Properties = 8
    }

    /// <summary>
    /// A property shown in a property grid: its name, value and description.
    /// </summary>
    internal class CustomProperty
    {
        internal string Name;
        internal object Value;
        internal bool ReadOnly;
        internal bool Visible;
        internal string Category;
        internal string Description;

        /// <summary>
        /// Stores every argument unchanged; no value is checked, so a null name or value is kept as
        /// given.
        /// </summary>
        internal CustomProperty(string p_strName, object p_objValue, bool p_blReadOnly, bool p_blVisible, string p_strCategory, string p_strDescription)
        {
            Name = p_strName;
            Value = p_objValue;
            ReadOnly = p_blReadOnly;
            Visible = p_blVisible;
            Category = p_strCategory;
            Description = p_strDescription;
        }
    }

    /// <summary>
    /// The collection of custom properties that a property grid shows as the properties of one object.
    /// </summary>
    internal class CustomPropertyGridClass : CollectionBase, ICustomTypeDescriptor
    {
        internal void Add(CustomProperty p_objProperty)
        {
            // List is CollectionBase's inner list; records keep the order they were added in,
            // which is the order GetProperties walks them.
            List.Add(p_objProperty);
        }

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// The attributes filter is ignored; only the Visible flag decides which records reach the
        /// grid.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // A null start array gives an empty collection that Add then grows one descriptor at a
            // time.
            PropertyDescriptorCollection l_objProperties = new PropertyDescriptorCollection(null);
            foreach (CustomProperty l_objProperty in List)
                if (l_objProperty.Visible)
                    l_objProperties.Add(new CustomPropertyDescriptor(l_objProperty));
            return l_objProperties;
        }

        public PropertyDescriptorCollection GetProperties() { return GetProperties(null); }
        /// <summary>
        /// Passing true makes TypeDescriptor skip this class's own ICustomTypeDescriptor, which
        /// would otherwise call back into these same methods without end.
        /// </summary>
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        /// <summary>
        /// The grid passes this object back as the component; the descriptors ignore it and act on
        /// their own record.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }

        #endregion

        /// <summary>
        /// Describes one custom property to the property grid.
        /// </summary>
        private class CustomPropertyDescriptor : PropertyDescriptor
        {
            private CustomProperty m_objProperty;

            internal CustomPropertyDescriptor(CustomProperty p_objProperty) : base(p_objProperty.Name, null)
            {
                m_objProperty = p_objProperty;
            }

            public override Type ComponentType { get { return typeof(CustomPropertyGridClass); } }
            public override bool IsReadOnly { get { return m_objProperty.ReadOnly; } }
            /// <summary>
            /// A null Value is reported as string so the grid still has a type to edit; a Value of
            /// 42 reports Int32.
            /// </summary>
            public override Type PropertyType { get { return m_objProperty.Value == null ? typeof(string) : m_objProperty.Value.GetType(); } }
            public override string Category { get { return m_objProperty.Category; } }
            public override string Description { get { return m_objProperty.Description; } }
            /// <summary>
            /// There is no default to return to, so reset is refused here and ResetValue below does
            /// nothing.
            /// </summary>
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return m_objProperty.Value; }
            public override void ResetValue(object component) { }
            /// <summary>
            /// Writes into the shared CustomProperty, so an edit in the grid is seen by anyone
            /// holding that record; IsReadOnly above decides whether the grid allows it.
            /// </summary>
            public override void SetValue(object component, object value) { m_objProperty.Value = value; }
            /// <summary>
            /// False tells the grid the value never differs from a default, so it is not drawn in
            /// bold.
            /// </summary>
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }
}
