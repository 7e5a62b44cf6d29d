// Replaces the change types of the MonitoredUndo library: one recorded change (a property set or a
// collection add/remove) that knows how to undo and redo itself, and the change set that groups them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace MonitoredUndo
{
    public interface ISupportsUndo
    {
        object GetUndoRoot();
    }

    public abstract class Change
    {
        protected Change(object target, object changeKey)
        {
            Target = target;
            ChangeKey = changeKey;
        }

        /// <summary>The instance whose property or collection changed.</summary>
        public object Target { get; }

        /// <summary>Changes with equal keys in one batch may be consolidated into the first one.</summary>
        public object ChangeKey { get; }

        internal abstract void Undo();

        internal abstract void Redo();

        internal virtual void MergeWith(Change later) { }
    }

    /// <summary>A property set: undo writes the old value back, redo the new one.</summary>
    internal sealed class PropertyChange : Change
    {
        public PropertyChange(object target, string propertyName, object oldValue, object newValue)
            : base(target, new KeyValuePair<object, string>(target, propertyName))
        {
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string PropertyName { get; }
        public object OldValue { get; }
        public object NewValue { get; private set; }

        internal override void Undo() => SetValue(OldValue);

        internal override void Redo() => SetValue(NewValue);

        internal override void MergeWith(Change later) => NewValue = ((PropertyChange)later).NewValue;

        private void SetValue(object value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var type = Target.GetType(); type != null; type = type.BaseType)
            {
                var property = type.GetProperty(PropertyName, flags | BindingFlags.DeclaredOnly);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(Target, value);
                    return;
                }
                var field = type.GetField(PropertyName, flags | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(Target, value);
                    return;
                }
            }
            throw new MissingMemberException(Target.GetType().FullName, PropertyName);
        }
    }

    /// <summary>An element added to or removed from a collection (an IList) at an index.</summary>
    public abstract class CollectionAddRemoveChangeBase : Change
    {
        protected CollectionAddRemoveChangeBase(object target, string propertyName, IList collection, int index, object element)
            : base(target, new object())
        {
            PropertyName = propertyName;
            Collection = collection;
            Index = index;
            Element = element;
        }

        public string PropertyName { get; }
        public IList Collection { get; }
        public int Index { get; }
        public object Element { get; }

        protected void Insert()
        {
            int index = Index < 0 || Index > Collection.Count ? Collection.Count : Index;
            Collection.Insert(index, Element);
        }

        protected void Remove()
        {
            if (Index >= 0 && Index < Collection.Count && Equals(Collection[Index], Element))
                Collection.RemoveAt(Index);
            else
                Collection.Remove(Element);
        }
    }

    public class CollectionAddChange : CollectionAddRemoveChangeBase
    {
        public CollectionAddChange(object target, string propertyName, IList collection, int index, object element)
            : base(target, propertyName, collection, index, element) { }

        internal override void Undo() => Remove();

        internal override void Redo() => Insert();
    }

    public class CollectionRemoveChange : CollectionAddRemoveChangeBase
    {
        public CollectionRemoveChange(object target, string propertyName, IList collection, int index, object element)
            : base(target, propertyName, collection, index, element) { }

        internal override void Undo() => Insert();

        internal override void Redo() => Remove();
    }

    /// <summary>The changes undone or redone as one step.</summary>
    public class ChangeSet
    {
        private readonly List<Change> _changes = new List<Change>();

        public ChangeSet(UndoRoot root, string description)
        {
            Root = root;
            Description = description;
        }

        public UndoRoot Root { get; }

        public string Description { get; set; }

        /// <summary>The descriptions of every batch (outer and nested) that recorded into this set.</summary>
        public List<string> BatchDescriptionList { get; } = new List<string>();

        public IEnumerable<Change> Changes => _changes;

        internal void Add(Change change, bool consolidate)
        {
            if (consolidate)
            {
                var earlier = _changes.Find(c => Equals(c.ChangeKey, change.ChangeKey));
                if (earlier != null)
                {
                    earlier.MergeWith(change);
                    return;
                }
            }
            _changes.Add(change);
        }

        internal bool IsEmpty => _changes.Count == 0;

        internal void Undo()
        {
            for (int i = _changes.Count - 1; i >= 0; i--)
                _changes[i].Undo();
        }

        internal void Redo()
        {
            foreach (var change in _changes)
                change.Redo();
        }
    }
}
