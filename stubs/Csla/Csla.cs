// Replacement for CSLA .NET (not served by the NuGet registry here): registered properties, an
// editable business base with n-level undo, and read-only bases. Only what BakTracker calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Csla
{
    public interface IPropertyInfo
    {
        string Name { get; }
        Type Type { get; }
        object DefaultValue { get; }
    }

    public class PropertyInfo<P> : IPropertyInfo
    {
        public PropertyInfo(string name, P defaultValue)
        {
            Name = name;
            DefaultValue = defaultValue;
        }

        public string Name { get; private set; }
        public Type Type { get { return typeof(P); } }
        public P DefaultValue { get; private set; }
        object IPropertyInfo.DefaultValue { get { return DefaultValue; } }
    }

    /// <summary>Field values kept by property name, with change notification.</summary>
    [Serializable]
    public abstract class PropertyHolder : INotifyPropertyChanged
    {
        protected Dictionary<string, object> m_fields = new Dictionary<string, object>();

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This stub only creates the info object; CSLA's RegisterProperty also records it in the
        /// owning type's list of registered properties.
        /// </summary>
        protected static PropertyInfo<P> RegisterProperty<P>(string name, P defaultValue = default(P))
        {
            return new PropertyInfo<P>(name, defaultValue);
        }

        protected P GetProperty<P>(PropertyInfo<P> property)
        {
            object value;
            return m_fields.TryGetValue(property.Name, out value) ? (P)value : property.DefaultValue;
        }

        protected P ReadProperty<P>(PropertyInfo<P> property)
        {
            return GetProperty(property);
        }

        protected object ReadProperty(IPropertyInfo property)
        {
            object value;
            return m_fields.TryGetValue(property.Name, out value) ? value : property.DefaultValue;
        }

        protected void LoadProperty(IPropertyInfo property, object value)
        {
            m_fields[property.Name] = value;
        }

        protected void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }

    [Serializable]
    public abstract class BusinessBase<T> : PropertyHolder where T : BusinessBase<T>
    {
        private readonly Stack<KeyValuePair<Dictionary<string, object>, bool>> m_undo =
            new Stack<KeyValuePair<Dictionary<string, object>, bool>>();

        protected BusinessBase()
        {
            IsNew = true;
            IsDirty = true;
        }

        [Browsable(false)]
        public bool IsNew { get; private set; }

        [Browsable(false)]
        public bool IsDirty { get; private set; }

        /// <summary>
        /// Stores the value and raises PropertyChanged with no business-rule or authorization
        /// checks, unlike CSLA's SetProperty, which runs them.
        /// </summary>
        protected void SetProperty<P>(PropertyInfo<P> property, P value)
        {
            if (Equals(GetProperty(property), value)) return;
            m_fields[property.Name] = value;
            IsDirty = true;
            OnPropertyChanged(property.Name);
        }

        protected void MarkOld()
        {
            IsNew = false;
            IsDirty = false;
        }

        public void BeginEdit()
        {
            m_undo.Push(new KeyValuePair<Dictionary<string, object>, bool>(
                new Dictionary<string, object>(m_fields), IsDirty));
        }

        public void CancelEdit()
        {
            var state = m_undo.Pop();
            m_fields = state.Key;
            IsDirty = state.Value;
            OnPropertyChanged(string.Empty);
        }

        public void ApplyEdit()
        {
            m_undo.Pop();
        }

        /// <summary>Inserts a new object or updates an old one; returns the saved object.</summary>
        public T Save()
        {
            if (m_undo.Count > 0)
                throw new InvalidOperationException("Edit level mismatch in Save: ApplyEdit or CancelEdit first.");
            if (IsNew) DataPortal_Insert();
            else DataPortal_Update();
            MarkOld();
            // Returns this same object, whereas CSLA's Save goes through the data portal, which by
            // default hands back a new copy. This stub also skips the check that makes CSLA throw
            // when the object is invalid.
            return (T)this;
        }

        protected virtual void DataPortal_Insert()
        {
            throw new NotSupportedException("This object is not saved.");
        }

        protected virtual void DataPortal_Update()
        {
            throw new NotSupportedException("This object is not saved.");
        }
    }

    [Serializable]
    public abstract class ReadOnlyBase<T> : PropertyHolder where T : ReadOnlyBase<T>
    {
    }

    [Serializable]
    public abstract class ReadOnlyListBase<T, C> : BindingList<C> where T : ReadOnlyListBase<T, C>
    {
        protected ReadOnlyListBase()
        {
            AllowNew = false;
            AllowEdit = false;
            AllowRemove = false;
            IsReadOnly = true;
        }

        /// <summary>While true, items can't be added or removed; a fetch turns it off to load.</summary>
        protected bool IsReadOnly { get; set; }

        protected override void InsertItem(int index, C item)
        {
            if (IsReadOnly) throw new NotSupportedException("The list is read-only.");
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (IsReadOnly) throw new NotSupportedException("The list is read-only.");
            base.RemoveItem(index);
        }
    }
}
